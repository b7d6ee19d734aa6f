/*
 * Styles a newly spawned bullet as incendiary or plain from the player's upgrade flag, then moves
 * it forward every frame.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    void Awake() {
        // Translate works in local space, so the bullet starts half a unit along its own up axis.
        transform.Translate(0.0f, 0.5f, 0.0f);
        // Child 0 is the incendiary look and child 1 the plain look; exactly one is left active.
        if (GameObject.Find("Karakter").GetComponent<CharacterClass>().incendiaryBullets) {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
        } else {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    void Update() {
        // Lerp with 0.9 moves 90% of a 200-units-per-second step, so at 60 fps (step about 3.33)
        // the bullet advances about 3.0 units.
        transform.position = Vector3.Lerp(transform.position, transform.position + (transform.forward * 200) * Time.deltaTime, 0.9F);
    }
}
