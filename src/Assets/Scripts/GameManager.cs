/*
 * Runs the wave loop. A self-restarting coroutine spawns zombies one at a time, Update switches to
 * the upgrade screen once a batch has spawned and no Zombi-tagged object remains, and UpgradeDone
 * starts the next batch. gameState gates both spawning and the upgrade switch, and GameOver clears
 * it. The class also keeps the barricade health bar and wave label current and plays the hit and
 * collapse sounds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour {
	public int dalga, wave;
	private int waveCounter;
	public int maxWave, money, experience;
	public GameObject zombiSpawn, zombiPrefab1, zombiPrefab2, zombiPrefab3, zombiPrefab4, barricade;

	public ParticleSystem ps;
	public AudioClip yikilma;

	public GameObject inGameGUI, gameOverGUI, upgradeGUI;
	public Slider healthBar;

	public Text ammoText, waveText;

	public float coolDown;
	public bool gameState;

	void Awake()
	{
		StartCoroutine(ZombiSpawn());
	}

	public IEnumerator ZombiSpawn()
	{
		if (gameState)
		{
			// The tier floor rises with wave: wave/10 is integer division, capped at 11. For
			// example, wave 35 gives 3, so randZombi truncates to 3..14 and prefab1 dominates. At
			// the cap, 11..14 gives roughly one quarter prefab1, one quarter prefab2 and one half
			// prefab3.
			float minZombi = wave / 10;
			if(minZombi > 11)
				minZombi = 11;
			float randZombi = (int)Random.Range(minZombi, 15);
			if (randZombi < 12)
			{
				Instantiate(zombiPrefab1, zombiSpawn.transform.position, Quaternion.identity);
			}
			else if(randZombi == 12)
			{
				Instantiate(zombiPrefab2, zombiSpawn.transform.position, Quaternion.identity);
			}
			else if (randZombi > 12)
			{
				Instantiate(zombiPrefab3, zombiSpawn.transform.position, Quaternion.identity);
			}
			coolDown -= 0.01f;
			wave++;
			waveCounter++;
			yield return new WaitForSeconds(coolDown);
			// Each spawn increments waveCounter, and the chain stops on a multiple of maxWave.
			// After UpgradeTime sets it to 1 with maxWave 5, spawns take it to 2, 3, 4 and 5, so 4
			// zombies come.
			if (waveCounter % maxWave != 0)
				StartCoroutine(ZombiSpawn());
		}
	}

	public void UpgradeTime()
	{
		if (gameState)
		{
			dalga++;
			maxWave++;
			wave++;
			waveCounter = 1;
			gameState = false;
			upgradeGUI.SetActive(true);
			inGameGUI.SetActive(false);
			GameObject.Find("Reklam").GetComponent<Reklam>().Banner("BOTTOM");
			GameObject.Find("Karakter").GetComponent<CharacterClass>().silah1.GetComponent<WeaponClass>().Reload();
		}
	}

	public void UpgradeDone()
	{
		gameState = true;
		upgradeGUI.SetActive(false);
		inGameGUI.SetActive(true);
		StartCoroutine(ZombiSpawn());
		GameObject.Find("Reklam").GetComponent<Reklam>().HideBanner();
	}

	public void GameOver(string reason)
	{
		Debug.Log(reason);
		GetComponent<AudioSource>().volume = 0.3f;
		GetComponent<AudioSource>().clip = yikilma;
		GetComponent<AudioSource>().Play();
		gameOverGUI.SetActive(true);
		inGameGUI.SetActive(false);
		this.gameState = false;
		Camera.main.GetComponent<CameraShaker>().Shake(0.5f, 0.01f);
	}
	
	void Update()
	{
		healthBar.maxValue = barricade.GetComponent<BarricadeClass>().maxHealth;
		healthBar.value = barricade.GetComponent<BarricadeClass>().health;
		waveText.text = dalga.ToString();
		if (GameObject.FindGameObjectsWithTag("Zombi").Length == 0 && waveCounter % maxWave == 0)
		{
			UpgradeTime();
		}
	}

	public void PlayHit()
	{
		Camera.main.GetComponent<CameraShaker>().Shake(0.1f, 0.01f);
		if (Setting.soundVolume != 0)
		{
			GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
			GetComponent<AudioSource>().volume = Setting.soundVolume / 100;
			GetComponent<AudioSource>().Play();
		}
	}

	public void Restart()
	{
		SceneManager.LoadScene(1);
	}

	public void MermiHud(int clippedAmmo, int nonClippedAmmo)
	{
		ammoText.text = clippedAmmo.ToString() + " / " + nonClippedAmmo.ToString();
	}
}
