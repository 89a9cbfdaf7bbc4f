/*
 * Plays a fire attack from the caster pony toward the other, driven by a phase number that
 * FixedUpdate polls each fixed step. Start places the cast sprite on the caster's emitter and
 * schedules the opening through Wait, which runs a named step in WaitTime after a delay. Act
 * advances the phase: the cast flame starts, the next fixed step schedules fifteen spawns, and
 * each HitBox call counts one hit until the fifteenth ends the move.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_Flamethrower : MonoBehaviour {

	// components
	protected GameObject bCam;				// battle camera
	protected Audio_SFX sfx;
	protected GameObject pony1;
	protected GameObject pony2;

	// components
	protected GameObject objCast;			// attack object: where it starts
	protected GameObject objHit;			// where it end
	protected GameObject objDecorC;			// decor at cast point
	protected GameObject objDecorH;			// decor at hit point
	protected tk2dSpriteAnimator aniBG;
	protected tk2dSpriteAnimator aniCast;
	protected tk2dSpriteAnimator aniHit;
	protected tk2dSpriteAnimator aniDecorC;
	protected tk2dSpriteAnimator aniDecorH;
	
	// local variables
	public bool p1 = true;
	protected int phase;
	protected int hits;
	/// <summary>
	/// Number of spawns and of hits expected; Act builds the last hit's name from it, so changing
	/// it changes both.
	/// </summary>
	protected int spawns = 15;

	/////////////////////////////////////////////// ANIMATION ///////////////////////////////////////////////
	
	void Start(){
		name = "MoveObj_Flamethrower";
		// Read once at start, so the side stays fixed for this object's life; true makes pony1 the
		// caster.
		p1 = Globals.activeP1Move;
		
		// locate components
		bCam = GameObject.Find("0BattleCam");
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		pony1 = GameObject.Find("P1_Pony");
		pony2 = GameObject.Find("P2_Pony");
		
		objCast = transform.FindChild("Cast").gameObject;
		objHit = transform.FindChild("Hit").gameObject;
		objDecorC = objCast.transform.FindChild("Decor").gameObject;
		objDecorH = objHit.transform.FindChild("Decor").gameObject;
		
		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniDecorC = objDecorC.GetComponent<tk2dSpriteAnimator>();
		aniDecorH = objDecorH.GetComponent<tk2dSpriteAnimator>();
		
		PositionParts();

		Wait(0.4f,"DelayStart");
		Wait(0.4f,"DelaySmokeC");
	}
	
	/// <summary>
	/// Phase 0 waits for the delayed start; 1 means the cast flame is playing, 2 spawns are
	/// scheduled, 3 hits are landing, 4 the last hit has landed.
	/// </summary>
	void FixedUpdate(){
		if (phase == 1){
			Act("Toss");
		}
		else if (phase == 2){
			// Once the flame clip has ended the animator switches to clip "0", and keeps being set
			// to it on later steps while the phase holds.
			if (!aniCast.IsPlaying ("Flame_Spawn")) {
				aniCast.Play ("0");
			}
		}
		else if (phase == 3){
			if (!aniHit.IsPlaying ("Flame_Spawn")) {
				aniHit.Play ("0");
			}
		}
		else if (phase == 4){
			if (!aniHit.IsPlaying ("Flame_Spawn")) {
				CallNextStepW(0.3f);
				aniHit.Play ("0");
				Finished();
			}
		}
	}

	///////////////////////////////////////////////// ACTION /////////////////////////////////////////////////
	
	void Act(string who){
		// With spawns at 15 this is "Hit15"; "Hit1" contains "Hit" but does not equal it, so only
		// the fifteenth call reaches phase 4.
		string last = "Hit"+spawns;
		
		if (who.Equals("Cast")){
			phase = 1;
			aniCast.Play ("Flame_Spawn");
		}
		
		else if (who.Equals("Toss")){
			phase = 2;
			aniBG.Play("Tint_Fire_In");
			SpawnMany(spawns,0.05f,"Toss");
			CamMove(1);
			CallNextStep();
		}
		
		else if (who.Contains("Hit")){
			phase = 3;
			aniHit.Play ("Flame_Spawn");
			Wait(0.05f,"DelaySmokeH");
			sfx._Mov_GroundBurst();
		}
		
		// A separate if: the last hit first runs the hit branch above, with flame, smoke and
		// sound, then replaces phase 3 with 4.
		if (who.Equals(last)){
			phase = 4;
			aniBG.Play("Tint_Fire_Out");
			CamMove(2);
		}
	}
	
	void HitBox(){
		hits ++;
		Act("Hit"+hits);
	}
	
	/// <summary>
	/// Part 1 centres the camera; any other value turns it to the target, the enemy when pony1
	/// casts and the player otherwise.
	/// </summary>
	void CamMove(int part){
		if (part == 1){
			bCam.SendMessage("CameraAction","Middle");
		}
		else if (p1){
			bCam.SendMessage("CameraAction","Enemy");
		}
		else{
			bCam.SendMessage("CameraAction","Player");
		}
	}
	
	void CallNextStep(){
		if (p1){
			pony1.SendMessage("CallNextStep");
		}
		else {
			pony2.SendMessage("CallNextStep");
		}
	}
	void CallNextStepW(float wt){
		if (p1){
			pony1.SendMessage("CallNextStepW", wt);
		}
		else {
			pony2.SendMessage("CallNextStepW", wt);
		}
	}
	
	void Finished(){
		Destroy (this.gameObject);
	}
	
	/////////////////////////////////////////////// SPAWN HANDLER ///////////////////////////////////////////////

	void PositionParts(){
		// Only the cast point is placed here; the hit point keeps its current position.
		if (p1){
			objCast.transform.position = pony1.transform.FindChild("Emitter").transform.position;
		}

		else{
			FlipAni();
			objCast.transform.position = pony2.transform.FindChild("Emitter").transform.position;
		}
	}

	void FlipAni(){
		objCast.GetComponent<tk2dSprite>().FlipX = true;
		objHit.GetComponent<tk2dSprite>().FlipX = true;
	}
	
	/////////////////////////////////////////////// SPAWN OBJECTS ///////////////////////////////////////////////
	
	void SpawnMany(int count, float delay, string obj){
		
		if (obj.Equals("Toss")){
			for (int i = 0; i < count; i ++){
				// The i-th wait fires after delay*(i+1), so 15 spawns at 0.05 land from 0.05 to
				// 0.75 seconds.
				Wait(delay*(i+1),"DelaySpawn_Toss");
			}
		}
	}
	
	void Spawn(string obj, Vector3 pos){
		Globals.Spawn(obj,pos,transform.position);
	}

	/////////////////////////////////////////////// DELAY ACTION ///////////////////////////////////////////////

	void Wait(float sec, string str){
		StartCoroutine(WaitTime(sec,str));
	}
	
	/// <summary>
	/// An unknown name does nothing; destroying this object in Finished stops any wait still
	/// pending.
	/// </summary>
	IEnumerator WaitTime(float sec, string str){
		yield return new WaitForSeconds(sec);
		
		if (str.Equals("DelayStart")){
			Act("Cast");
		}
		
		else if (str.Equals("DelaySpawn_Toss")){
			Spawn("MoveObj_Flamethrower_Sub",objCast.transform.position);
			sfx._Mov_FireSpawn();
		}

		else if (str.Equals("DelaySmokeC")) {
			aniDecorC.Play("Puff_Black");
			objDecorC.GetComponent<E_SlowRise> ().enabled = true;
			objDecorC.GetComponent<E_PlayThenDie> ().enabled = true;
		}
		
		else if (str.Equals("DelaySmokeH")) {
			aniDecorH.Play("Puff_Black");
			objDecorH.GetComponent<E_SlowRise> ().enabled = true;
			objDecorH.GetComponent<E_PlayThenDie> ().enabled = true;
		}
	}

}
