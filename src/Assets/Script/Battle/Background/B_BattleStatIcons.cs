/*
 * Shows up to four stat readouts for one combatant at a time, each an icon with a coloured bar and
 * a number read from Globals. Show parses statlistStr (set through SetList) into seven flags,
 * SetCurIcons moves the first four set flags into the four slots, and DrawIcons starts the intro
 * clips and fills in the numbers. FixedUpdate then grows the bars, waits three seconds, shrinks
 * them and fades the icons. The delayed Vanish step then either shows the flags still left through
 * Show2 or resets the list. The opening, closing and gone flags and barFill carry this cycle
 * between frames, and Show and Hide lock and release the battle camera's idle motion.
 */
using UnityEngine;
using System.Collections;

public class B_BattleStatIcons : MonoBehaviour {

    private GameObject bCam, mm;
    /// <summary>
    /// p1 picks player one's or player two's values from Globals; opening and closing mark the bar
    /// growing and shrinking phases, and gone marks that the bars have emptied, so a pending Hide
    /// is skipped.
    /// </summary>
    private bool p1, opening, closing, gone;

    private TextMesh[] txt = new TextMesh[4];
    private GameObject[] tShadow = new GameObject[4], txtG = new GameObject[4];
    private GameObject[] icon = new GameObject[4], bar = new GameObject[4];
    private tk2dSpriteAnimator[] aniIcon = new tk2dSpriteAnimator[4], aniBar = new tk2dSpriteAnimator[4];
    private tk2dClippedSprite[] clipBar = new tk2dClippedSprite[4];
    /// <summary>
    /// Shared fill fraction of every active bar, from 0 (empty) to 1 (full), stepped by 0.1 per
    /// fixed update.
    /// </summary>
    private float barFill;
    /// <summary>
    /// Name of the last clip started by Hide or FadeIcons; the closing phase in FixedUpdate waits
    /// while bar 0 plays this name.
    /// </summary>
    private string aniClip;
    /// <summary>
    /// Per slot stat key and colour name, combined into clip names such as StatIcon_ATK_In and
    /// Stat_Red.
    /// </summary>
    private string[] strID = new string[4], colorID = new string[4];
    private bool[] active = new bool[4]; // 4 max
    /// <summary>
    /// Flags in the order ATK, DEF, EATK, EDEF, SPD, ACC, EVA; SetCurIcons clears each flag as it
    /// gives it a slot, so the flags still set are the stats waiting for the next batch.
    /// </summary>
    private bool[] statlistOn = new bool[7]; // 7 "full statlist"
    private string statlistStr;
    /// <summary>
    /// Count of stats parsed from the list, including the batch now shown; WaitTime lowers it by 4
    /// for each extra batch.
    /// </summary>
    private int statsActive;


    // Use this for initialization
    void Start()
    {
        bCam = GameObject.Find("0BattleCam");
        mm = GameObject.Find("0MasterMind");

        statsActive = 0;
        // Objects whose name contains P1_ show player one's stats; any other name shows player
        // two's.
        if (gameObject.name.Contains("P1_")) { p1 = true; } else { p1 = false; }

        // If no list has been set yet, this parses the default list.
        SetIcons();

        for (int a = 0; a < 4; a++)
        {
            icon[a] = gameObject.transform.FindChild("StatIcon_" + (a+1)).gameObject;
            bar[a] = icon[a].transform.FindChild("StatBar_" + (a+1)).gameObject;
            txt[a] = bar[a].transform.FindChild("StatText_" + (a+1)).GetComponent<TextMesh>();
            txtG[a] = bar[a].transform.FindChild("StatText_" + (a+1)).gameObject;

            aniIcon[a] = icon[a].GetComponent<tk2dSpriteAnimator>();
            aniBar[a] = bar[a].GetComponent<tk2dSpriteAnimator>();
            clipBar[a] = bar[a].GetComponent<tk2dClippedSprite>();

            opening = false;
            closing = false;
            gone = false;
            barFill = 0;
            strID[a] = "ATK";
            colorID[a] = "Red";
            active[a] = false;
            aniClip = "StatIcon_ATK";
            // A single space counts as blank to SetIcons, so the next Show falls back to the
            // default list unless SetList is called first.
            statlistStr = " ";

            Globals.HideObject(icon[a]);
        }

        Vanish();
    }

    void FixedUpdate()
    {
        // Bars only start growing once icon 0 has finished its current clip, the _In clip from
        // DrawIcons; at 0.1 per step a full bar takes about ten fixed updates.
        if (opening && !aniIcon[0].IsPlaying(aniIcon[0].CurrentClip.name))
        {
            barFill += 0.1f;
            if (barFill >= 1)
            {
                barFill = 1;
                opening = false;

                for (int a = 0; a < 4; a++) { if (active[a]) { txtG[a].SendMessage("Act"); } }

                // Readouts stay full for three seconds before Hide starts closing them.
                Wait(3, "Hide");
            }
            BarUpdate();
        }
        else if (closing && !aniBar[0].IsPlaying(aniClip))
        {
            // Closing waits until bar 0 is no longer playing aniClip, the colour clip Hide last
            // started, then drains the bars at the same 0.1 step.
            barFill -= 0.1f;
            if (barFill <= 0)
            {
                barFill = 0;
                FadeIcons();
                gone = true;
                closing = false;

                for (int a = 0; a < 4; a++) { if (active[a]) { txtG[a].SendMessage("End"); } }

                // The 0.26 second delay lets the _Out clips started by FadeIcons play before the
                // icons are hidden.
                Wait(0.26f, "Vanish");
            }
            BarUpdate();
        }
    }

    void SetList(string s)
    {
        statlistStr = s;
    }

    /// <summary>
    /// Parses statlistStr into the seven flags and adds each stat found to statsActive, then fills
    /// the slots. statsActive is added to here, not reset; Vanish and WaitTime reset it.
    /// </summary>
    void SetIcons()
    {
        if (string.IsNullOrWhiteSpace(statlistStr)) { statlistStr = "_ATK_DEF_EATK_EDEF_EVA"; }

        string s = statlistStr;

        for (int a = 0; a < 4; a++)
        {
            active[a] = false;
        }

        for (int b = 0; b < 7; b++)
        {
            statlistOn[b] = false;
        }

        // The leading underscore keeps _ATK from matching inside _EATK and _DEF from matching
        // inside _EDEF; order and repeats in the string make no difference, since each stat is
        // counted once.
        if (s.Contains("_ATK")) { statlistOn[0] = true; statsActive++; }
        if (s.Contains("_DEF")) { statlistOn[1] = true; statsActive++; }
        if (s.Contains("_EATK")) { statlistOn[2] = true; statsActive++; }
        if (s.Contains("_EDEF")) { statlistOn[3] = true; statsActive++; }
        if (s.Contains("_SPD")) { statlistOn[4] = true; statsActive++; }
        if (s.Contains("_ACC")) { statlistOn[5] = true; statsActive++; }
        if (s.Contains("_EVA")) { statlistOn[6] = true; statsActive++; }

        SetCurIcons();
    }

    /// <summary>
    /// Fills slots from 0 upward in the fixed stat order, stopping at four. With the default list
    /// the first call gives ATK, DEF, EATK, EDEF and leaves EVA flagged, and the next call puts EVA
    /// in slot 0. Slots past those filled keep their old values, so callers clear active first.
    /// </summary>
    void SetCurIcons() // Sets 4 simultaneous icons on screen and stat location
    {
        int hold = 0;

        if (hold < 4 && statlistOn[0]) { strID[hold] = "ATK"; active[hold] = true; colorID[hold] = "Red"; statlistOn[0] = false; hold++; }
        if (hold < 4 && statlistOn[1]) { strID[hold] = "DEF"; active[hold] = true; colorID[hold] = "Blue"; statlistOn[1] = false; hold++; }
        if (hold < 4 && statlistOn[2]) { strID[hold] = "EATK"; active[hold] = true; colorID[hold] = "Orange"; statlistOn[2] = false; hold++; }
        if (hold < 4 && statlistOn[3]) { strID[hold] = "EDEF"; active[hold] = true; colorID[hold] = "Green"; statlistOn[3] = false; hold++; }
        if (hold < 4 && statlistOn[4]) { strID[hold] = "SPD"; active[hold] = true; colorID[hold] = "Yellow"; statlistOn[4] = false; hold++; }
        if (hold < 4 && statlistOn[5]) { strID[hold] = "ACC"; active[hold] = true; colorID[hold] = "Red"; statlistOn[5] = false; hold++; }
        if (hold < 4 && statlistOn[6]) { strID[hold] = "EVA"; active[hold] = true; colorID[hold] = "Purple"; statlistOn[6] = false; hold++; }
    }

    void FadeIcons()
    {
        for (int a = 0; a < 4; a++)
        {
            if (active[a])
            {
                // After the loop, aniClip holds the out clip of the last active slot.
                aniClip = "StatIcon_" + strID[a] + "_Out";
                aniIcon[a].Play(aniClip);
            }
        }
    }

    void Hide()
    {
        bCam.SendMessage("CamIdle",true); // CamIdle(true) makes camera assume default behavior

        // Bars restart from full with the colour clip replayed, and FixedUpdate drains them once
        // bar 0 has finished that clip.
        closing = true;
        for (int a = 0; a < 4; a++)
        {
            if (active[a])
            {
                aniClip = "Stat_" + colorID[a];
                aniBar[a].Play(aniClip);
            }
        }

        barFill = 1;
        BarUpdate();
    }

    void Show()
    {
        bCam.SendMessage("CamIdle",false); // CamIdle(false) releases camera ability on combatant statement

        gone = false;
        opening = true;
        // Reparses the list, so any flags left from an earlier cycle are rebuilt from statlistStr.
        SetIcons();

        for (int a = 0; a < 4; a++) { if (active[a]) { Globals.ShowObject(icon[a]); } }
        DrawIcons();
    }

    /// <summary>
    /// Shows the next batch from the flags that SetCurIcons left set, without reparsing and without
    /// sending anything to the camera.
    /// </summary>
    void Show2() // R1 secondary activation
    {
        gone = false;
        opening = true;
        SetCurIcons();

        for (int a = 0; a < 4; a++) { if (active[a]) { Globals.ShowObject(icon[a]); } }
        DrawIcons();
    }

    void DrawIcons()
    {
        for (int a = 0; a < 4; a++)
        {
            if (active[a])
            {
                aniIcon[a].Play("StatIcon_" + strID[a] + "_In");
                aniBar[a].Play("Stat_" + colorID[a]);

                // Each slot's number comes from the matching Globals field for player one or two;
                // a key outside the seven leaves the text unchanged.
                if (strID[a].Equals("ATK"))
                {
                    if (p1) { txt[a].text = "" + Globals.p1StatATK; }
                    else { txt[a].text = "" + Globals.p2StatATK; }
                }
                else if (strID[a].Equals("DEF"))
                {
                    if (p1) { txt[a].text = "" + Globals.p1StatDEF; }
                    else { txt[a].text = "" + Globals.p2StatDEF; }
                }
                else if (strID[a].Equals("EATK"))
                {
                    if (p1) { txt[a].text = "" + Globals.p1StatEATK; }
                    else { txt[a].text = "" + Globals.p2StatEATK; }
                }
                else if (strID[a].Equals("EDEF"))
                {
                    if (p1) { txt[a].text = "" + Globals.p1StatEDEF; }
                    else { txt[a].text = "" + Globals.p2StatEDEF; }
                }
                else if (strID[a].Equals("SPD"))
                {
                    if (p1) { txt[a].text = "" + Globals.p1StatSPD; }
                    else { txt[a].text = "" + Globals.p2StatSPD; }
                }
                else if (strID[a].Equals("ACC"))
                {
                    if (p1) { txt[a].text = "" + Globals.p1StatACC; }
                    else { txt[a].text = "" + Globals.p2StatACC; }
                }
                else if (strID[a].Equals("EVA"))
                {
                    if (p1) { txt[a].text = "" + Globals.p1StatEVA; }
                    else { txt[a].text = "" + Globals.p2StatEVA; }
                }
            }
        }

        // Bars start empty so that FixedUpdate can grow them.
        barFill = 0;
        BarUpdate();
    }
    void BarUpdate()
    {
        // Every active bar gets bar 0's clip rectangle with only its width replaced, so all bars
        // share one position, height and fill.
        Rect b1 = clipBar[0].ClipRect;
        b1.width = barFill;
        for (int a = 0; a < 4; a++) { if (active[a]) { clipBar[a].ClipRect = b1; } }
    }

    void Vanish()
    {
        // Slots fill from 0 upward, so an inactive slot 0 means nothing is shown and there is
        // nothing to clear.
        if (active[0])
        {
            for (int a = 0; a < 4; a++)
            {
                active[a] = false;
                Globals.HideObject(icon[a]);
            }

            for (int a = 0; a < 7; a++)
            {
                statlistOn[a] = false;
            }

            statlistStr = "";
            statsActive = 0;
        }
    }

    void Wait(float sec, string str)
    {
        StartCoroutine(WaitTime(sec,str));
    }
    IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);
        if (str.Equals("Hide"))
        {
            // Skipped if closing has already started or the bars are gone, so a late timer cannot
            // restart the close.
            if (!closing && !gone) { Hide(); }
        }
        else if (str.Equals("Vanish"))
        {
            for (int a = 0; a < 4; a++)
            {
                active[a] = false;
                Globals.HideObject(icon[a]);
            }

            if (statsActive > 4 && !Globals.phase.Equals("IntroP1")) // go to Show2 unless both combatants have 4 stats
            {
                // With the default list statsActive is 5; after the first batch this leaves 1, and
                // Show2 shows EVA alone. During IntroP1 any extra stats are dropped and the list
                // is reset instead.
                statsActive -= 4;
                Show2();
            }
            else
            {
                statlistStr = "";
                statsActive = 0;
            }
        }
    }
}
