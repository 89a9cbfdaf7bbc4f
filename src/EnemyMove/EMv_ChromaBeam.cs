/*
 * Runs an enemy beam effect for the side in Globals.activeP1Move. Before a hit, each frame points
 * this object's SetTarget receiver at the opposing pony's x. After HitBox, it plays the hit
 * animation and destroys itself when that ends. It also destroys itself shortly after
 * Globals.curMoveObj can no longer be found.
 */
using UnityEngine;
using System.Collections;

public class EMv_ChromaBeam : MonoBehaviour {

	Audio_SFX sfx;
	public bool p1=true;
	GameObject pony1, pony2;
	GameObject objToss, objHit;
	tk2dSpriteAnimator aniToss, aniHit;
	bool isHit;

	// Use this for initialization
	void Start () {
		p1=Globals.activeP1Move;
		pony1=GameObject.Find("P1_Pony");
		pony2=GameObject.Find("P2_Pony");
		objToss=transform.FindChild("Toss").gameObject;
		objHit=transform.FindChild("Hit").gameObject;
		aniToss=objToss.GetComponent<tk2dSpriteAnimator>();
		aniHit=objHit.GetComponent<tk2dSpriteAnimator>();
		objToss.SendMessage("TossOn",p1);
	}
	
	// Update is called once per frame
	void Update () {
		if(isHit) {
			if(!aniHit.IsPlaying("Chroma Beam")) { Destroy(gameObject); }
		} else {
			ResetTargets();
		}
		KillSwitch();
	}
	
	void ResetTargets() {
		objToss.SendMessage("TossOn",p1);
		if(p1) {
			// The message reaches any component here with a float SetTarget, such as E_LobArch's
			// overload, which keeps the start y and z.
			SendMessage("SetTarget",pony2.transform.position.x);
		} else {
			SendMessage("SetTarget",pony1.transform.position.x);
		}
	}
	
	void KillSwitch() {
		if(!GameObject.Find(Globals.curMoveObj)) {
			// The object is destroyed 0.1 seconds later, not on this frame.
			Wait (0.1f,"DelayKill");
		}
	}

	void HitBox() {
		// The hit is passed to the current move object, looked up by name.
		GameObject.Find(Globals.curMoveObj).SendMessage("HitBox");		
		aniToss.Play("0");
		aniHit.Play("Chroma Beam");
		isHit=true;
	}
	
	void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec,str));
	}
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds (sec);
		if(str.Equals("DelayKill")) {
			Destroy(gameObject);
		}
	}
	
}
