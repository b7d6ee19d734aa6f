/*
 * Drives the player each frame: it finds the equipped weapon, aims and fires at what the mouse ray
 * hits, and pushes that weapon's ammo counts to the GameManager HUD.
 */
using UnityEngine;

public class CharacterClass : MonoBehaviour {
    public GameObject silahPos1;
    public GameObject silah1;
    public GameObject sirt;

    public GameObject gameManager;

    public bool fasterReload, biggerClip, incendiaryBullets, fasterFire, moreDamage, slownessAffect;

    void Update() {
        // When several children are active, the last one wins; silah1 must end up set, or the HUD
        // call below has no weapon to read.
        for (int i = 0; i != silahPos1.transform.childCount; i++) {
            if (silahPos1.transform.GetChild(i).gameObject.activeSelf) {
                silah1 = silahPos1.transform.GetChild(i).gameObject;
            }
        }

        if (Input.GetMouseButton(0)) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            // The ray reaches at most 100 units; a miss neither turns sirt nor fires.
            if (Physics.Raycast(ray, out hit, 100)) {

                sirt.transform.LookAt(hit.point);
                // This fixed rotation is applied after LookAt, so it offsets whatever direction
                // sirt was just aimed at.
                sirt.transform.Rotate(0.0f, -180.0f, -90.0f);
                // Firing only happens when the collider's name contains "mbi", so holding the
                // button over other objects only aims.
                if (hit.collider.name.Contains("mbi")) {
                    silah1.GetComponent<WeaponClass>().Shoot(hit.point);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.K)) {
            gameManager.GetComponent<GameManager>().money += 1000;
        }
        gameManager.GetComponent<GameManager>().MermiHud(silah1.GetComponent<WeaponClass>().clippedAmmo, silah1.GetComponent<WeaponClass>().nonClippedAmmo);
    }

    public void ShootAnim() {

    }
}
