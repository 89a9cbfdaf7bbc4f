using UnityEngine;

public class E_ShrinkGrow : MonoBehaviour {

	public float maxSize=1;
	public float minSize=1;
	public float speed=3.5f;
	public bool freezeX,freezeY;

	Vector3 targetSize;
	bool shrinking;

	// Use this for initialization
	void Start () {
		shrinking=true;
		SwitchTargetSize();
	}
	
	void FixedUpdate () {
		//Interpolate towards targetSize
		transform.localScale=Vector3.Slerp(transform.localScale,targetSize,Time.deltaTime*speed*10);
		
		//Check if interpolation target is reached, if so, switch targetSize
		if(transform.localScale==targetSize) {
			shrinking=!shrinking;
			SwitchTargetSize();
		}
	}
	
	void SwitchTargetSize() {
		if(shrinking) {
			targetSize=new Vector3(minSize,minSize,transform.localScale.z);
		} else {
			targetSize=new Vector3(maxSize,maxSize,transform.localScale.z);
		}
	}
}
