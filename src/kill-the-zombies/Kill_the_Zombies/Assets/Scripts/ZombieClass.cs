/*
 * Drives one zombie: it walks along its local negative x axis while the GameManager's gameState is
 * true, stops at the first trigger tagged "Barricade", and attacks it in a self-restarting
 * coroutine. In Awake, its speed, damage and health grow with the manager's wave. Weapons pick
 * their targets by mouseOver, which Unity's mouse callbacks set on the zombie's collider. Death
 * disables that collider, pays money and experience, and removes the object after 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieClass : MonoBehaviour
{
    public float health;
    public float maxHealth;
    public int damage;
    public float speed;
    public GameObject gameManager;
    public Vector3 clickedPos;
    public bool walk = true;
    public bool mouseOver;
    public GameObject healthBar;

    public bool dead;

    void Awake () {
        gameManager = GameObject.Find("GameManager");

        speed = speed + gameManager.GetComponent<GameManager>().wave/10;

        damage = damage + (Mathf.CeilToInt(gameManager.GetComponent<GameManager>().wave/15));

        // Health gains 1.2 per wave, so wave 10 adds 12; maxHealth is taken after this so the bar
        // starts full.
        health += gameManager.GetComponent<GameManager>().wave*1.2f;
        maxHealth = health;
    }

    private void OnTriggerEnter(Collider col){
        if(col.gameObject.tag == "Barricade"){
            walk = false;
            StartCoroutine(Attack(col.GetComponent<BarricadeClass>()));
        }
    }

    private void OnMouseOver(){
        mouseOver = true;
    }

    private void OnMouseExit(){
        mouseOver = false;
    }

    /// <summary>
    /// Each round plays Attack at speed/2 and waits for the clip to finish at that rate, damages
    /// the barricade, and takes 25 back from a wired one. It then waits 6/speed seconds (3 s at
    /// speed 2) and restarts. The chain stops once the zombie is dead or gameState is false.
    /// </summary>
    public IEnumerator Attack(BarricadeClass brcd){
        if(gameManager.GetComponent<GameManager>().gameState && !dead){
            transform.GetChild(0).GetComponent<Animation>()["Attack"].speed = speed/2;
            transform.GetChild(0).GetComponent<Animation>().Play("Attack");
            yield return new WaitForSeconds(transform.GetChild(0).GetComponent<Animation>().GetClip("Attack").length/(speed/2));
            if(!dead){
                transform.GetChild(0).GetComponent<Animation>().Play("idle");
                gameManager.GetComponent<GameManager>().ps.Play();
                gameManager.GetComponent<GameManager>().PlayHit();
                brcd.Damage(damage);
                if(brcd.wired){
                    Damage(25f);
                }
                yield return new WaitForSeconds(6/speed);
                StartCoroutine(Attack(brcd));
            }
        }
    }

    void Update () {
        if(gameManager.GetComponent<GameManager>().gameState && walk && !dead){
            // Moves speed/2 units per second.
            transform.Translate(new Vector3(-speed * Time.deltaTime/2,0,0));
            if (!transform.GetChild(0).GetComponent<Animation>().isPlaying)
            {
                transform.GetChild(0).GetComponent<Animation>()["Walk"].speed = speed/2;
                transform.GetChild(0).GetComponent<Animation>().Play("Walk");
            }
        }
    }

    public void Damage(float dmg){
        if(!dead){
            health -= dmg;
            if(health <= 0){
                // With the collider off, mouse callbacks and triggers stop, so weapons can no
                // longer select this zombie.
                GetComponent<Collider>().enabled = false;
                dead = true;
                transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                transform.GetChild(0).GetComponent<Animation>().enabled = false;

                // Kill reward: speed 1.5, damage 2 and wave 3 give ceil(15 + 200) + 129 = 344.
                gameManager.GetComponent<GameManager>().money += Mathf.CeilToInt(speed*10 + damage*100) + (gameManager.GetComponent<GameManager>().wave * 43);

                gameManager.GetComponent<GameManager>().experience += damage;

                GetComponent<Collider>().enabled = false;

                Destroy(gameObject, 2);
                Destroy(healthBar, 2);
            }
        }
    }

    /// <summary>
    /// Deals 15 every half second with no end condition, so it runs until the object is destroyed;
    /// each Burn call starts another chain, stacking the damage.
    /// </summary>
    public IEnumerator Burner(){
        Damage(15f);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Burner());
    }

    /// <summary>
    /// Halving and later doubling restores speed even when calls overlap, since each call
    /// multiplies rather than storing the old value.
    /// </summary>
    public IEnumerator Slower(){
        speed = speed/2;
        yield return new WaitForSeconds(2f);
        speed = speed*2;
    }

    public void Burn(){
        StartCoroutine(Burner());
    }

    public void Slowdown(){
        StartCoroutine(Slower());
    }
}
