/*
 * While don is true, eases donus toward 15 each frame and applies it as the Y rotation.
 */
using UnityEngine;

public class CameraShaggy : MonoBehaviour {

	public float donus;
	public bool don = true;

	void Start () {
	
	}

	void Update () {
        if (don){
            donus = Mathf.Lerp(donus, 15.0f, Time.deltaTime);
            transform.rotation = Quaternion.Euler(0.0f, donus, 0.0f);
        }
	}
}
