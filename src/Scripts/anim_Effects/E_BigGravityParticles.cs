/*
 * Makes its object fall ever faster, its speed growing by gravity each second.
 */
using UnityEngine;

public class E_BigGravityParticles : MonoBehaviour
{
	public float gravity = 3.0f;

	float fallSpeed;

	void FixedUpdate () {
		fallSpeed += gravity * Time.deltaTime;
		transform.Translate(0, -fallSpeed * Time.deltaTime, 0);
	}
}
