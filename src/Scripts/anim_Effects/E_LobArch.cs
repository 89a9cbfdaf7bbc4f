using UnityEngine;

public class E_LobArch : MonoBehaviour
{
	public float arcHeight = 0.3f;  // height of mid-way point.
	public float speed = 1.0f;
	public Vector3 targetPos;
	public bool underArc, finishCheck;

	float distance;
	Vector3 startPos;
	Vector3 currentPos;
	
	// Use this for initialization
	void Start () {
		startPos=transform.position;
		// Discards any inspector target. The default target then becomes x=0.8 at the start height
		// and depth.
		targetPos=startPos;
		SetTarget(.8f);
	}
	
	void FixedUpdate () {
		// In FixedUpdate, deltaTime is the fixed step, so t = step*distance. With a 0.02 step and
		// speed 1, t reaches 1 after 50 steps. Lerp clamps t at the target.
		distance+=speed;
		currentPos = Vector3.Lerp(startPos, targetPos, Time.deltaTime*distance);
		
		// This is a kind of strange looking sine wave that we combine into the lerp.
		if(underArc) {
			// Sin(t*PI) is 0 at both ends and reaches its full arcHeight at t=0.5.
			currentPos.y -= (arcHeight * Mathf.Sin(Mathf.Clamp01(Time.deltaTime * distance) * Mathf.PI));
		} else {
			currentPos.y += (arcHeight * Mathf.Sin(Mathf.Clamp01(Time.deltaTime * distance) * Mathf.PI));
		}
		
		transform.position = currentPos;
		if(finishCheck) { CheckFinish(); }
	}
	
	void SetTarget(Vector3 t) {
		targetPos=t;
	}
	
	void SetTarget(float tx, float ty, float tz) {
		targetPos=new Vector3(tx,ty,tz);
	}
	
	void SetTarget(float tx) {
		targetPos=new Vector3(tx,startPos.y,startPos.z);
	}
	
	void CheckFinish() {
		// Clearing finishCheck makes ArcDone fire only once.
		if(Time.deltaTime*distance>=1) { finishCheck=false; SendMessage("ArcDone"); }
	}
	
}
