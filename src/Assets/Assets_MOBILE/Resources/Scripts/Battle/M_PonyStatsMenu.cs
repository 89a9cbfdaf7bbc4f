/*
 * Displays the stats screen for the player's active pony. It reads everything from Globals and
 * writes it into TextMesh labels and tk2d sprite animators, which it finds by name in the scene.
 * Start caches those scene objects once, and RefreshMenu then redraws every section in a fixed
 * order; the party arrows and the ability toggle lead back to RefreshMenu or to part of it. The
 * weakness list is rebuilt on each refresh, and when it holds more entries than the four icons,
 * Update rotates it every 1.5 seconds. A coroutine repeats the refresh shortly after Start, so the
 * display catches up with the party swap made there.
 */
using UnityEngine;
using System.Collections;

public class M_PonyStatsMenu : MonoBehaviour
{
    private Audio_SFX sfx;

    private GameObject bigPony;
    //PonyInfoMenu
    private TextMesh levelTxt;
    private TextMesh nicknameTxt;
    private TextMesh speciesTxt;
    private TextMesh itemTxt;
    private TextMesh classPTxt;
    private TextMesh classSTxt;

    private TextMesh statusTxt;

    private TextMesh ponyNameTxt;

    private TextMesh numHpTxt;

    private TextMesh numExpTxt;

    private TextMesh abilityTxt;
    private TextMesh abilityBadgeTxt;
    private TextMesh abilityInfoTxt;

    private TextMesh weaknessTxt;

    private TextMesh customizeTxt;

    private TextMesh statAtkTxt;
    private TextMesh statEatkTxt;
    private TextMesh statDefTxt;
    private TextMesh statEdefTxt;
    private TextMesh statSpdTxt;

    private TextMesh statAccTxt;
    private TextMesh statAccNum;

    private TextMesh statEvaTxt;
    private TextMesh statEvaNum;

    private TextMesh bigNumAtk;
    private TextMesh bigNumEatk;
    private TextMesh bigNumDef;
    private TextMesh bigNumEdef;
    private TextMesh bigNumSpd;

    private tk2dSpriteAnimator arwAtk;
    private tk2dSpriteAnimator arwEatk;
    private tk2dSpriteAnimator arwDef;
    private tk2dSpriteAnimator arwEdef;
    private tk2dSpriteAnimator arwSpd;

    private tk2dSpriteAnimator classPIcon;
    private tk2dSpriteAnimator classSIcon;

    private tk2dSpriteAnimator classPBar;
    private tk2dSpriteAnimator classSBar;

    private tk2dSpriteAnimator battleItem;
    private tk2dSpriteAnimator battleItemBack;

    private tk2dSpriteAnimator statusOrb;
    private tk2dSpriteAnimator hpOrb;

    private bool abilityShown;
    private bool abilityInterrupted;

    private tk2dSpriteAnimator partyGem0;
    private tk2dSpriteAnimator partyGem1;
    private tk2dSpriteAnimator partyGem2;

    private tk2dSpriteAnimator thisPonyIcon;

    /// <summary>
    /// Holds weakness element names packed at the front, with "2B" in every unused slot. The size
    /// 18 matches the number of elements ListWeaknesses checks, and only the first four entries are
    /// drawn.
    /// </summary>
    private string[] weakness = new string[18];
    private tk2dSpriteAnimator[] weakIcon = new tk2dSpriteAnimator[4];
    /// <summary>
    /// Number of real entries at the front of weakness; above four, Update starts rotating them.
    /// </summary>
    private int weaknessCount;

    private float lastAbilityTime;
    private float waitAbilityTime;

    /// <summary>
    /// Time of the last weakness rotation, used with waitWeakTime as the gap in seconds between
    /// rotations.
    /// </summary>
    private float lastWeakTime;
    private float waitWeakTime;


    void Start()
    {

        // Outside battle the menu is drawn 1.3 times larger at depth -5; in battle it is reset to
        // unit scale at the origin and depth -9.
        if (!Globals.cScene.Equals("Battle"))
        {
            transform.localScale = new Vector3(1.3f, 1.3f, 1);
            transform.position = new Vector3(transform.position.x, transform.position.y, -5);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.position = new Vector3(0, 0, -9);
        }
        // GameObject.Find returns null when no object has the name, so each lookup in Start needs
        // that object present in the scene, or the GetComponent call throws.
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();

        abilityShown = false;
        abilityInterrupted = false;

        lastAbilityTime = 0;
        waitAbilityTime = 5;

        // Starting the weakness timer here delays the first rotation by waitWeakTime.
        lastWeakTime = Time.time;
        waitWeakTime = 1.5f;

        ponyNameTxt = GameObject.Find("Shade_PonyStats").transform.FindChild("Text").GetComponent<TextMesh>();

        levelTxt = GameObject.Find("Shade_Nickname").transform.FindChild("Text_Lvl").GetComponent<TextMesh>();
        nicknameTxt = GameObject.Find("Shade_Nickname").transform.FindChild("Text_Name").GetComponent<TextMesh>();
        speciesTxt = GameObject.Find("Shade_SpeciesName").transform.FindChild("Text_Species").GetComponent<TextMesh>();
        itemTxt = GameObject.Find("Icon_BattleItem").transform.FindChild("Bar_Item").transform.FindChild("Text").GetComponent<TextMesh>();
        classPTxt = GameObject.Find("MenuIcon_ClassP").transform.FindChild("Bar_ClassP").transform.FindChild("Text").GetComponent<TextMesh>();
        classSTxt = GameObject.Find("MenuIcon_ClassS").transform.FindChild("Bar_ClassS").transform.FindChild("Text").GetComponent<TextMesh>();

        statusTxt = GameObject.Find("MenuIcon_Status").transform.FindChild("Bar_Status").transform.FindChild("Text").GetComponent<TextMesh>();

        numExpTxt = GameObject.Find("EXPStatText").GetComponent<TextMesh>();

        abilityTxt = GameObject.Find("Label_Ability").transform.FindChild("Text").GetComponent<TextMesh>();
        abilityBadgeTxt = GameObject.Find("Badge_Ability").transform.FindChild("Text").GetComponent<TextMesh>();
        abilityInfoTxt = GameObject.Find("Box_Ability").transform.FindChild("Text").GetComponent<TextMesh>();

        weaknessTxt = GameObject.Find("Label_Weakness").transform.FindChild("Text").GetComponent<TextMesh>();

        customizeTxt = GameObject.Find("Btn_Customize").transform.FindChild("Text").GetComponent<TextMesh>();

        statAccTxt = GameObject.Find("Text_ACC").GetComponent<TextMesh>();
        statAccNum = GameObject.Find("Text_ACCNum").GetComponent<TextMesh>();
        statEvaTxt = GameObject.Find("Text_EVA").GetComponent<TextMesh>();
        statEvaNum = GameObject.Find("Text_EVANum").GetComponent<TextMesh>();

        statAtkTxt = GameObject.Find("Text_ATK").GetComponent<TextMesh>();
        statEatkTxt = GameObject.Find("Text_EATK").GetComponent<TextMesh>();
        statDefTxt = GameObject.Find("Text_DEF").GetComponent<TextMesh>();
        statEdefTxt = GameObject.Find("Text_EDEF").GetComponent<TextMesh>();
        statSpdTxt = GameObject.Find("Text_SPD").GetComponent<TextMesh>();
        bigNumAtk = GameObject.Find("Text_ATKNum").GetComponent<TextMesh>();
        bigNumEatk = GameObject.Find("Text_EATKNum").GetComponent<TextMesh>();
        bigNumDef = GameObject.Find("Text_DEFNum").GetComponent<TextMesh>();
        bigNumEdef = GameObject.Find("Text_EDEFNum").GetComponent<TextMesh>();
        bigNumSpd = GameObject.Find("Text_SPDNum").GetComponent<TextMesh>();
        
        arwAtk = GameObject.Find("ATKStatArrow").GetComponent<tk2dSpriteAnimator>();
        arwEatk = GameObject.Find("EATKStatArrow").GetComponent<tk2dSpriteAnimator>();
        arwDef = GameObject.Find("DEFStatArrow").GetComponent<tk2dSpriteAnimator>();
        arwEdef = GameObject.Find("EDEFStatArrow").GetComponent<tk2dSpriteAnimator>();
        arwSpd = GameObject.Find("SPDStatArrow").GetComponent<tk2dSpriteAnimator>();

        bigPony = GameObject.Find("PonyStatsMenu_Sprite");

        thisPonyIcon = GameObject.Find("Shade_Nickname").transform.FindChild("PonyNameIcon").GetComponent<tk2dSpriteAnimator>();

        for (int i = 0; i < 4; i++)
        {
            // The icon objects are named WeakIcon1 to WeakIcon4, while the array is indexed 0 to
            // 3.
            weakIcon[i] = GameObject.Find("WeakIcon" + (i + 1)).GetComponent<tk2dSpriteAnimator>();
        }
        
        battleItemBack = GameObject.Find("Icon_BattleItem").GetComponent<tk2dSpriteAnimator>();
        classPIcon = GameObject.Find("MenuIcon_ClassP").GetComponent<tk2dSpriteAnimator>();
        classSIcon = GameObject.Find("MenuIcon_ClassS").GetComponent<tk2dSpriteAnimator>();

        classPBar = GameObject.Find("Bar_ClassP").GetComponent<tk2dSpriteAnimator>();
        classSBar = GameObject.Find("Bar_ClassS").GetComponent<tk2dSpriteAnimator>();

        statusOrb = GameObject.Find("MenuIcon_Status").GetComponent<tk2dSpriteAnimator>();
        hpOrb = GameObject.Find("MenuIcon_HPBarOrb").GetComponent<tk2dSpriteAnimator>();

        partyGem0 = GameObject.Find("PonyMenu_PartyBar").transform.FindChild("PartyGem0").GetComponent<tk2dSpriteAnimator>();
        partyGem1 = GameObject.Find("PonyMenu_PartyBar").transform.FindChild("PartyGem1").GetComponent<tk2dSpriteAnimator>();
        partyGem2 = GameObject.Find("PonyMenu_PartyBar").transform.FindChild("PartyGem2").GetComponent<tk2dSpriteAnimator>();

        if (Globals.inBattle)
        {
            Globals.HideObject(GameObject.Find("Btn_Customize"));
        }

        // The order is ShowAbility, then a full refresh, then SwapPonies to slot 1 and a delayed
        // refresh. The second refresh runs after the swap, so the labels show whatever that swap
        // leaves in the p1 Globals.
        ShowAbility();

        RefreshMenu();

        Globals.SwapPonies("p1", 1);

        Wait(0.001f, "Spawned");
    }

    void Update()
    {

        // Rotation only happens when weaknessCount exceeds the four icons; otherwise the timer
        // keeps expiring with no effect.
        if (Time.time - lastWeakTime > waitWeakTime)
        {
            if (weaknessCount > 4)
            {
                lastWeakTime = Time.time;
                NextWeakCycle();
            }
        }
        // Holding Q redraws the whole menu on every frame the key stays down.
        if (Input.GetKey(KeyCode.Q))
        {
            RefreshMenu();
        }
        // In the battle scene this replaces Start's depth of -9 with -5.01 on every frame and
        // holds the scale at 1.
        if (Globals.cScene.Equals("Battle"))
        {
            transform.localScale = new Vector3(1, 1, 1);
            transform.position = new Vector3(transform.position.x, transform.position.y, -5.01f);
        }
    }

    #region "Button Events"

    void Btn_Customize()
    {
        sfx._Btn_Pop();
        // Writing the current time to idleBtnTimerL records the moment of the last button press.
        Globals.idleBtnTimerL = Time.time;
    }

    void CancelOut()
    {

        sfx._Btn_Cancel();
        Globals.idleBtnTimerL = Time.time;
        // Closing is handed to the object named 0MasterMind through its CancelStatsMenu handler.
        GameObject.Find("0MasterMind").SendMessage("CancelStatsMenu");
    }
    #endregion
    #region "Standard Methods"

    void RefreshMenu()
    {
        // Each step reads the p1 values in Globals directly, so a refresh after any change to them
        // redraws the whole screen. ShowAbility at the end puts the badge back to "Ability" even
        // if "Augment" was showing.
        bigPony.SendMessage("IdentifyPony");
        AlignBigPony();
        Globals.SetMoveBtnColors();
        StatNumbers();
        NameClassText();
        ListWeaknesses();

        RefreshParty();

        abilityInterrupted = true;

        ShowAbility();
    }

    void StatTextColors()
    {
        // Sends SetTextColor with the string "Yellow" to the speed number's object, so a receiver
        // there must accept a string argument.
        bigNumSpd.SendMessage("SetTextColor", "Yellow");

    }

    void StatNumbers()
    {
        // Concatenating with "" turns each number into text. Experience appears as current/max;
        // for example, cExp 40 and mExp 100 give "40/100".
        statAccNum.text = "" + Globals.p1StatACC;
        statEvaNum.text = "" + Globals.p1StatEVA;

        bigNumAtk.text = "" + Globals.p1StatATK;
        bigNumEatk.text = "" + Globals.p1StatEATK;
        bigNumDef.text = "" + Globals.p1StatDEF;
        bigNumEdef.text = "" + Globals.p1StatEDEF;
        bigNumSpd.text = "" + Globals.p1StatSPD;

        numExpTxt.text = "" + Globals.cExp + "/" + Globals.mExp;
    }
    void StatArrows()
    {
        // Only the attack arrow is set; the other four arrows keep their current clips.
        arwAtk.Play("ArrowDown_2");
    }
    void PrevMoves()
    {
        sfx._Btn_Normal();
        Globals.idleBtnTimerL = Time.time;

        // Moves to the previous slot, skipping one KO'd slot. Trace from slot 2: slot 1 if it is
        // standing, else slot 0 if standing, else stay on 2. From slot 0, tempPartyPos is -1 and
        // the short-circuit stops p1KOs[-1] from being read, so the choice stays on 0; there is no
        // wrap-around.
        int tempPartyPos = Globals.p1PartyNum-1;
        if (tempPartyPos < 0 || Globals.p1KOs[tempPartyPos]) {

            if (Globals.p1PartyNum - 2 >= 0 && !Globals.p1KOs[Globals.p1PartyNum - 2])
            {
                tempPartyPos = Globals.p1PartyNum - 2;
            }
            else
            {
                tempPartyPos = Globals.p1PartyNum;
            }
        }

        Globals.SwapPonies("p1", tempPartyPos);

        RefreshMenu();
    }

    void NextMoves()
    {
        sfx._Btn_Normal();
        Globals.idleBtnTimerL = Time.time;

        // Mirror of PrevMoves over slots 0 to 2: from slot 0 it tries 1, then 2, else stays. From
        // slot 2, tempPartyPos is 3, and the range test short-circuits before p1KOs[3] is read.
        int tempPartyPos = Globals.p1PartyNum + 1;
        if (tempPartyPos > 2 || Globals.p1KOs[tempPartyPos])
        {

            if (Globals.p1PartyNum + 2 <= 2 && !Globals.p1KOs[Globals.p1PartyNum + 2])
            {
                tempPartyPos = Globals.p1PartyNum + 2;
            }
            else
            {
                tempPartyPos = Globals.p1PartyNum;
            }
        }

        Globals.SwapPonies("p1", tempPartyPos);

        RefreshMenu();
    }

    void NameClassText()
    {
        // The newline puts "Stats" on a second line under the possessive name.
        ponyNameTxt.text = Globals.p1FullName + "'s\nStats";
        levelTxt.text = "Level " + Globals.p1Lv;

        nicknameTxt.text = "Nickname";
        speciesTxt.text = Globals.p1Pony;
        
        // The icon clip is the party entry's name plus "_Front", so every party name needs a
        // matching clip.
        thisPonyIcon.Play(Globals.ponyPartyP1[Globals.p1PartyNum] + "_Front");

        statusTxt.text = " ";

        classPTxt.text = Globals.p1ClassP;
        classSTxt.text = Globals.p1ClassS;

        // "Normal" maps to the clip Ico_2B and the plain Bar_Class. Any other class name is
        // spliced into the clip names, so every class needs Ico_<class> and Bar_Class_<class>
        // clips.
        if (Globals.p1ClassP.Equals("Normal"))
        {
            classPIcon.Play("Ico_2B");
            classPBar.Play("Bar_Class");
        }
        else
        {
            classPIcon.Play("Ico_" + Globals.p1ClassP);
            classPBar.Play("Bar_Class_" + Globals.p1ClassP);
        }
        if (Globals.p1ClassS.Equals("Normal"))
        {
            classSIcon.Play("Ico_2B");
            classSBar.Play("Bar_Class");
            // A Normal secondary class also blanks its label by writing a single space.
            classSTxt.text = " ";
        }
        else
        {
            classSIcon.Play("Ico_" + Globals.p1ClassS);
            classSBar.Play("Bar_Class_" + Globals.p1ClassS);
        }

    }  

    void ShowOppositeA()
    {
        sfx._Btn_Normal();
        Globals.idleBtnTimerL = Time.time;

        // Toggles the ability box between its two views and stores the press time in
        // lastAbilityTime.
        lastAbilityTime = Time.time;

        if (abilityShown)
        {
            ShowAugment();
        }
        else
        {
            ShowAbility();
        }
    }
    void ShowAbility()
    {
        abilityShown = true;
        // Only the badge changes here; abilityTxt and abilityInfoTxt keep whatever was last
        // written into them.
        abilityBadgeTxt.text = "Ability";
    }
    void ShowAugment()
    {

        abilityShown = false;
        abilityBadgeTxt.text = "Augment";

        abilityTxt.text = "Augment Name";

        abilityInfoTxt.text = "Here is another description.\n It takes up so much space!";

    }


    void ResetWeaknesses()
    {
        weaknessCount = 0;
        for (int i = 0; i < 18; i++)
        {
            // Every slot is filled with "2B", so icons past the last real weakness play Ico_2B,
            // the same clip a Normal class uses.
            weakness[i] = "2B";
        }

        // Resetting the timer means a rebuilt list waits a full interval before its first
        // rotation.
        lastWeakTime = Time.time;
    }
    void ListWeaknesses()
    {
        ResetWeaknesses();

        string s = "Fire";

        // Checks all 18 element names in a fixed order and packs each match to the front. For
        // example, a pony weak to Aqua and Ice ends with weakness[0]="Aqua", weakness[1]="Ice",
        // weaknessCount 2 and the label "Weaknesses  x2".
        for (int i = 0; i < 18; i++)
        {
            switch(i) {
                case 0: s = "Fire"; break;
                case 1: s = "Aqua"; break;
                case 2: s = "Surge"; break;
                case 3: s = "Plant"; break;
                case 4: s = "Ice"; break;
                case 5: s = "Ki"; break;
                case 6: s = "Toxic"; break;
                case 7: s = "Earth"; break;
                case 8: s = "Air"; break;
                case 9: s = "Esper"; break;
                case 10: s = "Bug"; break;
                case 11: s = "Ghost"; break;
                case 12: s = "Draco"; break;
                case 13: s = "Steel"; break;
                case 14: s = "Light"; break;
                case 15: s = "Dark"; break;
                case 16: s = "Chaos"; break;
                case 17: s = "Magic"; break;
            }

            if (Globals.IsPonyWeakToThis("p1", s))
            {
                weakness[weaknessCount] = s;
                weaknessCount++;
            }

        }

        DisplayWeaknesses();
    }
    void NextWeakCycle()
    {

        // Rotates the first weaknessCount entries left by one. Trace for five entries A to E: i 0
        // to 3 shift B to E down, at i 3 (weaknessCount-2) the old first entry A is written to
        // index 5, and i 4 copies it into index 4. The result is B,C,D,E,A, so each rotation
        // brings the fifth entry into the visible four.
        if (weaknessCount >= 5)
        {
            string oldS = weakness[0];

            for (int i = 0;i < weaknessCount;i++) {

                weakness[i] = weakness[i + 1];

                if (i == weaknessCount - 2)
                {
                    weakness[weaknessCount] = oldS;
                }

            }
            DisplayWeaknesses();
        }
    }

    void DisplayWeaknesses()
    {
        weaknessTxt.text = "Weaknesses  x" + weaknessCount;
        // Only four icons exist, so entries beyond index 3 appear only through rotation.
        for (int i = 0; i < 4; i++)
        {
            weakIcon[i].Play("Ico_" + weakness[i]);
        }
    }
    void RefreshParty()
    {
        
        // A KO'd slot shows PartyGem0 and a standing slot shows PartyGem1. The standing active
        // slot then plays PartyGemS, which replaces PartyGem1; a KO'd active slot still shows
        // PartyGem0.
        if(Globals.p1KOs[0]) {
            partyGem0.Play("PartyGem0");
        }
        else {
            partyGem0.Play("PartyGem1");
            if (Globals.p1PartyNum == 0) {
                partyGem0.Play("PartyGemS");
            }
        }
        if (Globals.p1KOs[1])
        {
            partyGem1.Play("PartyGem0");
        }
        else
        {
            partyGem1.Play("PartyGem1");
            if (Globals.p1PartyNum == 1)
            {
                partyGem1.Play("PartyGemS");
            }
        }
        if (Globals.p1KOs[2])
        {
            partyGem2.Play("PartyGem0");
        }
        else
        {
            partyGem2.Play("PartyGem1");
            if (Globals.p1PartyNum == 2)
            {
                partyGem2.Play("PartyGemS");
            }
        }
    }

    void AlignBigPony()
    {
        // Only the three listed sizes have anchor objects named StatsMenu_PonyPos_<size>; any
        // other size leaves the sprite where it was.
        if (Globals.p1Size.Equals("Big") || Globals.p1Size.Equals("Med") || Globals.p1Size.Equals("Sml") ) {
            bigPony.transform.position = GameObject.Find("StatsMenu_PonyPos_" + Globals.p1Size).transform.position;
        }

    }

    void AniBigPony()
    {
        // Forwards a tap to the big pony sprite's MenuTap handler.
        bigPony.SendMessage("MenuTap");
    }
    #endregion
    #region "Wait Functions"

    // Time consuming methods.
    private void Wait(float sec, string str)
    {
        // Runs WaitTime as a coroutine, so the caller continues at once.
        StartCoroutine(WaitTime(sec, str));
    }

    private IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);
        if (str.Equals("Ability"))
        {

        }
        if (str.Equals("Weakness"))
        {

        }
        // Only "Spawned" acts here, repeating the full refresh after the delay.
        if (str.Equals("Spawned"))
        {
            RefreshMenu();
        }


    }
    #endregion
}
