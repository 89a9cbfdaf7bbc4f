using UnityEngine;

public class E_StraightShot : MonoBehaviour
{
	public float speed = 4.0f;
	public Vector3 targetPos;

	float direction;

	void FixedUpdate () {
		transform.position = new Vector3(transform.position.x + direction * speed * Time.deltaTime, transform.position.y, transform.position.z);
	}

	// Aims the shot at x once; it then flies straight on past it.
	void SetTarget(float tx) {
		targetPos = new Vector3(tx, transform.position.y, transform.position.z);
		if (direction == 0) {
			direction = (tx < transform.position.x) ? -1 : 1;
		}
	}
}
