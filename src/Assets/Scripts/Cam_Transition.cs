/*
 * Plays a full-screen scene-change effect that follows the camera and steps through tk2d
 * animations before it loads another scene or swaps the tile map. Update picks one of four
 * sequences from the object's name. Each sequence is a small state machine on stage and ready: the
 * first frame of a stage starts its animation and sets ready, and later frames move on once that
 * animation has stopped. Delayed work (music, scene loads, revealing the new map) goes through
 * Wait, whose coroutine sets musicLoaded and tileLoaded. Only the map sequence sets finished,
 * which destroys this object.
 */
using UnityEngine;
using System.Collections;

public class Cam_Transition : MonoBehaviour {
	
	GameObject cam;
	Audio_BGM bgm;

	tk2dSpriteAnimator aniBack;
	tk2dSpriteAnimator aniSym;
	tk2dSpriteAnimator aniFlash;
	tk2dSpriteAnimator aniFront;
	
	/// <summary>
	/// Current step of the chosen sequence, starting at 1; ready means the step's animation has
	/// been started and is now being waited on.
	/// </summary>
	int stage;
	bool ready;
	bool finished;

	/// <summary>
	/// Set by the coroutine: tileLoaded holds back the end of the map sequence, and musicLoaded
	/// keeps the battle, world and title music from starting twice.
	/// </summary>
	bool tileLoaded;
	bool musicLoaded;

	void Start () {
		aniBack = transform.FindChild ("BackFade").GetComponent<tk2dSpriteAnimator> ();
		aniSym = transform.FindChild ("Symbol").GetComponent<tk2dSpriteAnimator> ();
		aniFlash = transform.FindChild ("Flashes").GetComponent<tk2dSpriteAnimator> ();
		aniFront = transform.FindChild ("FrontFade").GetComponent<tk2dSpriteAnimator> ();

		cam = GameObject.Find ("0FollowSpot");
		bgm = GameObject.Find ("00_BGM").GetComponent<Audio_BGM> ();
	
		stage = 1;
		ready = false;
		finished = false;
		tileLoaded = false;
		musicLoaded = false;
	}
	
	void Update () {
		// Follows the camera target each frame, with z forced to -9.5.
		transform.position = cam.transform.position;
		transform.position = new Vector3 (transform.position.x, transform.position.y, -9.5f);

		// Matched by substring; a name that matches none of these leaves the object idle.
		if (name.Contains ("Trans_To_Battle")) {
			BattleTransition();
		} else if (name.Contains ("Trans_To_Title")) {
			TitleTransition();
		} else if (name.Contains ("Trans_To_World")) {
			WorldTransition ();
		} else if (name.Contains ("Trans_To_Map")) {
			MapTransition ();
		}

		// Checked after the sequence step, so the map sequence's last frame runs in full before
		// the object is removed.
		if (finished) {
			Destroy (gameObject);
		}
	}

	void BattleTransition() {
		if (stage == 1) { 
			// Until the flash animation stops, the else branch runs again on every frame and
			// queues another BattleMusic wait each time; musicLoaded keeps the music from starting
			// more than once.
			if (ready && !aniFlash.IsPlaying ("Intro_Flashes")) {
				stage++;
				ready = false;
				
				aniBack.Play ("Fade_To_Black");
				
			} else {
				Wait(0.05f, "BattleMusic");
				GameObject.Find ("0MasterMind").SendMessage ("HideInput");

				aniFlash.Play ("Intro_Flashes");

				ready = true;

				// The player's position is stored only for battles not started from a menu.
				if (!Globals.menuBattle) {
					Globals.savedXY = GameObject.Find ("2_Player").transform.position;
				}
			}
		} else if (stage == 2) {
			// Waits on whatever symbol clip is current rather than on a fixed clip name.
			if (ready && !aniSym.IsPlaying (aniSym.CurrentClip.name)) {
				stage++;
				ready = false;
				
			} else {
				aniFlash.Play ("0");
				aniSym.Play ("Sym_BGPL");
				ready = true;
			}
		} else if (stage == 3) {
			if (ready && !aniFront.IsPlaying ("Fade_To_Black")) {
				// Loads the battle scene once the front fade has stopped; the object is not
				// destroyed here.
				Globals.LoadScene ("Battle");
			} else {
				aniFront.Play ("Fade_To_Black");
				ready = true;
			}
		}
	}

	void WorldTransition() {
		if (stage == 1) {
			// Stage 1 lasts two frames: the first queues the music wait, the next starts the back
			// fade.
			if (ready) {
				stage++;
				ready = false;
				aniBack.Play ("Fade_To_Black");
			} else {
				Wait(0.05f, "WorldMusic");
				ready = true;
			}
		} else if (stage == 2) {
			if (ready && !aniFront.IsPlaying ("Fade_To_Black")) {
				// Started on every frame after the fade ends, so several WorldGo waits can be
				// queued.
				Wait(1f, "WorldGo");
			} else {
				aniFront.Play ("Fade_To_Black");
				ready = true;
			}
		}
	}

	void MapTransition() {
		// Stage 1 runs for one frame: it starts the back fade, erases the route card and hides
		// input.
		if (stage == 1) {
			stage++;
			ready = false;
			tileLoaded = false;
			aniBack.Play ("Fade_To_Black");

			GameObject.Find ("RouteCard").SendMessage ("Erase");
			GameObject.Find ("0MasterMind").SendMessage ("HideInput");
		} else if (stage == 2) {
			if (ready && !aniFront.IsPlaying ("Fade_To_Black")) {
				// Removes the current map's clone, then spawns the next map and makes it current;
				// C_TileAlignment looks up its map by this same name pattern every frame.
				if (GameObject.Find (Globals.tileMapName + " (Parent)(Clone)")) {
					Destroy (GameObject.Find (Globals.tileMapName + " (Parent)(Clone)"));
				}

				Globals.Spawn ("0Map/Demo/" + Globals.tileMapNameNext + " (Parent)", new Vector3 (0, 0, 0), new Vector3 (0, 0, 0));
				Globals.tileMapName = Globals.tileMapNameNext;

				stage++;
				ready = false;
			} else {
				aniFront.Play ("Fade_To_Black");
				ready = true;
			}
		} else if (stage == 3) {
			// Neither branch runs while ready is set but tileLoaded is not, so only one
			// LoadTileMap wait is queued; the sequence ends once the map is revealed and both
			// fade-ins have stopped.
			if (ready && tileLoaded && !aniFront.IsPlaying("Fade_From_Black") && !aniBack.IsPlaying ("Fade_From_Black")) {
				Globals.savedXY = new Vector3(0, 0, -5);
				finished = true;

				GameObject.Find ("0MasterMind").SendMessage ("RouteCheck");

				// A route name of a single space means there is no route card to show.
				if (!Globals.routeName.Equals(" ")) {
					GameObject.Find ("RouteCard").SendMessage ("Act");
				}

				GameObject.Find ("0MasterMind").SendMessage ("MusicCheck");

			} else if (!ready) {
				Wait(0.75f, "LoadTileMap");

				GameObject.Find ("2_Player").SendMessage ("EnterRoom");

				ready = true;
			}
		}
	}

	void TitleTransition() {
		if (stage == 1) {
			if (ready) {
				stage++;
				ready = false;
				aniBack.Play ("Fade_To_Black");
			} else {
				Wait(0.05f, "TitleMusic");
				ready = true;
			}
		} else if (stage == 2) {
			if (ready && !aniFront.IsPlaying ("Fade_To_Black")) {
				Wait(1f, "TitleGo");
			} else {
				aniFront.Play ("Fade_To_Black");
				ready = true;
			}
		}
	}

	/// <summary>
	/// Runs the action named by str after sec seconds, without blocking Update.
	/// </summary>
	void Wait(float sec, string str) {
		StartCoroutine (WaitTime(sec, str));
	}

	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);

		// Menu battles reuse the wild theme, and trainer battles pick a track by opponent, falling
		// back to the trainer theme. A battleType that matches none of these plays nothing but
		// still sets musicLoaded.
		if (str.Equals ("BattleMusic") && !musicLoaded) {
			if (Globals.battleType.Equals ("Wild")) {
				bgm._Battle_Wild ();
			} else if (Globals.battleType.Equals ("Menu")) {
				bgm._Battle_Wild ();
			} else if (Globals.battleType.Equals ("Online")) {
				bgm._Battle_Paragon ();
			} else if (Globals.battleType.Equals ("Trainer")) {
				if (Globals.battleWho.Equals ("PirateKing")) {
					bgm._Battle_ParagonExec ();
				} else if (Globals.battleWho.Equals ("PirateCap")) {
					bgm._Battle_Paragon ();

				} else if (Globals.battleWho.Equals ("Pirate")) {
					bgm._Battle_PrimeChamp ();

				} else {
					bgm._Battle_Trainer ();
				}
			}

			musicLoaded = true;
		} if (str.Equals ("WorldMusic") && !musicLoaded) {
			musicLoaded = true;
		} else if (str.Equals ("TitleMusic") && !musicLoaded) {
			bgm._Menu_Title ();
			musicLoaded = true;

		} else if (str.Equals ("TitleGo")) {
			Globals.LoadScene ("Title");

		} else if (str.Equals ("WorldGo")) {
			Globals.LoadScene ("World");

		} else if (str.Equals ("LoadTileMap")) {
			// Reveals the new map and sets tileLoaded, so MapTransition stage 3 can finish once
			// both fades stop.
			aniFront.Play ("Fade_From_Black");
			aniBack.Play ("Fade_From_Black");
			tileLoaded = true;

			GameObject.Find ("0MasterMind").SendMessage ("ShowInput");
		}
	}
}
