using UnityEngine;

public class M_Arrow : MonoBehaviour {

	tk2dSpriteAnimator ani; 

	// Use this for initialization
	void Start () {
		ani = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void PlayBig() {
		ani.Play("Arrow_Big");
	}

	void PlaySmall() {
		ani.Play("Arrow_Small");
	}
	
	void PlaySquare() {
		ani.Play("Arrow_Square");
	}
	
	void PlayCursor() {
		ani.Play("OpArrow_Cursor");
	}
	
	void PlaySelect() {
		ani.Play("OpArrow_Select");
	}
}
