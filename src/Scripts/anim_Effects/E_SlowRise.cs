/*
 * Raises its object at a steady speed, in units per second.
 */
using UnityEngine;

public class E_SlowRise : MonoBehaviour
{
	public float speed = 0.3f;

	void FixedUpdate () {
		transform.Translate(0, speed * Time.deltaTime, 0);
	}
}
