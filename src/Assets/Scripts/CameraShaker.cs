/*
 * Jitters the object within shakeAmount of its resting position for shakeTime seconds, then
 * restores it; a shake begun mid-shake keeps the first resting position.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour {
	public float shakeTime, shakeAmount;
	private Vector3 startPos;

	public void Shake(float time, float amount){
		if (shakeTime <= 0)
			startPos = transform.position;
		shakeTime = time;
		shakeAmount = amount;
	}

	void Update () {
		if (shakeTime > 0){
			shakeTime -= Time.deltaTime;
			transform.position = startPos + Random.insideUnitSphere * shakeAmount;
			if (shakeTime <= 0)
				transform.position = startPos;
		}
	}
}
