/*
 * Runs the overworld scene. Start copies the inspector CSV assets into static fields, finds HUD,
 * sound and animator objects by name, clears the panic flag, and then builds the scene. Each
 * FixedUpdate keeps the follow spot on the player and turns keyboard and touch input into one call
 * per press. The text, choice, menu and party-hex methods all read and write shared flags in
 * Globals, such as textboxON, choiceBoxON, menuOn and the ponyPartyP1 order. Many private methods
 * here have no caller in this class.
 */
using UnityEngine;



public class MM_WorldCon : MonoBehaviour{
	//SOUND OBJECTS
	private Audio_BGM bgm;
	private Audio_SFX sfx;

	//MAIN OBJECTS
	private GameObject followSpot;
	private GameObject p1;

	//HUD OBJECTS
	private GameObject worldHUD;

	private GameObject dPad;
	private GameObject menuBtn;
	
	private GameObject partyHex;

	private GameObject pauseVeil;
	private GameObject menuItems;

	private GameObject textbox;
	private GameObject choiceBox;
	
	private GameObject btnActionL;
	
	//ANIMATOR OBJECTS
	private tk2dSpriteAnimator aniAction;
	private tk2dSpriteAnimator aniActionL;
	
	/// <summary>
	/// Index i matches scene object HexSlot(i+1) and party entry ponyPartyP1[i].
	/// </summary>
	private tk2dSpriteAnimator[] aniHex = new tk2dSpriteAnimator[3];
	
	//SINGLE TAP BUTTON
	private bool keydown;
	/// <summary>
	/// Each flag holds last step's key state, so the action fires only on the step the key goes
	/// down.
	/// </summary>
	private bool heldUp, heldDown, heldLeft, heldRight, heldRun, heldSave, heldSurf, heldEscape;
	
	//DATA OBJECTS
	private TextMesh hexName;
	
	//COMMA SEPARATED VALUES FROM OUR CSVs
	public TextAsset csv_PonyData;
	public TextAsset csv_MoveData;
	public TextAsset csv_ClassMatch;
	public TextAsset csv_BaseStats;
	
	//STATIC REF TO OUR CSVs
	public static TextAsset static_csv_PonyData;
	public static TextAsset static_csv_MoveData;
	public static TextAsset static_csv_ClassMatch;
	public static TextAsset static_csv_BaseStats;
	
	/// <summary>
	/// Lookups run before WorldSetup because GameObject.Find returns only active objects, and
	/// WorldSetup deactivates the textbox, choice box, veil and menu.
	/// </summary>
	private void Start(){
		//FILL IN STATIC REF
		static_csv_PonyData = csv_PonyData;
		static_csv_MoveData = csv_MoveData;
		static_csv_ClassMatch = csv_ClassMatch;
		static_csv_BaseStats = csv_BaseStats;
		
		//LOCATE OBJECTS
		followSpot = GameObject.Find("0FollowSpot");
		p1 = GameObject.Find("2_Player");
		
		//SOUND OBJECTS
		bgm = GameObject.Find("00_BGM").GetComponent<Audio_BGM>();
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		
		//HUD OBJECTS
		worldHUD = GameObject.Find("1HUD");
		
		textbox = GameObject.Find("WorldTextBox");
		choiceBox = GameObject.Find("ChoiceBox");
		
		dPad = GameObject.Find("MainPad");
		btnActionL = GameObject.Find("Action_Landscape");
		menuBtn = GameObject.Find("MenuBtn");
		
		menuItems = GameObject.Find("MenuItems");
		pauseVeil = GameObject.Find("PauseVeil");
		
		//ANIMATION OBJECTS
		aniAction = GameObject.Find("ActionBtn_Icon").GetComponent<tk2dSpriteAnimator>();
		aniActionL = GameObject.Find("ActionBtn_Icon_Landscape").GetComponent<tk2dSpriteAnimator>();
		
		partyHex = GameObject.Find("PartyHex");
		for(int i = 0; i < 3; i++){
			aniHex[i] = GameObject.Find("HexSlot" + (i+1)).GetComponent<tk2dSpriteAnimator>();
		}
		hexName = GameObject.Find("TxtHexName").GetComponent<TextMesh>();
		
		// Panic survives only on maps whose name contains "Houses", and only while killPirates is
		// false.
		if(Globals.killPirates || Globals.tileMapName.Contains("Houses") == false){
			Globals.panic = false;
		}
		
		// The player's pony is taken from pool index 1, not 0.
		Globals.p1Pony = Globals.ponyPoolP1[1];
		
		Globals.SetScene("World");
		WorldSetup();
		Globals.SetBorders();
	}
	
	private void FixedUpdate(){
		followSpot.transform.position = p1.transform.position;
		
		//QUICK WAY TO MAKE THE LANDSCAPE WALK MODE WORK
		if(Globals.idleBtnTimer > 8f){
			Globals.idleBtnTimerL = Time.time;
		}
		
		InputCheck();
		//CHEATS
		if(Input.GetKey(KeyCode.Return) && !heldSave){
			Saves.SyncAll();
		}
		if(Input.GetKey(KeyCode.S) && !heldSurf){
			Globals.surfing = !Globals.surfing;
			print("Surf Status: " + Globals.surfing);
		}
		if(Input.GetKey(KeyCode.Escape) && !heldEscape){
			Globals.Spawn("A_Trans_To_Title", new Vector3(0, 0, 0), new Vector3(0, 0, 0));
		}
		heldSave = Input.GetKey(KeyCode.Return);
		heldSurf = Input.GetKey(KeyCode.S);
		heldEscape = Input.GetKey(KeyCode.Escape);
		if(Input.GetKey(KeyCode.M)){
			Globals.panic = true;
			MusicCheck();
		}
		if(Input.GetKey(KeyCode.K)){
			Globals.killPirates = true;
		}
		if(Input.GetKey(KeyCode.I)){
			GameObject.Find("RouteCard").SendMessage("Act");
		}
		
		//UP
		if(Input.GetKey(KeyCode.UpArrow)){
			if(!heldUp){
				MenuBtn_Up();
			}
			heldUp = true;
		}else{
			heldUp = false;
		}
		
		//DOWN
		if(Input.GetKey(KeyCode.DownArrow)){
			if(!heldDown){
				MenuBtn_Down();
			}
			heldDown = true;
		}else{
			heldDown = false;
		}
		
		//LEFT
		if(Input.GetKey(KeyCode.LeftArrow)){
			if(!heldLeft){
				MenuBtn_Left();
			}
			heldLeft = true;
		}else{
			heldLeft = false;
		}
		
		//RIGHT
		if(Input.GetKey(KeyCode.RightArrow)){
			if(!heldRight){
				MenuBtn_Right();
			}
			heldRight = true;
		}else{
			heldRight = false;
		}
		
		//BTN RUN
		if(Input.GetKey(KeyCode.Z)){
			if(!heldRun){
				Btn_Run();
			}
			heldRun = true;
		}else{
			heldRun = false;
		}
	}
	
	//GETTER TO RETURN TO STRING FROM SPECIFIED CSV
	public static TextAsset GetCSV(string c){
		if(c.Equals("PonyData")){
			return static_csv_PonyData;
		}else if(c.Equals("MoveData")){
			return static_csv_MoveData;
		}else if(c.Equals("ClassMatch")){
			return static_csv_ClassMatch;
		}else if(c.Equals("BaseStats")){
			return static_csv_BaseStats;
		}else {
			return static_csv_MoveData;
		}
	}
	
	/// <summary>
	/// Touch steering only works while the choice box is open. keydown is set after any hit, even
	/// one that is not a pad, and resets once the button is up or the box closes.
	/// </summary>
	private void InputCheck(){
		if(Input.GetMouseButton(0) && Globals.choiceBoxON){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)){
				if(!keydown){
					//UPPAD
					if(hit.transform.name.Equals("WalkPad_Up")){
						MenuBtn_Up();
					}
					//RIGHTPAD
					else if(hit.transform.name.Equals("WalkPad_Right")){
						MenuBtn_Right();
					}
					//DOWNPAD
					else if(hit.transform.name.Equals("WalkPad_Down")){
						MenuBtn_Down();
					}
					//LEFTPAD
					else if(hit.transform.name.Equals("WalkPad_Left")){ 
						MenuBtn_Left();
					}
					keydown = true;
				}
			}
		}
		else{
			keydown = false;
		}
	}
	
	/// <summary>
	/// Only one of the text branches runs per press. The item pickup check runs afterwards in every
	/// case, whenever textboxID is "Item_1" and the current world object can be found.
	/// </summary>
	private void Btn_Action(){
		if(Globals.actPromptOn && Globals.textboxON == false){
			OpenText();
		}
		else if(Globals.textboxON && Globals.choiceBoxON){
			choiceBox.SendMessage("Select");
		}
		else if(Globals.textboxON && Globals.lastTextPage){
			CloseText();
		}
		else if(Globals.textboxON && !Globals.lastTextPage){
			NextTextPage();
		}
		//PICK UP ITEMS
		if(Globals.textboxID.Equals("Item_1") && GameObject.Find(Globals.curWorldObj)){
			GameObject.Find(Globals.curWorldObj).SendMessage("Pickup");
			// Calls ResetOcc on the player's Probe child after the item is taken.
			GameObject.Find("2_Player").transform.FindChild("Probe").SendMessage("ResetOcc");
		}
	}
	
	//RUNNING
	private void Btn_Run(){
		// When a prompt or textbox is up, the press is passed to Btn_Action. Otherwise it toggles
		// running and refreshes the icons.
		if(Globals.actPromptOn || Globals.textboxON){
			Btn_Action();
		}else{
			Globals.running = !Globals.running;
			ActionIcon("0");
		}
	}
	
	//FORCING WALK
	private void ForceWalk(){
		Globals.running = false;
		ActionIcon("0");
	}
	
//#===========================================================================#	
	//TEXT FUNCTIONS
	private void OpenText(){
		// Cleared every time a page opens, so Btn_Action picks CloseText only after lastTextPage
		// becomes true again.
		Globals.lastTextPage = false;
		HideTextName();
		
		// While the menu is open, only the flags and the name box are reset and no text is shown.
		if(Globals.menuOn == false){
			Globals.textboxON = true;
			ShowObject(textbox);
			textbox.transform.FindChild("TxtWorld").SendMessage("DemoText");
			// The Talk icon marks a character conversation, so the current world object is told to
			// face the player.
			if(aniAction.CurrentClip.name.Equals("Action_Talk")){
				GameObject.Find(Globals.curWorldObj).SendMessage("FaceChat");
			}
		}
	}
	
	private void DisplayTextName(){
		Globals.ShowObject(textbox.transform.FindChild("NameBox").gameObject);
		textbox.transform.FindChild("NameBox").FindChild("TxtNameBox").GetComponent<TextMesh>().text = Globals.displayNameID;
	}
	
	private void HideTextName(){
		// Find only sees active objects, so the name box is hidden only when one of that name is
		// active.
		if(GameObject.Find(textbox.transform.FindChild("NameBox").name)){
			Globals.HideObject(textbox.transform.FindChild("NameBox").gameObject);
		}
	}
	
	//CHOICE FUNCTIONS
	private void ShowChoices(){
		Globals.choiceBoxON = true;
		Globals.ShowObject(choiceBox);
		choiceBox.SendMessage("PrintOptions");
	}
	
	//TEXTBOX FUNCITONS
	private void NextTextPage(){
		//GET THE USNDERSCORE LOCATION
		int locationOfUnderscore = Globals.textboxID.IndexOf('_');
		
		//RECORD THE VALUE RIGHT OF UNDERSCORE
		string tboxOldNum = Globals.textboxID.Substring(locationOfUnderscore+1, Globals.textboxID.Length - locationOfUnderscore-1);
		//RECORD TO LEFT OF UNDERSCORE
		string tboxID = Globals.textboxID.Substring(0, locationOfUnderscore+1);
		
		//PARSE TO INT FOR COMPARISON
		int tboxPage = Globals.ToInt(tboxOldNum);
		
		//UPDATE RECORD
		tboxPage++;
		
		//APPEND
		Globals.textboxID = tboxID + tboxPage;
		// textboxID is split at its first underscore and the number after it is incremented, for
		// example "Sign_2" becomes "Sign_" plus 3, giving "Sign_3". The box is then reopened under
		// the new ID.
		OpenText();
	}
	
	//CLOSE THE TEXT BOX FUNCTION
	private void CloseText(){
		HideTextName();
		HideObject(textbox);
		
		Globals.textboxON = false;
		// Once the box closes, a pending battle spawns the battle transition at z = -9.
		if(Globals.battleReady){
			Globals.Spawn("A_Trans_To_Battle", new Vector3(0, 0, -9), transform.position);
		}
		if(aniAction.CurrentClip.name.Equals("Action_Talk")){
			GameObject.Find(Globals.curWorldObj).SendMessage("ReadFinished");
		}
		// textboxON is already false here, so ActionIcon shows the walk/run icon rather than
		// Continue.
		ActionIcon("0");
	}
//#===========================================================================#
	//DISPLAY MENU
	private void MenuBtn_Open(){
		// menuOn is set even while a textbox is open, but the panels appear and the game pauses
		// only when no textbox is open.
		sfx._Btn_Normal();
		
		Globals.menuOn = true;
		if(Globals.textboxON == false){
			ShowObject(menuItems);
			ShowObject(pauseVeil);
			HideObject(btnActionL);
			HexPortraits();
			Globals.Pause(true);
		}
	}
	
	//HIDE MENU
	private void MenuBtn_Close(){
		sfx._Btn_Cancel();
		
		Globals.menuOn = false;
		if(Globals.textboxON == false){
			HideObject(menuItems);
			HideObject(pauseVeil);
			ShowObject(btnActionL);
			HexPortraits();
			Globals.Pause(false);
		}
	}
	
	//BAG
	private void MenuBtn_Bag(){
		sfx._Btn_Normal();
		// Menus spawn at the pause veil's position.
		Globals.Spawn("Menu/InventoryMenu", pauseVeil.transform.position, new Vector3(0,0,0));
	}
	
	//GEMS
	private void MenuBtn_Gems(){
		sfx._Btn_Normal();
		Globals.Spawn("Menu/PartyMenu", pauseVeil.transform.position, new Vector3(0,0,0));
	}
	
	//ID CARD
	private void MenuBtn_ID(){
		// ID, Pedia, Save and Options only play the cancel sound.
		sfx._Btn_Cancel();
	}
	
	//ENCYCLOPEDIA
	private void MenuBtn_Pedia(){
		sfx._Btn_Cancel();
	}
	
	//LETTERS
	private void MenuBtn_Save(){
		sfx._Btn_Cancel();
	}
	
	//OPTIONS
	private void MenuBtn_Opt(){
		sfx._Btn_Cancel();
	}
	
	//PONY STATS
	private void MenuBtn_Stats(){
		sfx._Btn_Normal();
		Globals.Spawn("Menu/PonyStatsMenu", pauseVeil.transform.position, new Vector3(0,0,0));
	}
	
	//CHOICE BOX MOVEMENT 
	private void MenuBtn_Up(){
		if(Globals.choiceBoxON){
			choiceBox.SendMessage("ArrowUp");
		}
	}
	
	private void MenuBtn_Down(){
		if(Globals.choiceBoxON){
			choiceBox.SendMessage("ArrowDown");
		}
	}
	
	/// <summary>
	/// Left and right reuse ArrowUp and ArrowDown, the same messages as up and down.
	/// </summary>
	private void MenuBtn_Left(){
		if(Globals.choiceBoxON){
			choiceBox.SendMessage("ArrowUp");
		}
	}
	
	private void MenuBtn_Right(){
		if(Globals.choiceBoxON){
			choiceBox.SendMessage("ArrowDown");
		}
	}
//#===========================================================================#
	//HEXES: SWITCH LEADING PONY
	private void MenuBtn_HexNext(){
		// Rotates the party forward: [A, B, C] becomes [C, A, B]. The portraits, the follower
		// sprite and the save are then refreshed.
		sfx._Btn_NextMoves();
		
		//CURRENT/LEADING PONY AND OTHER PONIES
		string l = Globals.ponyPartyP1[0];
		string t = Globals.ponyPartyP1[1];
		string b = Globals.ponyPartyP1[2];
		
		//SWITCH LEAD PONY TO BACK OF LINE
		//MOVE PONY BEHIND CURRENT TO FRONT
		Globals.ponyPartyP1[0] = b;
		Globals.ponyPartyP1[1] = l;
		Globals.ponyPartyP1[2] = t;
		
		HexPortraits();
		SwapPonyWorldSprite();
		Saves.SyncAll();
	}
	
	//HEXES: SWITCH LEADING PONY
	private void MenuBtn_HexPrev(){
		// Rotates the party backward: [A, B, C] becomes [B, C, A].
		sfx._Btn_NextMoves();
		
		//CURRENT/LEADING PONY AND OTHER PONIES
		string l = Globals.ponyPartyP1[0];
		string t = Globals.ponyPartyP1[1];
		string b = Globals.ponyPartyP1[2];
		
		//SWITCH LEAD PONY TO BEHIND
		//MOVE PONY IN FRONT OF CURRENT TO BACK OF HEX
		Globals.ponyPartyP1[0] = t;
		Globals.ponyPartyP1[1] = b;
		Globals.ponyPartyP1[2] = l;
		
		HexPortraits();
		SwapPonyWorldSprite();
		Saves.SyncAll();
	}
	
	//SETTING THE HEX ANIMATIONS
	private void HexPortraits(){
		hexName.text = Globals.ponyPartyP1[1];
		for(int i = 0; i < 3; i++){
			// Slots whose ponyPartyOcc entry is false play clip "0" instead of a Hex_ clip.
			if(Globals.ponyPartyOcc[i]){
				aniHex[i].Play("Hex_" + Globals.ponyPartyP1[i]);
			}else{
				aniHex[i].Play("0");
			}
		}
	}
		
	//SWAP SPRITE FOR FOLLOWING PONY
	private void SwapPonyWorldSprite(){
		GameObject.Find("2_Pony").SendMessage("SwitchPonySprite");
	}
	
	//PARTY: CLOSE PARTY MENU
	private void CancelPartyMenu(){
		sfx._Btn_Cancel();
		Object.Destroy(GameObject.Find("PartyMenu(Clone)"));
	}
	
	//PONY: CLOSE STATS MENU
	private void CancelStatsMenu(){
		sfx._Btn_Cancel();
		Object.Destroy(GameObject.Find("PonyStatsMenu(Clone)"));
		// Closing the stats menu returns to the party menu by spawning it again.
		MenuBtn_Gems();
	}
	
	//BAG: CLOSE CAPS MENU
	private void CancelCapsMenu(){
		sfx._Btn_Cancel();
		Object.Destroy(GameObject.Find("InventoryMenu(Clone)"));
	}
	
//#===========================================================================#
	//SETUP
	private void WorldSetup(){
		//PROCESS IN FROM PLACEHOLDER
		Globals.Spawn("A_Trans_To_Map", new Vector3(0, 0, 0), new Vector3(0, 0, 0));
		
		//HIDE HUD OBJECTS
		HideObject(textbox);
		// Hidden here, so they must already have been found in Start.
		HideObject(choiceBox);
		HideObject(pauseVeil);
		HideObject(menuItems);
	}
	
	//HELPER FUNCTIONS: FOR THE WORLD PROB
	private void ActionIcon(string a){
		// Each named action plays the same clip on both buttons. Any other string, such as "0",
		// blanks the portrait icon, and if a textbox is open it then recurses with "Continue".
		if(a.Equals("Talk")){
			aniAction.Play("Action_Talk");
			aniActionL.Play("Action_Talk");
		}
		else if(a.Equals("Read")){
			aniAction.Play("Action_Read");
			aniActionL.Play("Action_Read");
		}
		else if(a.Equals("Item")){
			aniAction.Play("Action_Item");
			aniActionL.Play("Action_Item");
		}
		else if(a.Equals("Hidden")){
			aniAction.Play("Action_Hidden");
			aniActionL.Play("Action_Hidden");
		}
		else if(a.Equals("Continue")){
			aniAction.Play("Action_Continue");
			aniActionL.Play("Action_Continue");
		}
		else{
			aniAction.Play("0");
			
			// The landscape icon shows the mode a tap switches to: running shows Walk.
			if(Globals.running){
				aniActionL.Play("Action_Walk");
			}else{
				aniActionL.Play("Action_Run");
			}
			
			if(Globals.textboxON){
				ActionIcon("Continue");
			}
		}
	}
	
	private void MusicCheck(){
		// Maps whose name contains "Cave" get the cave track, and every other map gets the meadow
		// track.
		if(Globals.tileMapName.Contains("Cave")){
			bgm._World_Cave();
		}else{
			bgm._World_Meadow();
		}
	}
	
	private void RouteCheck(){
		// Checks run in order, so a name containing both "Town" and "Cave" gives Pinto Town. An
		// unmatched name gives a single space.
		if(Globals.tileMapName.Contains("Town")){
			Globals.routeName = "Pinto Town"; 
		}else if(Globals.tileMapName.Contains("Island")){
			Globals.routeName = "Pinto Island";
		}else if(Globals.tileMapName.Contains("Cave")){
			Globals.routeName = "Crystal Cave";
		}else{
			Globals.routeName = " ";
		}
	}
	
	private void HideInput(){
		// Deactivating the HUD root also hides all of its children.
		HideObject(worldHUD);
	}
	
	private void ShowInput(){
		ShowObject(worldHUD);
	}
	
	private void HideObject(GameObject gObj){
		// Deactivated objects are also no longer found by GameObject.Find.
		gObj.SetActive(false);
	}
	
	private void ShowObject(GameObject gObj){
		gObj.SetActive(true);
	}
	
	private void DisableButtons(GameObject gObj){
		// Passes the object straight to the Globals helper.
		Globals.DisableButtons(gObj);
	}
	
	private void EnableButtons(GameObject gObj){
		Globals.EnableButtons(gObj);
	}
}
