/*
 * Fires and reloads a weapon for the object named "Karakter", reading that character's upgrade
 * flags on every call. Shoot only acts while canShoot is set; ShootCooldown and ReloadCooldown
 * clear that flag for a timed interval. Each shot spends one clipped round, spawns bullet objects
 * toward the target, and applies damage directly to zombies tagged "Zombi" whose mouseOver flag is
 * set. With an empty clip, a shot becomes a call to Reload, which moves rounds from nonClippedAmmo
 * into clippedAmmo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponClass : MonoBehaviour
{
    public GameObject bullet;

    [Range(0,200)]
    public int weaponDamage;

    public int maxClippedAmmo;

    /// <summary>
    /// Clip size captured in Awake before any upgrade, so the biggerClip enlargement in Reload is
    /// always computed from the original value and never compounds.
    /// </summary>
    private int baseMaxClippedAmmo;

    public int clippedAmmo;

    public int nonClippedAmmo;

    public AudioClip shotSound;

    public AudioClip reloadSound;

    public float fireRate;

    public bool isReloading;

    public bool isShotgun;

    public bool canShoot = true;
    
    void Awake(){
        baseMaxClippedAmmo = maxClippedAmmo;
    }

    /// <summary>
    /// Blocks firing for fR seconds; for a shotgun it then calls Reload, so the clip is topped up
    /// from reserve after every shot rather than only when empty.
    /// </summary>
    public IEnumerator ShootCooldown(float fR){
        canShoot = false;
        yield return new WaitForSeconds(fR);
        canShoot = true;

        if(isShotgun)
            Reload();
    }

    /// <summary>
    /// Blocks firing and sets isReloading for rT seconds; Reload checks isReloading, so a second
    /// reload cannot start until this one finishes.
    /// </summary>
    public IEnumerator ReloadCooldown(float rT){
        canShoot = false;
        isReloading = true;
        yield return new WaitForSeconds(rT);
        canShoot = true;
        isReloading = false;
    }

    /// <summary>
    /// Relies on child order: child 1 is shown for 0.05 s as a flash, and child 2 must carry a
    /// ParticleSystem.
    /// </summary>
    public IEnumerator Muzzle(){
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.05f);
        transform.GetChild(1).gameObject.SetActive(false);
    }

    public void Reload(){
        // Skips when a reload is running, the clip already equals maxClippedAmmo, or the reserve
        // is empty.
        if(!isReloading && (clippedAmmo != maxClippedAmmo) && nonClippedAmmo > 0){

            if(GameObject.Find("Karakter").GetComponent<CharacterClass>().biggerClip){
                // Integer math: a base of 7 gives 21/2 = 10.
                maxClippedAmmo = (baseMaxClippedAmmo * 3)/2;
            }

            if(Setting.soundVolume != 0){
                GameObject.Find("Karakter").GetComponent<AudioSource>().volume = Setting.soundVolume/100;
                GameObject.Find("Karakter").GetComponent<AudioSource>().clip = reloadSound;
                GameObject.Find("Karakter").GetComponent<AudioSource>().Play();
            }

            if(GameObject.Find("Karakter").GetComponent<CharacterClass>().fasterReload){
                // The ammo transfer below happens at once; only firing is delayed, by the reload
                // clip's length, or half of it with fasterReload.
                StartCoroutine(ReloadCooldown(reloadSound.length/2));
            } else {
                StartCoroutine(ReloadCooldown(reloadSound.length));
            }

            // Moves at most the rounds missing from the clip. With max 30, clipped 12 and reserve
            // 10, diff is 18; that exceeds the reserve, so diff becomes 10, the reserve 0 and the
            // clip 22.
            int diff = maxClippedAmmo - clippedAmmo;
            if(nonClippedAmmo >= diff){
                nonClippedAmmo -= diff;
            } else {
                diff = nonClippedAmmo;
                nonClippedAmmo = 0;
            }
            clippedAmmo += diff;
        }
    }

    public void Shoot(Vector3 target){
        
        if(canShoot){
            if(clippedAmmo>0){
                if(GameObject.Find("Karakter").GetComponent<CharacterClass>().fasterFire){
                    StartCoroutine(ShootCooldown(fireRate/2));
                }else{
                    StartCoroutine(ShootCooldown(fireRate));
                }
                StartCoroutine(Muzzle());
                GameObject.Find("Karakter").GetComponent<CharacterClass>().ShootAnim();
            
                if(Setting.soundVolume != 0){
                    GameObject.Find("Karakter").GetComponent<AudioSource>().volume = Setting.soundVolume/100;
                    GameObject.Find("Karakter").GetComponent<AudioSource>().clip = shotSound;
                    GameObject.Find("Karakter").GetComponent<AudioSource>().Play();
                }
                clippedAmmo--;

                // Spawns three bullets: one aimed at target and two aimed 0.5 to 1.5 units below
                // and above it; each is destroyed after 4 seconds.
                if(isShotgun){
                    GameObject newBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                    newBullet.transform.LookAt(target);
                    Destroy(newBullet, 4);
                    GameObject newBullet2 = Instantiate(bullet, transform.position, Quaternion.identity);
                    newBullet2.transform.LookAt(new Vector3(target.x,target.y-Random.Range(0.5f, 1.5f),target.z));
                    Destroy(newBullet2, 4);
                    GameObject newBullet3 = Instantiate(bullet, transform.position, Quaternion.identity);
                    newBullet3.transform.LookAt(new Vector3(target.x, target.y+Random.Range(0.5f, 1.5f),target.z));
                    Destroy(newBullet3, 4);

                    // Damage does not come from the bullets. Every zombie with mouseOver set that
                    // is not dead takes the hit, and moreDamage adds a third using integer
                    // division, so 50 becomes 66.
                    GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombi");
                    foreach(GameObject z in zombies){
                        if(z.GetComponent<ZombieClass>().mouseOver && !z.GetComponent<ZombieClass>().dead){
                            if(GameObject.Find("Karakter").GetComponent<CharacterClass>().moreDamage){
                                z.GetComponent<ZombieClass>().Damage(weaponDamage+(weaponDamage/3));
                            }else{
                                z.GetComponent<ZombieClass>().Damage(weaponDamage);
                            }
                            if(GameObject.Find("Karakter").GetComponent<CharacterClass>().incendiaryBullets){
                                z.GetComponent<ZombieClass>().Burn();
                            }
                            if(GameObject.Find("Karakter").GetComponent<CharacterClass>().slownessAffect){
                                z.GetComponent<ZombieClass>().Slowdown();
                            }
                        }else{
                            // Shotgun spread: every other zombie, under the cursor or not, takes a
                            // third of weaponDamage (50 gives 16); Damage ignores this for dead
                            // ones.
                            z.GetComponent<ZombieClass>().Damage(weaponDamage/3);
                        }
                    }
                }else{
                    GameObject newBullet = Instantiate(bullet, transform.position, Quaternion.identity);
                    newBullet.transform.LookAt(target);
                    Destroy(newBullet, 4);

                    // Same hit rule as the shotgun branch, but zombies not under the cursor take
                    // nothing.
                    GameObject[] zombies = GameObject.FindGameObjectsWithTag("Zombi");
                    foreach(GameObject z in zombies){
                        if(z.GetComponent<ZombieClass>().mouseOver && !z.GetComponent<ZombieClass>().dead){
                            if(GameObject.Find("Karakter").GetComponent<CharacterClass>().moreDamage){
                                z.GetComponent<ZombieClass>().Damage(weaponDamage+(weaponDamage/3));
                            }else{
                                z.GetComponent<ZombieClass>().Damage(weaponDamage);
                            }
                            if(GameObject.Find("Karakter").GetComponent<CharacterClass>().incendiaryBullets){
                                z.GetComponent<ZombieClass>().Burn();
                            }
                            if(GameObject.Find("Karakter").GetComponent<CharacterClass>().slownessAffect){
                                z.GetComponent<ZombieClass>().Slowdown();
                            }
                        }
                    }
                }
            }else{
                // With canShoot set but an empty clip, the trigger pull becomes a reload attempt
                // instead.
                Reload();
            }
        }
    }
}
