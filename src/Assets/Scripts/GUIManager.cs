/*
 * Drives the between-waves shop screen and the in-game HUD. Every frame, Update gives each
 * Zombi-tagged object a screen-space health slider and refreshes the money and XP labels from
 * gameManager. ButtonClick is the single handler for the shop buttons. Its string argument picks a
 * tab, a purchase or a dismissal. Purchases spend gameManager.money or gameManager.experience,
 * change the player, barricade or weapon objects, and call Warning when funds fall short. Purchase
 * state lives in the scene, as disabled buttons and as marker text appended to button names.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {

	public GameManager gameManager;

	/// <summary>
	/// Tab content panels: indexes 0, 1 and 2 are shown by the Weapons, Powerups and Barricades
	/// cases, with buttons[0..2] as the matching tab buttons.
	/// </summary>
	public GameObject[] panels;

	/// <summary>
	/// Parallel arrays tied together by the switch cases below: gunButtons[i] and gunsSpawned[i]
	/// belong to the same weapon, and barricadeButtons[i] to barricades[i].
	/// </summary>
	public GameObject[] buttons, powerUpButtons, barricadeButtons, barricades, guns, gunsSpawned, gunButtons;
	public Text warningText, moneyText, expText;
	public GameObject slider, warningObject;

	void Start()
	{

	}

	void Update()
	{
		// Searches the scene by tag every frame, so a newly spawned zombie gets a bar on the first
		// frame it is found.
		foreach (GameObject zombi in GameObject.FindGameObjectsWithTag("Zombi"))
		{
			// A null healthBar means no slider exists yet. The new one is only positioned here, so
			// its max and value are first synced on the next frame.
			if (zombi.GetComponent<ZombieClass>().healthBar == null)
			{
				GameObject hb = Instantiate(slider);
				// GameObject.Find returns null when no object named HealthSliders exists, so that
				// object must be in the scene.
				hb.transform.SetParent(GameObject.Find("HealthSliders").transform);
				// WorldToScreenPoint gives pixel coordinates, which places the slider over the
				// zombie on screen.
				hb.transform.position = Camera.main.WorldToScreenPoint (zombi.transform.position);
				zombi.GetComponent<ZombieClass>().healthBar = hb;
			}
			else
			{
				zombi.GetComponent<ZombieClass>().healthBar.transform.position = Camera.main.WorldToScreenPoint(zombi.transform.position);
				zombi.GetComponent<ZombieClass>().healthBar.GetComponent<Slider>().maxValue = zombi.GetComponent<ZombieClass>().maxHealth;
				zombi.GetComponent<ZombieClass>().healthBar.GetComponent<Slider>().value = zombi.GetComponent<ZombieClass>().health;
			}
		}
		// Labels are rewritten every frame, so the purchases below need no explicit refresh.
		moneyText.text = gameManager.money.ToString() + " $";
		expText.text = gameManager.experience.ToString() + " XP";
	}

	/// <summary>
	/// str selects the action. An unmatched string only resets the tab button colors.
	/// </summary>
	public void ButtonClick(string str)
	{
		// Only tab switches clear the panels. Other actions leave the current tab's content open.
		if (str == "Weapons" || str == "Powerups" || str == "Barricades")
		{
			foreach (GameObject obj in panels)
			{
				obj.SetActive(false);
			}
		}
		// Every click greys all tab buttons, so after a purchase no tab stays highlighted until a
		// tab is clicked again.
		foreach (GameObject obj in buttons)
		{
			obj.GetComponent<Image>().color = new Color32(160, 160, 160, 255);
		}
		
		switch (str)
		{
		case "Warning":
			warningObject.SetActive(false);
			// Warning() only re-enables the object and never writes this text.
			warningText.text = "NULL";
			break;

		case "Weapons":
			panels[0].SetActive(true);
			buttons[0].GetComponent<Image>().color = new Color32(100, 100, 100, 255);
			break;
		case "Powerups":
			panels[1].SetActive(true);
			buttons[1].GetComponent<Image>().color = new Color32(100, 100, 100, 255);
			break;
		case "Barricades":
			panels[2].SetActive(true);
			buttons[2].GetComponent<Image>().color = new Color32(100, 100, 100, 255);
			break;

		case "Done":
			// Closes the ad banner opened by GameManager.UpgradeTime, then resumes spawning
			// through UpgradeDone.
			GameObject.Find("Reklam").GetComponent<Reklam>().HideBanner();
			gameManager.UpgradeDone();
			break;
		case "Ammo":
			// Repeatable: each 1000 money adds 10 reserve rounds to the weapon referenced by
			// CharacterClass.silah1.
			if(gameManager.money >= 1000)
			{
				GameObject.Find("Karakter").GetComponent<CharacterClass>().silah1.GetComponent<WeaponClass>().nonClippedAmmo += 10;
				gameManager.money -= 1000;
			}
			else
			{
				Warning();
			}
			break;
		case "Repair":
			if(gameManager.money >= 2000)
			{
				// Restores the barricade to full. For example, 350 of 1000 becomes 1000 for 2000
				// money.
				gameManager.barricade.GetComponent<BarricadeClass>().health = gameManager.barricade.GetComponent<BarricadeClass>().maxHealth;
				gameManager.money -= 2000;
			}
			else
			{
				Warning();
			}
			break;

		case "Damage":
			// Powerups cost experience and are one-time: the flag on CharacterClass is set and the
			// button is disabled, so the powerup cannot be bought twice.
			if (gameManager.experience >= 105)
			{
				GameObject.Find("Karakter").GetComponent<CharacterClass>().moreDamage = true;
				gameManager.experience -= 105;
				powerUpButtons[0].GetComponent<Button>().interactable = false;

			}
			else
			{
				Warning();
			}
			break;
		case "FastFire":
			if (gameManager.experience >= 55)
			{
				GameObject.Find("Karakter").GetComponent<CharacterClass>().fasterFire = true;
				gameManager.experience -= 55;
				powerUpButtons[1].GetComponent<Button>().interactable = false;
			}
			else
			{
				Warning();
			}
			break;
		case "IncendiaryBullets":
			if (gameManager.experience >= 70)
			{
				GameObject.Find("Karakter").GetComponent<CharacterClass>().incendiaryBullets = true;
				gameManager.experience -= 70;
				powerUpButtons[2].GetComponent<Button>().interactable = false;
			}
			else
			{
				Warning();
			}
			break;
		case "BiggerClip":
			if (gameManager.experience >= 25)
			{
				GameObject.Find("Karakter").GetComponent<CharacterClass>().biggerClip = true;
				gameManager.experience -= 25;
				powerUpButtons[3].GetComponent<Button>().interactable = false;
			}
			else
			{
				Warning();
			}
			break;
		case "FasterReload":
			if (gameManager.experience >= 15)
			{
				GameObject.Find("Karakter").GetComponent<CharacterClass>().fasterReload = true;
				gameManager.experience -= 15;
				powerUpButtons[4].GetComponent<Button>().interactable = false;
			}
			else
			{
				Warning();
			}
			break;
		case "SlownessAffect":
			if (gameManager.experience >= 120)
			{
				GameObject.Find("Karakter").GetComponent<CharacterClass>().slownessAffect = true;
				gameManager.experience -= 120;
				powerUpButtons[5].GetComponent<Button>().interactable = false;
			}
			else
			{
				Warning();
			}
			break;
		// Barricade upgrades cost money. Each one shows the model at the same index, disables its
		// button, and adds armor or wiring to the BarricadeClassed object.
		case "Varil":
			if (gameManager.money >= 5000)
			{
				gameManager.money -= 5000;
				barricades[0].SetActive(true);
				barricadeButtons[0].GetComponent<Button>().interactable = false;
                GameObject.Find("BarricadeClassed").GetComponent<BarricadeClass>().armor += 3.0f;
			}
			else
			{
				Warning();
			}
			break;
		case "Barikat":
			if (gameManager.money >= 10000)
			{
				gameManager.money -= 10000;
				barricades[1].SetActive(true);
				barricadeButtons[1].GetComponent<Button>().interactable = false;
                GameObject.Find("BarricadeClassed").GetComponent<BarricadeClass>().armor += 5.0f;
            }
			else
			{
				Warning();
			}
			break;
		case "Tel":
			if (gameManager.money >= 15000)
			{
				gameManager.money -= 15000;
				barricades[2].SetActive(true);
				barricadeButtons[2].GetComponent<Button>().interactable = false;
				GameObject.Find("BarricadeClassed").GetComponent<BarricadeClass>().wired = true;
			}
			else
			{
				Warning();
			}
			break;
		case "Kabin":
				barricades[3].SetActive(true);
				barricadeButtons[3].GetComponent<Button> ().interactable = false;
			break;

		// Weapon cases share one pattern. A "bought" marker in the button's name means the weapon
		// is owned, so a later click only equips it. A first click charges the price, equips the
		// weapon, marks the name and replaces the label text.
		case "Tec9":
			if (gunButtons[0].name.Contains ("bought")) {
				// Equipping activates only gunsSpawned[0] and deactivates every other spawned gun.
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [0])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
			}
			else if (gameManager.money >= 3000) {
				gameManager.money -= 3000;
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [0])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
				// The name itself records ownership, so a button whose name already contains
				// "bought" counts as owned from the start.
				gunButtons [0].name += " bought";
				gunButtons [0].transform.GetChild (0).GetComponent<Text> ().text = "Tec9";
			} else
				Warning ();
			break;
		case "Uzi":
			if (gunButtons[1].name.Contains ("bought")) {
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [1])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
			}
			else if (gameManager.money >= 7000) {
				gameManager.money -= 7000;
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [1])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
				gunButtons [1].name += " bought";
				gunButtons [1].transform.GetChild (0).GetComponent<Text> ().text = "Uzi";
			} else
				Warning ();
			break;
		case "Shotgun":
			if (gunButtons[2].name.Contains ("bought")) {
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [2])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
			}
			else if (gameManager.money >= 15000) {
				gameManager.money -= 15000;
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [2])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
				gunButtons [2].name += " bought";
				gunButtons [2].transform.GetChild (0).GetComponent<Text> ().text = "Shotgun";
			} else
				Warning ();
			break;
		case "Awp":
			if (gunButtons[3].name.Contains ("bought")) {
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [3])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
			}
			else if (gameManager.money >= 25000) {
				gameManager.money -= 25000;
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [3])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
				gunButtons [3].name += " bought";
				gunButtons [3].transform.GetChild (0).GetComponent<Text> ().text = "AWP";
			} else
				Warning ();
			break;
		case "Ak47":
			if (gunButtons[4].name.Contains ("bought")) {
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [4])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
			}
			else if (gameManager.money >= 55000) {
				gameManager.money -= 55000;
				foreach (GameObject gun in gunsSpawned) {
					if (gun == gunsSpawned [4])
						gun.SetActive (true);
					else
						gun.SetActive (false);
				}
				gunButtons [4].name += " bought";
				gunButtons [4].transform.GetChild (0).GetComponent<Text> ().text = "AK47";
			} else
				Warning ();
			break;
		case "M249":
			// M249 is gated by an ad. The first click plays an interstitial and appends "izledi"
			// to the button name. The next click checks Reklam.izledi and, if it is set, runs the
			// usual buy-or-equip flow.
			if (gunButtons [5].name.Contains ("izledi")) {
				if (GameObject.Find ("Reklam").GetComponent<Reklam> ().izledi) {
					// The label is revealed before the money check, so it reads M249 even when the
					// purchase then fails.
					gunButtons [5].transform.GetChild (0).GetComponent<Text> ().text = "M249";
					if (gunButtons [5].name.Contains ("bought")) {
						foreach (GameObject gun in gunsSpawned) {
							if (gun == gunsSpawned [5])
								gun.SetActive (true);
							else
								gun.SetActive (false);
						}
					} else if (gameManager.money >= 125000) {
						gameManager.money -= 125000;
						foreach (GameObject gun in gunsSpawned) {
							if (gun == gunsSpawned [5])
								gun.SetActive (true);
							else
								gun.SetActive (false);
						}
						gunButtons [5].name += " bought";
						gunButtons [5].transform.GetChild (0).GetComponent<Text> ().text = "M249";
					}else
						Warning ();
				}
				else
					gunButtons [5].name = gunButtons [5].name.Replace ("izledi", string.Empty);
			}
			else{                
				GameObject.Find ("Reklam").GetComponent<Reklam> ().Interstitial ();
				gunButtons [5].name += "izledi";
			}
			break;
		}
	}

	/// <summary>
	/// Only shows the warning object and leaves its text as it was. The Warning button case hides
	/// it again.
	/// </summary>
	public void Warning()
	{
		warningObject.SetActive (true);
	}
}
