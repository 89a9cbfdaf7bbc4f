/*
 * Jitters a transform around a saved rest position while a timer runs, then puts it back. A preset
 * sets the timer, strength and decay. Update then offsets the position by a random point in a
 * sphere scaled by shakeAmount, keeps z fixed and counts the timer down.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	public Transform camTransform;
	public bool shaking = false;

	private Vector3 originalPos;

	private float naturalZ = -10f;

	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	/// <summary>
	/// Remaining shake time, reduced by Time.deltaTime times decreaseFactor; for example, SoftShake
	/// gives 0.35 with a factor of 1, which is about 0.35 s of jitter.
	/// </summary>
	public float shake;

	void Awake () {
		if (camTransform == null) {
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable () {
		originalPos = camTransform.localPosition;
		naturalZ = originalPos.z;
	}
	
	void Update () {
		if (shake > 0) {
			shaking = true;
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

			KeepZ();
			
			shake -= Time.deltaTime * decreaseFactor;
			
		} else {
			shake = 0f;
			if (shaking) {
				// Restores the rest position on the first frame after the timer runs out.
				camTransform.localPosition = originalPos;
			}
			shaking = false;
		}
	}

	void KeepZ() {
		camTransform.localPosition = new Vector3 (camTransform.localPosition.x, camTransform.localPosition.y, naturalZ);
	}
	
	void SoftShake() {
		// The rest position is captured only while idle, so a shake started during another shake
		// keeps the real rest position instead of a shaken one.
		if (!shaking) { originalPos = camTransform.localPosition; }
		
		shake = 0.35f;
		shakeAmount = 0.005f;
		
		decreaseFactor = 1.0f;
	}
	
	void MidShake() {
		if (!shaking) { originalPos = camTransform.localPosition; }
		
		shake = 0.35f;
		shakeAmount = 0.01f;
		
		decreaseFactor = 1.0f;
	}
	
	void HardShake() {
		if (!shaking) { originalPos = camTransform.localPosition; }
		
		shake = 0.35f;
		shakeAmount = 0.03f;
		
		decreaseFactor = 1.0f;
	}

	void ViolentShake() {
		if (!shaking) { originalPos = camTransform.localPosition; }
		
		shake = 0.8f;
		shakeAmount = 0.04f;
		decreaseFactor = 1.0f;
	}
}
