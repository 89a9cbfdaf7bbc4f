/*
 * Drives one pony sprite in battle or in the stats menu: clips and cries are named after the pony
 * Globals holds for its side, it spawns the selected move, reacts to the opposing hit, and after
 * timed waits moves B_BattleCalc on to its next step. It sends its pose messages to the other
 * components on its own object, and a move made while a hype slash is ready waits for
 * HypeSlashFinished.
 */
using UnityEngine;
using System.Collections;

public class P_PonyAct : MonoBehaviour
{
    /// <summary>
    /// Found in Start by the object name 00_SFX, so the cry and hit sounds need Start to have run.
    /// </summary>
    private Audio_SFX sfx;
    private P_PonyPositioning pos;
    private tk2dSpriteAnimator ani;

    private bool hypeReady = false;
    private bool attackWaiting = false;

    void Awake()
    {
        pos = GetComponent<P_PonyPositioning>();
        ani = transform.FindChild("Pony").GetComponent<tk2dSpriteAnimator>();
    }

    void Start()
    {
        sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
    }

    void Update()
    {
    }

    // The pony that Globals names for this side (the stats menu shows the player's)
    string Who()
    {
        // inMenu wins over p1, so the menu pony always shows p1Pony.
        if (pos.p1 || pos.inMenu)
        {
            return Globals.p1Pony;
        }
        return Globals.p2Pony;
    }

    string Side()
    {
        if (pos.p1) { return "p1"; }
        return "p2";
    }

    void IdentifyPony()
    {
        // Clip names join the pony name and the clip, as in name_Idle; Play and the cries build
        // theirs the same way.
        ani.Play(Who() + "_Idle");
        if (!pos.inMenu)
        {
            SendMessage("StandardPose");
            SendMessage("PosePony", Who());
        }
    }

    void IntroSlide()
    {
        SendMessage("PreIntroPose");
        SendMessage("PosePony", Who());
        Wait(0.5f, "IntroDone");
    }

    void Play(string clip)
    {
        ani.Play(Who() + "_" + clip);
    }

    void PonyCry()
    {
        sfx._Cry_Pony(Who() + "_");
    }

    void PonyCry2(string s)
    {
        sfx._Cry_Pony(Who() + "_" + s);
    }

    void MenuTap()
    {
        Play("ATK");
        PonyCry();
    }

    //// Turn
    void Attack()
    {
        // With a hype slash ready the move is held back: attackWaiting is set, and SpawnMove runs
        // once HypeSlashFinished(true) arrives.
        if (hypeReady)
        {
            attackWaiting = true;
            GameObject.Find("Hype_Slash").SendMessage("HypeSingle", pos.p1);
        }
        else
        {
            SpawnMove();
        }
    }

    void SpawnMove()
    {
        // Starts from P2's selected move and hit type, and takes P1's instead for a P1 pony.
        string move = Globals.p2MoveName[Globals.p2SelectedMove];
        string hit = Globals.p2HIT;
        if (pos.p1)
        {
            move = Globals.p1MoveName[Globals.p1SelectedMove];
            hit = Globals.p1HIT;
        }

        if (hit.Equals("Contact")) { Play("ATK"); }
        else { Play("EATK"); }

        Globals.activeP1Move = pos.p1;
        // The MoveObj_ prefix is what Prefabs.Build strips from a Moves/ path to find the move's
        // entry.
        Globals.curMoveObj = "MoveObj_" + move;
        Globals.Spawn(Globals.curMoveObj, transform.position, transform.position);
    }

    // Sent before B_BattleCalc.Impactor works this move out: Hit decides from this hit's own results
    void SyncImpact(int i)
    {
    }

    void Hit()
    {
        string match = Globals.classMatchVs_P2;
        // A Status move from the other side, a miss or a failure stops every reaction; otherwise
        // the hurt clip plays, and a critical sound wins over Super, which wins over Weak.
        bool missed = Globals.hitMissedP2 || Globals.hitFailedP2 || Globals.p1HIT.Equals("Status");
        bool critical = Globals.hitCriticalP1;
        if (pos.p1)
        {
            match = Globals.classMatchVs_P1;
            missed = Globals.hitMissedP1 || Globals.hitFailedP1 || Globals.p2HIT.Equals("Status");
            critical = Globals.hitCriticalP2;
        }

        if (missed)
        {
            return;
        }

        Play("Hurt");
        sfx._Pony_Hurt();
        if (critical) { sfx._Bat_HitCritical(); }
        else if (match.Equals("Super")) { sfx._Bat_HitSuper(); }
        else if (match.Equals("Weak")) { sfx._Bat_HitWeak(); }
    }

    void CallNextStep()
    {
        B_BattleCalc.NextStep();
    }

    void CallNextStepW(float t)
    {
        Wait(t, "NextStep");
    }

    void SwapPony()
    {
        sfx._Pony_Swap();
        // IdentifyPony reads Who() again, so Globals must already name the new pony.
        IdentifyPony();
        Wait(0.6f, "NextStep");
    }

    void KO()
    {
        Play("KO");
        Wait(1.5f, "KO");
    }

    //// Hype slash
    void HypeSlashReady()
    {
        hypeReady = true;
    }

    void HypeSlashBoth()
    {
        GameObject.Find("Hype_Slash").SendMessage("HypeBoth");
    }

    void HypeSlashFinished(bool solo)
    {
        hypeReady = false;
        // A non-solo finish clears hypeReady but spawns nothing.
        if (solo && attackWaiting)
        {
            attackWaiting = false;
            SpawnMove();
        }
    }

    void Wait(float sec, string str)
    {
        StartCoroutine(WaitTime(sec, str));
    }

    /// <summary>
    /// The label passed by the waiting call picks the action; any other label does nothing after
    /// the wait.
    /// </summary>
    IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);

        if (str.Equals("NextStep"))
        {
            B_BattleCalc.NextStep();
        }
        else if (str.Equals("IntroDone"))
        {
            IdentifyPony();
            PonyCry();
        }
        else if (str.Equals("KO"))
        {
            bool defeated = Globals.p2Defeated;
            if (pos.p1) { defeated = Globals.p1Defeated; }

            if (defeated)
            {
                B_BattleCalc.EndAllSteps();
            }
            else
            {
                // SendMessage runs its receiver at once, so IdentifyPony below reads Globals after
                // the master mind has handled NextPonyKO.
                GameObject.Find("0MasterMind").SendMessage("NextPonyKO", Side());
                Globals.p1OldPartyNum = Globals.p1PartyNum;
                Globals.p2OldPartyNum = Globals.p2PartyNum;
                IdentifyPony();
                PonyCry();
                B_BattleCalc.EndSteps();
            }
        }
    }
}
