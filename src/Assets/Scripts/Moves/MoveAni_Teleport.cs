/*
 * Plays a teleport on the caster: a first clip at the caster with the background tinted, then a
 * second clip during which the caster's pony mesh is hidden. After that the tint is removed and
 * the pony shown again. Phases advance in FixedUpdate as each clip ends. The caster's pony gets a
 * step callback when it vanishes and another, delayed 0.2 s, at the end.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_Teleport : MonoBehaviour {
	
	////// PUBLIC	//////
	public bool p1 = true;
	////// PRIVATE	//////
	private GameObject bCam;
	private Audio_SFX sfx;
	
	private GameObject pony1, pony2;
	
	private GameObject objCast;
	
	private tk2dSpriteAnimator aniBG, aniCast;
	
	private int phase; 		// * 1cast, 2gone then finish
	
	private int loopsLeft = 2;
	
	void Start () {
		name = "MoveObj_Teleport";
		
		p1 = Globals.activeP1Move;
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		
		pony1 = GameObject.Find ("P1_Pony");
		pony2 = GameObject.Find ("P2_Pony");

		objCast = transform.FindChild("Cast").gameObject;
		
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		
		PositionParts();
		
		// After 0.30 s the cast starts and phase becomes 1.
		Wait(0.30f, "DelayStart");
		
	}
	
	void FixedUpdate () {
		
		
		// 1 Cast
		if(phase == 1) {
			
			// The end of Teleport_1 moves to phase 2, which hides the pony.
			if(aniCast.IsPlaying("Teleport_1") == false) {
				Act("Gone");
			}
			
		} else if(phase == 2) {
			
			if(aniCast.IsPlaying("Teleport_2") == false) {
				// Setting phase 3 keeps this branch from repeating on later fixed steps before the
				// deferred Destroy completes.
				phase = 3;
				aniBG.Play("Tint_Esper_Out");
				CallNextStepW(0.20f);
				Finished();
			}
			
		}
	}
	
	void Act (string who) {
		
		if(who.Equals("Cast")) {
			
			phase = 1;
			
			aniCast.Play("Teleport_1");
			aniBG.Play("Tint_Esper_In");
			
		} else if(who.Equals("Gone")) {
			
			phase = 2;
			
			aniCast.Play("Teleport_2");
			// Hides the caster by turning off the renderer of its Pony child; Finished turns it
			// back on.
			InvisibilityToggle(false);
			
			CallNextStep();
			
		}
	}
	
	void HitBox () {
		
	}
	
	void CamMove () {
		
		// Faces the camera toward the caster's own side: "Player" when P1 casts.
		if(p1)
			bCam.SendMessage("CameraAction", "Player");
		else
			bCam.SendMessage("CameraAction", "Enemy");
		
	}
	
	void CallNextStep () {
		if(p1)
			pony1.SendMessage("CallNextStep");
		else
			pony2.SendMessage("CallNextStep");
	}
	void CallNextStepW (float wt) {
		if(p1)
			pony1.SendMessage("CallNextStepW", wt);
		else
			pony2.SendMessage("CallNextStepW", wt);
	}
	
	void Finished () {
		
		// Visibility is restored before destruction, so the pony reappears as this object goes
		// away.
		InvisibilityToggle(true);
		
		Destroy(gameObject);
		
	}
	
	////// SET UP //////
	
	void PositionParts () {
		
		Vector3 pos1 = pony1.transform.position;
		Vector3 pos2 = pony2.transform.position;
		
		if(p1) {
			
			// The cast sits 0.15 units above the caster's position and keeps its own z; a pony at
			// y 1.0 gives y 1.15.
			objCast.transform.position = new Vector3(pos1.x, pos1.y + 0.15f, objCast.transform.position.z);
			
		} else {
			
			FlipAni();
			
			objCast.transform.position = new Vector3(pos2.x, pos2.y + 0.15f, objCast.transform.position.z);
			
		}
		
	}
	
	void FlipAni () {
		
		objCast.GetComponent<tk2dSprite>().FlipX = true;

		
	}
	
	////// SUPPORT //////
	
	void InvisibilityToggle (bool on) {
		// true shows and false hides the caster's Pony mesh; the other pony is not touched.
		if(on) {
			
			if(p1)
				pony1.transform.FindChild("Pony").GetComponent<MeshRenderer>().enabled = true;
			else
				pony2.transform.FindChild("Pony").GetComponent<MeshRenderer>().enabled = true;
			
		} else {
			
			if(p1)
				pony1.transform.FindChild("Pony").GetComponent<MeshRenderer>().enabled = false;
			else
				pony2.transform.FindChild("Pony").GetComponent<MeshRenderer>().enabled = false;
			
		}
	}
	
	////// SUPPORT //////
	
	void Spawn(string obj, Vector3 pos) {
		
		Globals.Spawn(obj, pos, transform.position);
		
	}
	
	//---	Timer	-------------------------------------------------------------------//
	
	void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec, str));
	}
	
	private IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);
		
		if(str.Equals("DelayStart"))
			Act("Cast");
		
	}
	
}
