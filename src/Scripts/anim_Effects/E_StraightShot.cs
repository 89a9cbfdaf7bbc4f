using UnityEngine;

public class E_StraightShot : MonoBehaviour
{
	public float speed = 4.0f;
	public Vector3 targetPos;

	Vector3 direction;
	bool aimed;

	void FixedUpdate () {
		transform.position += direction * speed * Time.deltaTime;
	}

	// Aims the shot at the target once; it then flies straight on past it.
	void SetTarget(Vector3 t) {
		targetPos = t;
		Vector3 d = new Vector3(t.x - transform.position.x, t.y - transform.position.y, 0);
		if (!aimed && d.magnitude > 0) {
			direction = d / d.magnitude;
			aimed = true;
		}
	}

	void SetTarget(float tx) {
		SetTarget(new Vector3(tx, transform.position.y, transform.position.z));
	}
}
