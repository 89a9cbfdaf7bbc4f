/*
 * Runs the title menu and its "Soon" variant. Start caches the audio controllers and the credits
 * objects, resets the shared Globals and starts a new save; on "Soon" it also schedules a return
 * to Title. The play handlers fill Globals for a quick trainer battle or for the world adventure,
 * then spawn a transition object. The credits handlers swap the visibility of the credits button
 * and board, and Update polls the Space and Escape keys every frame.
 */
using UnityEngine;
using System.Collections;

public class MM_MainMenuCon : MonoBehaviour {

	/// <summary>
	/// Set as soon as a reset begins, so the delayed reset in WaitTime does not load Title a second
	/// time.
	/// </summary>
	bool resetting;
	Audio_BGM bgm;
	Audio_SFX sfx;
	GameObject creditsBtn;
	GameObject creditsBox;

	void Start () {

		resetting = false;

		bgm = GameObject.Find ("00_BGM").GetComponent<Audio_BGM> ();
		sfx = GameObject.Find ("00_SFX").GetComponent<Audio_SFX> ();

		creditsBtn = GameObject.Find ("Credits_Btn");
		creditsBox = GameObject.Find ("Credits_BackBoard");
		// The credits board starts hidden; Btn_Credits and Btn_Cancel toggle it against the
		// credits button.
		Globals.HideObject (creditsBox);

		// On "Soon" the game returns to Title after six seconds, unless Space has already
		// triggered ResetGame.
		if(Application.loadedLevelName.Equals("Soon")){
			Wait(6,"ResetGame");
		}
		
		Globals.lives = 1;
		Globals.menuBattle = false;
		
		bgm._Menu_Title();
		Globals.SetScene ("Title");
		Saves.NewGame (1);
	}

	void Update(){
		
		if(Globals.idleBtnTimer > 8f){
			Globals.idleBtnTimerL = Time.time;
		}
		
		if(Application.loadedLevelName.Equals("Soon")){
			if(Input.GetKey(KeyCode.Space)){
				ResetGame();
			}
		}

		// Escape deletes all saves before quitting.
		if (Input.GetKey (KeyCode.Escape)) {
			Saves.DeleteAll ();
			Application.Quit();
		}
	}

	void HideInput(){
		Globals.DisableButtons (GameObject.Find("Btn_Play"));
	}

	void PlayGame(){
		sfx._Btn_Start ();

		Globals.PickRandomTeams ();
		Globals.p1TrainerName = "Player";
		Globals.battleWho = "Rival Rowan";
		Globals.maleNPC = true;
		Globals.battleType = "Trainer";
		Globals.menuBattle = true;
		Spawn ("A_Trans_To_Battle", new Vector3 (0, 0, -9));
	}

	void PlayAdventure(){
		sfx._Btn_Start ();

		Globals.AssignPlayerTeam ();
		Globals.SetupBattle ();
		Globals.SetupWorld ();

		// Values below 4 select the female avatar, and all others select the male one.
		int rand = Globals.GetRandom (0, 9);
		if (rand < 4) {
			Globals.maleAvatar = false;
			Globals.p1TrainerName = "Player Kari";
		} else {
			Globals.maleAvatar = true;
			Globals.p1TrainerName = "Player Niko";
		}

		// Unlike the local Spawn helper, this passes a zero vector as the third argument instead
		// of this object's position.
		Globals.Spawn ("A_Trans_To_World", new Vector3 (0, 0, 0),new Vector3 (0, 0, 0));
	}
	
	void PlayOnline(){
		sfx._Btn_Cancel ();
	}

	void ResetGame(){
		resetting = true;
		Application.LoadLevel ("Title");
	}


	void Btn_Credits(){
		sfx._Btn_NextMoves ();
		Globals.HideObject (creditsBtn);
		Globals.ShowObject (creditsBox);
		GameObject.Find ("Txt_Social").SendMessage("DoColorSwap");
		GameObject.Find ("Txt_Musicians").SendMessage("DoColorSwap");
	}

	void Btn_Cancel(){
		sfx._Btn_Cancel ();
		Globals.HideObject (creditsBox);
		Globals.ShowObject (creditsBtn);
	}

	void Btn_Facebook(){
		sfx._Btn_Pop ();
		Application.OpenURL ("https://www.facebook.com/examplestudio");
	}

	void Btn_Twitter(){
		sfx._Btn_Pop ();
		Application.OpenURL ("https://twitter.com/exampledev");
	}

	void Btn_Blog(){
		sfx._Btn_Pop ();
		Application.OpenURL ("http://www.studio.example/search/label/Battle%20Gem%20Ponies");
	}

	void Btn_Music1(){
		sfx._Btn_Pop ();
		Application.OpenURL ("https://soundcloud.com/musician-one");
	}

	void Btn_Music2(){
		sfx._Btn_Pop ();
		Application.OpenURL ("https://soundcloud.com/musician-two");
	}

	void Wait(float sec, string str){
		StartCoroutine (WaitTime (sec,str));
	}
	
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);
		// Only the "ResetGame" label acts; any other string just waits and ends.
		if(str.Equals("ResetGame")){
			if(!resetting){
				ResetGame();
			}
		}
	}

	/// <summary>
	/// Forwards this object's position as the third argument to Globals.Spawn.
	/// </summary>
	void Spawn(string obj,Vector3 pos){
		Globals.Spawn (obj, pos, transform.position);
	}
}
