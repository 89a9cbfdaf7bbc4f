/*
 * Plays an ice beam from the caster's emitter to the other pony, with a phase number polled in
 * FixedUpdate and delayed steps run through coroutines. After 0.4 seconds the gust and a secondary
 * frost clip start, and on the next fixed step ten spawns are scheduled 0.1 seconds apart while
 * the caster pony is told to continue, passing 0.2. Each HitBox call counts a hit: the fourth
 * starts the beam clip on the hit point, and the tenth fades the tint, turns the camera to the
 * target and leads to destruction once the beam clip ends.
 */
using UnityEngine;
using System.Collections;

public class MoveAni_IceBeam : MonoBehaviour {

	// components
	protected GameObject bCam;				// battle camera
	protected Audio_SFX sfx;
	protected GameObject pony1;
	protected GameObject pony2;
	
	// components
	protected GameObject objCast;			// attack object: where it starts
	/// <summary>
	/// Child of the cast point; spawns take its position, and its frost clip is restarted whenever
	/// it stops during phases 1 and 2.
	/// </summary>
	protected GameObject objCast2;			// secondary velocity
	protected GameObject objHit;			// where it end
	protected GameObject objDecorC;			// decor at cast point
	protected GameObject objDecorH;			// decor at hit point
	protected tk2dSpriteAnimator aniBG;
	protected tk2dSpriteAnimator aniCast;
	protected tk2dSpriteAnimator aniCast2;
	protected tk2dSpriteAnimator aniHit;
	protected tk2dSpriteAnimator aniDecorC;
	protected tk2dSpriteAnimator aniDecorH;
	
	// local variables
	public bool p1 = true;
	protected int phase;
	protected int hits;
	/// <summary>
	/// Expected hit count; "Hit"+spawns marks the last hit, so the default 10 ends on "Hit10".
	/// </summary>
	protected int spawns = 10;

	/////////////////////////////////////////////// ANIMATION ///////////////////////////////////////////////
	
	void Start(){
		name = "MoveObj_Ice Beam";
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
		objCast2 = objCast.transform.FindChild("Cast2").gameObject;

		aniBG = GameObject.Find("1Background").transform.FindChild("1BGTint").GetComponent<tk2dSpriteAnimator>();
		aniCast = objCast.GetComponent<tk2dSpriteAnimator>();
		aniHit = objHit.GetComponent<tk2dSpriteAnimator>();
		aniDecorC = objDecorC.GetComponent<tk2dSpriteAnimator>();
		aniDecorH = objDecorH.GetComponent<tk2dSpriteAnimator>();
		aniCast2 = objCast2.GetComponent<tk2dSpriteAnimator> ();
		
		PositionParts();

		Wait(0.4f,"DelayStart");
		Wait(0.4f,"DelaySmokeC");
	}
	
	void FixedUpdate(){
		// Act("Toss") moves to phase 2 on the first fixed step after the cast, and the frost clip
		// is restarted on that same step if it has stopped.
		if (phase == 1) {
			Act ("Toss");
			if (!aniCast2.IsPlaying ("Frost_Hit")) {
				aniCast2.Play ("Frost_Hit");
			}
		}

		else if (phase == 2) {
			if (!aniCast.IsPlaying ("Frost_Gust")) {
				aniCast.Play ("0");
			}
			// Restarting whenever it stops keeps the secondary frost running through phase 2;
			// phase 3 stops restarting it.
			if (!aniCast2.IsPlaying ("Frost_Hit")) {
				aniCast2.Play ("Frost_Hit");
			}
		} else if (phase == 3) {
		} else if (phase == 4) {
			// In phase 4 the secondary frost is cleared after its current run instead of
			// restarted.
			if (!aniCast2.IsPlaying ("Frost_Hit")) {
				aniCast2.Play ("0");
			}
			// If the tenth hit comes after the beam clip has ended, the move finishes on the very
			// next fixed step.
			if (!aniHit.IsPlaying ("Ice Beam")) {
				CallNextStepW(0.3f);
				aniHit.Play ("0");
				Finished ();
			}
		}
	}

	///////////////////////////////////////////////// ACTION /////////////////////////////////////////////////
	
	void Act(string who){
		string last = "Hit"+spawns;
		
		if (who.Equals("Cast")){
			phase = 1;
			aniCast.Play("Frost_Gust");
			aniCast2.Play("Frost_Hit");
		}
		
		else if (who.Equals("Toss")){
			phase = 2;
			aniBG.Play("Tint_Ice_In");
			SpawnMany(spawns,0.1f,"Toss");
			CamMove(1);
			CallNextStepW(0.2f);
		}
		
		else if (who.Contains("Hit")){
			phase = 3;
			Wait(0.05f,"DelaySmokeH");
		}
		
		// Checked after the hit branch, so the last hit still schedules its smoke before phase 4
		// takes over; since Hit4 is an else of this test, the beam starts only when spawns is not
		// 4.
		if (who.Equals(last)){
			phase = 4;
			aniBG.Play("Tint_Ice_Out");
			CamMove(2);
		}
		else if (who.Equals("Hit4")){
			aniHit.Play("Ice Beam");
		}
	}
	
	void HitBox(){
		hits ++;
		Act("Hit"+hits);
	}
	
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
		Vector3 pos1 = pony1.transform.position;
		Vector3 pos2 = pony2.transform.position;
		
		Vector3 pos1Cast = pony1.transform.FindChild("Emitter").transform.position;
		Vector3 pos2Cast = pony2.transform.FindChild("Emitter").transform.position;

		if (p1){
			objCast.transform.position = new Vector3(pos1Cast.x,pos1Cast.y, objCast.transform.position.z);
			// The hit point is 0.15 up, 0.15 lower in x when pony1 casts or 0.15 higher when pony2
			// casts, at the cast point's depth.
			objHit.transform.position = new Vector3(pos2.x - 0.15f, pos2.y+0.15f, objCast.transform.position.z);
		}
		
		else{
			FlipAni();
			objCast.transform.position = new Vector3(pos2Cast.x,pos2Cast.y, objCast.transform.position.z);
			objHit.transform.position = new Vector3(pos1.x + 0.15f, pos1.y+0.15f, objCast.transform.position.z);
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
	
	IEnumerator WaitTime(float sec, string str){
		yield return new WaitForSeconds(sec);
		
		if (str.Equals("DelayStart")){
			Act("Cast");
		}
		
		else if (str.Equals("DelaySpawn_Toss")){
			// Each spawn reads the secondary cast point's position when its wait fires.
			Spawn("MoveObj_Ice Beam_Sub",objCast2.transform.position);
		}
		
		else if (str.Equals("DelaySmokeC")) {
			aniDecorC.Play("Frost_Puff");
			objDecorC.GetComponent<E_SlowRise> ().enabled = true;
			objDecorC.GetComponent<E_PlayThenDie> ().enabled = true;
		}
		
		else if (str.Equals("DelaySmokeH")) {
			aniDecorH.Play("Frost_Puff");
			objDecorH.GetComponent<E_SlowRise> ().enabled = true;
			objDecorH.GetComponent<E_PlayThenDie> ().enabled = true;
		}
	}
	
}
