/*
 * Runs one rock-paper-scissors battle scene as a state machine that Update advances every frame,
 * driven by phase and newPhase. Phase 1 shows and covers the hands, phase 2 uncovers them and
 * counts down, and phase 3 pauses after a judged throw. Timed steps go through Wait, whose
 * WaitTime coroutine acts on a string tag once its delay ends. A button or the countdown ending
 * triggers RoShamBo, which judges the hands, while RoundWin lowers HP, refreshes the HUD and flags
 * gameover. Start finds scene objects by name and sets the opponent and arrow speed from Globals.
 */
using UnityEngine;
using System.Collections;


public class RPS_BattleCon : MonoBehaviour {
	
	private Audio_BGM bgm;
	private Audio_SFX sfx;
	
	/// <summary>
	/// Round step: 1 setup, 2 countdown and input, 3 pause after a throw; newPhase lets each phase
	/// schedule its timers only on its first frame.
	/// </summary>
	private int phase = 1;
	private bool newPhase;
	
	/// <summary>
	/// Set when either side's HP reaches zero; phase 1 consumes it to schedule the scene change
	/// instead of a new round.
	/// </summary>
	private bool gameover;
	/// <summary>
	/// While true the Btn_ handlers ignore presses; only the phase 2 block clears it, so input
	/// counts during the countdown.
	/// </summary>
	private bool delayON;
	
	private TextMesh clock;
	private TextMesh p1Name;
	private TextMesh eName;
	private TextMesh mainTxt;
	
	private GameObject enemyObj;
	private GameObject enemyArrow;
	private GameObject heart;
	private GameObject pBtns;
	private GameObject eBtns;
	private GameObject pBtnRock;
	private GameObject pBtnPaper;
	private GameObject pBtnScissors;
	private GameObject eBtnRock;
	private GameObject eBtnPaper;
	private GameObject eBtnScissors;
	private GameObject pRock;
	private GameObject pPaper;
	private GameObject pScissors;
	private GameObject eRock;
	private GameObject ePaper;
	private GameObject eScissors;
	
	private MeshRenderer cov_pBtnRock;
	private MeshRenderer cov_pBtnPaper;
	private MeshRenderer cov_pBtnScissors;
	
	private MeshRenderer cov_eBtnRock;
	private MeshRenderer cov_eBtnPaper;
	private MeshRenderer cov_eBtnScissors;
	
	tk2dSpriteAnimator dia1;
	tk2dSpriteAnimator dia2;
	tk2dSpriteAnimator dia3;
	tk2dSpriteAnimator hpHeart;
	tk2dSpriteAnimator aniVS;
	
	/// <summary>
	/// Value shown in phase 2; each Countdown tag lowers it by one, clamped at 0.
	/// </summary>
	private int clockNum = 3;
	private int playerHP = 4;
	private int enemyHP = 3;
	
	/// <summary>
	/// Hands are coded 1 rock, 2 paper, 3 scissors, matching the three button handlers.
	/// </summary>
	private int playerHand = 1;
	private int enemyHand = 1;
	
	private float arwSpeed = 1f;
	
	void Start ()
	{
		mainTxt = GameObject.Find("TxtBattle").GetComponent<TextMesh>();
		
		clock = GameObject.Find("TxtCountdown").GetComponent<TextMesh>();
		
		p1Name = GameObject.Find("TxtPlayerBox").GetComponent<TextMesh>();
		p1Name.text = "Hero Kid\nLives: "+Globals.lives;
		
		eName = GameObject.Find("TxtEnemyBox").GetComponent<TextMesh>();
		
		enemyObj =  GameObject.Find ("VS_Enemy");
		enemyArrow = GameObject.Find ("EnemyArrow");
		heart = GameObject.Find ("HPSprite");
		
		pBtns =  GameObject.Find ("PlayerButtons");
		eBtns =  GameObject.Find ("EnemyButtons");
		
		pBtnRock = pBtns.transform.FindChild("Null_Rock").gameObject;
		pBtnPaper = pBtns.transform.FindChild("Null_Paper").gameObject;
		pBtnScissors = pBtns.transform.FindChild("Null_Scissors").gameObject;
		
		eBtnRock = eBtns.transform.FindChild("Null_Rock").gameObject;
		eBtnPaper = eBtns.transform.FindChild("Null_Paper").gameObject;
		eBtnScissors = eBtns.transform.FindChild("Null_Scissors").gameObject;
		
		pRock = pBtnRock.transform.FindChild("Btn_Rock").gameObject;
		pPaper = pBtnPaper.transform.FindChild("Btn_Paper").gameObject;
		pScissors = pBtnScissors.transform.FindChild("Btn_Scissors").gameObject;
		
		eRock = eBtnRock.transform.FindChild("Btn_Rock").gameObject;
		ePaper = eBtnPaper.transform.FindChild("Btn_Paper").gameObject;
		eScissors = eBtnScissors.transform.FindChild("Btn_Scissors").gameObject;
		
		cov_pBtnRock = pBtnRock.transform.FindChild("Cover").GetComponent<MeshRenderer>();
		cov_pBtnPaper = pBtnPaper.transform.FindChild("Cover").GetComponent<MeshRenderer>();
		cov_pBtnScissors = pBtnScissors.transform.FindChild("Cover").GetComponent<MeshRenderer>();
		
		cov_eBtnRock = eBtnRock.transform.FindChild("Cover").GetComponent<MeshRenderer>();
		cov_eBtnPaper = eBtnPaper.transform.FindChild("Cover").GetComponent<MeshRenderer>();
		cov_eBtnScissors = eBtnScissors.transform.FindChild("Cover").GetComponent<MeshRenderer>();
		
		
		dia1 = GameObject.Find ("PartyGem0").GetComponent<tk2dSpriteAnimator>();
		dia2 = GameObject.Find ("PartyGem1").GetComponent<tk2dSpriteAnimator>();
		dia3 = GameObject.Find ("PartyGem2").GetComponent<tk2dSpriteAnimator>();
		hpHeart = heart.GetComponent<tk2dSpriteAnimator>();
		aniVS = enemyObj.transform.FindChild("Sprite").GetComponent<tk2dSpriteAnimator>();
		
		bgm = GameObject.Find ("00_BGM").GetComponent<Audio_BGM>();
		sfx = GameObject.Find ("00_SFX").GetComponent<Audio_SFX>();
		
		phase = 1;
		newPhase = true;
		gameover = false;
		delayON = false;
		
		playerHP = 4;
		enemyHP = 3;
		
		// Outside online play the NetworkManager object is removed and waiting is cleared so the
		// phases run at once; online, waiting starts true and holds every phase with covers shown.
		if(!Globals.battleType.Equals("Online"))
		{
			Object.Destroy(GameObject.Find("NetworkManager"));
			Globals.waiting = false;
		}else{
			Globals.waiting = true;
		}
		
		if(Globals.battleType.Equals("Wild"))
		{
			enemyArrow.SendMessage("SetArrowSpeed", 0.5f);
			if(Globals.tileMapName.Contains("Cave"))
			{
				// Only the parity of the random value matters: an even result picks the first
				// enemy of the pair, e.g. 4 in a cave gives Xenoir.
				int e = Globals.GetRandom(0,10);
				if(e%2==0)
				{
					Globals.battleWho = "Xenoir";
				}else{
					Globals.battleWho = "Golem";	
				}
			}else{
				int e = Globals.GetRandom(0,10);
				if(e%2==0)
				{
					Globals.battleWho = "Snake";
				}else{
					Globals.battleWho = "KillaFlower";	
				}
			}
		}else if(Globals.battleType.Equals("Menu"))
		{
			Globals.battleWho = "Player1";
			enemyArrow.SendMessage("SetArrowSpeed", 1f);
		}else if(Globals.battleType.Equals("Online"))
		{
			Globals.battleWho = "Player2";
			enemyArrow.SendMessage("SetArrowSpeed", 1f);
		}else if(Globals.battleType.Equals("Trainer"))
		{
			// Trainer battles keep the battleWho set before the scene and only choose an arrow
			// speed; unlisted names get 0.75.
			if(Globals.battleWho.Equals("PirateKing"))
			{
				enemyArrow.SendMessage("SetArrowSpeed", 2f);
			}else if(Globals.battleWho.Equals("PirateCap"))
			{
				enemyArrow.SendMessage("SetArrowSpeed", 1.8f);
			}else if(Globals.battleWho.Equals("Pirate"))
			{
				enemyArrow.SendMessage("SetArrowSpeed", 1.5f);
			}else if(Globals.battleWho.Equals("Witch")
				||
				Globals.battleWho.Equals("Hiker")	)
			{
				enemyArrow.SendMessage("SetArrowSpeed", 1f);
			}else if(Globals.battleWho.Equals("KnowItAll")
				||
				Globals.battleWho.Equals("Tuber")		)
			{
				enemyArrow.SendMessage("SetArrowSpeed", 0.5f);
			}else{
				enemyArrow.SendMessage("SetArrowSpeed", 0.75f);
			}
		}
		
		// The VS animation name and the challenge text are both built from battleWho, so each
		// opponent name selects its own VS_ clip.
		aniVS.Play("VS_"+Globals.battleWho);
		mainTxt.text = "A "+Globals.battleWho+" has challenged you!";
	}
	
	void Update ()
	{
		
		// GetKey is true on every frame the key is held, so the title load is requested each such
		// frame.
		if(Input.GetKey(KeyCode.Escape))
		{
			Globals.LoadScene("Title");
		}
		
		
		// While the idle timer is past 8 seconds, idleBtnTimerL is re-stamped with the current
		// time every frame.
		if(Globals.idleBtnTimer > 8f)
		{
			Globals.idleBtnTimerL = Time.time;
		}
		
		if(phase == 1 && !Globals.waiting)
		{
			// Runs every frame of phase 1: keeps input blocked, re-shows all six hands with
			// covers, and resets the clock to 3.
			delayON = true;
			// When phase 1 is reached after a deciding round, the game-over load is scheduled
			// once; newPhase is false then, so no new round starts.
			if(gameover){
				gameover = false;
				Wait(3.0f, "GameOver");
			}
			
			//buttons show
			pRock.SetActive(true);
			pPaper.SetActive(true);
			pScissors.SetActive(true);
			eRock.SetActive(true);
			ePaper.SetActive(true);
			eScissors.SetActive(true);
			cov_pBtnRock.enabled = true;
			cov_pBtnPaper.enabled = true;
			cov_pBtnScissors.enabled = true;
			cov_eBtnRock.enabled = true;
			cov_eBtnPaper.enabled = true;
			cov_eBtnScissors.enabled = true;
			
			//setup for new round
			clockNum = 3;
			clock.text = " ";
			// Only the first frame of phase 1 schedules DelayRound, which moves to phase 2 after
			// one second.
			if(newPhase)
			{
				//start arrow
				Wait(1f,"DelayRound");
			}
			newPhase = false;
		}
		
		if(phase == 2 && !Globals.waiting)
		{
			delayON = false;
			//covers hide
			cov_pBtnRock.enabled = false;
			cov_pBtnPaper.enabled = false;
			cov_pBtnScissors.enabled = false;
			cov_eBtnRock.enabled = false;
			cov_eBtnPaper.enabled = false;
			cov_eBtnScissors.enabled = false;
			
			// StartArrow is sent on every frame of phase 2, not just its first.
			enemyArrow.SendMessage("StartArrow");
			
			// Three Countdown tags 1.33 s apart take clockNum from 3 to 0, so the forced throw
			// comes about 4 s into phase 2 unless a button is pressed first.
			if(newPhase)
			{
				//count down
				Wait(1.33f,"Countdown");
				Wait(2.66f,"Countdown");
				Wait(3.99f,"Countdown");
			}
			
			clock.text =""+clockNum;
			
			newPhase = false;
			// When time runs out the player's hand is forced to rock (1) before judging.
			if(clockNum <= 0)
			{
				playerHand = 1;
				RoShamBo();
			}	
		}
		
		if(phase == 3 && !Globals.waiting)
		{
			// Blocks input and waits one second before DelayAction returns to phase 1.
			delayON = true;
			if(newPhase)
			{
				Wait(1f,"DelayAction");
			}
			
			newPhase = false;
		}
		
		// While waiting, all six covers are shown every frame, overriding phase 2's hiding.
		if(Globals.waiting)
		{
			//covers show
			cov_pBtnRock.enabled = true;
			cov_pBtnPaper.enabled = true;
			cov_pBtnScissors.enabled = true;
			cov_eBtnRock.enabled = true;
			cov_eBtnPaper.enabled = true;
			cov_eBtnScissors.enabled = true;
			
		}
	}
	
	/// <summary>
	/// Maps playerHP 4..0 to heart animations and lights one gem per remaining enemy HP; e.g.
	/// enemyHP 2 turns dia3 off and keeps dia2 and dia1 lit.
	/// </summary>
	void RefreshHUD()
	{
		if(playerHP >= 4)
		{
			hpHeart.Play("H_Full");
		}else if(playerHP <= 0)
		{
			hpHeart.Play("H_Empty");
		}else if(playerHP == 3)
		{
			hpHeart.Play("H_Hit1");
		}else if(playerHP == 2)
		{
			hpHeart.Play("H_Hit2");
		}else if(playerHP == 1)
		{
			hpHeart.Play("H_Hit3");
		}
		
		
		if (enemyHP >= 3)
		{
			dia3.Play("PartyGemS");
		}else{
			dia3.Play("PartyGem0");
		}
		if (enemyHP >= 2)
		{
			dia2.Play("PartyGemS");
		}else{
			dia2.Play("PartyGem0");
		}
		if (enemyHP >= 1)
		{
			dia1.Play("PartyGemS");
		}else{
			dia1.Play("PartyGem0");
		}
	}
	
	void RoShamBo()
	{
		enemyArrow.SendMessage("StopArrow");
		StopAllCoroutines(); //Cancels the countdown still pending.
		clock.text = " ";
		
		// The local view is stored first; online, whichHand other than 1 swaps the slots so the
		// player's hand goes to p2Hand.
		Globals.p1Hand = playerHand;
		Globals.p2Hand = enemyHand;
		
		if(Globals.battleType.Equals("Online"))
		{
			if(Globals.whichHand == 1)
			{
				Globals.p1Hand = playerHand;
				Globals.p2Hand = enemyHand;
			}else{
				Globals.p2Hand = playerHand;
				Globals.p1Hand = enemyHand;
			}
		}
		
		
		print("P:"+ playerHand +"  |  E:"+ enemyHand);
		
		//hide buttons not used
		if(playerHand != 1)
		{
			// Only the chosen hand stays visible on each side; the others stay inactive until
			// phase 1 re-shows them.
			pRock.SetActive(false);
		}
		if(playerHand != 2)
		{
			pPaper.SetActive(false);
		}
		if(playerHand != 3)
		{
			pScissors.SetActive(false);
		}
		
		if(enemyHand != 1)
		{
			eRock.SetActive(false);
		}
		if(enemyHand != 2)
		{
			ePaper.SetActive(false);
		}
		if(enemyHand != 3)
		{
			eScissors.SetActive(false);
		}
		
		//judge
		if(playerHand == 1 && enemyHand == 3)
		{
			// Rock beats scissors, paper beats rock, scissors beats paper; equal hands, or any
			// value outside 1..3, fall to a draw.
			RoundWin(true);
		}else if(playerHand == 3 && enemyHand == 1)
		{
			RoundWin(false);
		}else if(playerHand == 2 && enemyHand == 1)
		{
			RoundWin(true);
		}else if(playerHand == 1 && enemyHand == 2)
		{
			RoundWin(false);
		}else if(playerHand == 3 && enemyHand == 2)
		{
			RoundWin(true);
		}else if(playerHand == 2 && enemyHand == 3)
		{
			RoundWin(false);
		}else{
			RoundDraw();
		}
		
		// Every outcome, draw included, moves to phase 3 for the one-second pause.
		phase = 3;
		newPhase = true;
	}
	
	void RoundWin(bool p1Wins)
	{
		// The hurt sound plays whichever side loses the round.
		sfx._Pony_Hurt();
		
		if(p1Wins)
		{
			enemyHP--;
			enemyObj.transform.FindChild("Sprite").SendMessage("HardShake");
			GameObject.Find("PartyCount").SendMessage("MidShake");
			GameObject.Find("EnemyBox").SendMessage("MidShake");
		}else{
			playerHP--;
			heart.SendMessage("HardShake");
			GameObject.Find("PlayerBox").SendMessage("MidShake");
		}
		
		RefreshHUD();
		
		// Only one HP drops per round, so at most one end state can begin here; lives and level
		// change only outside Online and Menu battles.
		if(playerHP <= 0)
		{
			mainTxt.text = "You were disgracefully beaten!";
			gameover = true;
			
			if(!Globals.battleType.Equals("Online")
			   &&	!Globals.battleType.Equals("Menu"))
			{
				Globals.lives--;
			}

		}else if(enemyHP <= 0)
		{
			mainTxt.text = "Victory is yours!";
			gameover = true;
			bgm._Battle_Victory();
			
			if(!Globals.battleType.Equals("Online")
			   &&	!Globals.battleType.Equals("Menu"))
			{
				Globals.level++;
			}
			
			// Beating PirateKing sets killPirates, which RPS_KillPirates and RPS_EventCauser read.
			if(Globals.battleWho.Equals("PirateKing"))
			{
				Globals.killPirates = true;
			}
			
		}
	}
	
	/// <summary>
	/// A draw changes no HP and only logs the result.
	/// </summary>
	void RoundDraw()
	{
		print ("-DRAW-");
		phase = 1;
		newPhase = true;
	}
	
	/// <summary>
	/// Stores the opponent's hand for the next RoShamBo; it is not reset between rounds, so the
	/// last value carries over.
	/// </summary>
	void SetEnemyHand(int h)
	{
		enemyHand = h;
	}
	
	/// <summary>
	/// Accepted only while delayON is false; online, the choice is also sent to NetworkManager
	/// before judging locally.
	/// </summary>
	void Btn_Rock()
	{
		if(!delayON)
		{
			playerHand = 1;
			print ("P_rock!!");
			if(Globals.battleType.Equals("Online"))
			{
				GameObject.Find("NetworkManager").SendMessage("ChooseHand",playerHand);
			}
			RoShamBo();
		}
	}
	void Btn_Paper()
	{
		if(!delayON)
		{
			playerHand = 2;
			print ("P_paper!!");
			if(Globals.battleType.Equals("Online"))
			{
				GameObject.Find("NetworkManager").SendMessage("ChooseHand",playerHand);
			}
			RoShamBo();
		}
	}
	void Btn_Scissors()
	{
		if(!delayON)
		{
			playerHand = 3;
			print ("P_scissors!!");
			if(Globals.battleType.Equals("Online"))
			{
				GameObject.Find("NetworkManager").SendMessage("ChooseHand",playerHand);
			}
			RoShamBo();
		}
	}
	
	/// <summary>
	/// Each call starts an independent coroutine; RoShamBo's StopAllCoroutines cancels every
	/// pending one.
	/// </summary>
	void Wait(float sec, string str)
	{
		StartCoroutine(WaitTime(sec, str));
	}
	
	/// <summary>
	/// After the delay the tag selects the action, and unknown tags do nothing; GameOver returns to
	/// the title with its music in Menu battles or with no lives left, otherwise to the world
	/// scene.
	/// </summary>
	IEnumerator WaitTime(float sec, string str)
	{
		yield return new WaitForSeconds(sec);
		
		if(str.Equals("Countdown"))
		{
			clockNum--;
			if(clockNum < 0)
			{
				clockNum = 0;
			}
		}else if(str.Equals("DelayRound"))
		{
			phase = 2;
			newPhase = true;
		}else if(str.Equals("DelayAction"))
		{
			// Phase returns to 1, but newPhase is raised only if the battle continues, leaving
			// phase 1 to handle gameover.
			phase = 1;			
			if(!gameover){
				newPhase = true;
			}
		}else if(str.Equals("GameOver"))
		{
			
			if(Globals.battleType.Equals("Menu") || Globals.lives <= 0)
			{
				bgm._Menu_Title();
				Globals.LoadScene("Title");
			}else{
				Globals.LoadScene("World");
			}
		}
		
	}
	
	/// <summary>
	/// Forwards to Globals.Spawn together with this object's position.
	/// </summary>
	void Spawn(string obj, Vector3 pos)
	{
		Globals.Spawn(obj, pos, transform.position);	
	}

}
