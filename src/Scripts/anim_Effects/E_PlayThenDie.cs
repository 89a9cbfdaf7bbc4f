using UnityEngine;

public class E_PlayThenDie : MonoBehaviour
{
	tk2dSpriteAnimator ani;

	void Start () {
		ani = GetComponent<tk2dSpriteAnimator>();
	}

	// Once its clip has played, the object goes.
	void Update () {
		if (!ani.IsPlaying(ani.CurrentClip.name)) {
			Destroy(gameObject);
		}
	}
}
