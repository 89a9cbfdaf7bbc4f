/*
 * Drives an overworld NPC on the tile grid. On Start it takes its ID from the first two characters
 * of its object name, moves to its matching node in the loaded map and faces a default direction.
 * Each unpaused FixedUpdate, an idle NPC schedules a random turn after a random delay and then
 * replays its sprite clip. Speed, direction and grid motion go through SendMessage to other
 * components on the same GameObject, and a step starts only when the walkable, facing and probe
 * checks all pass. Talking runs through FaceChat, ReadMe and ReadFinished, which share the busy
 * flag and can arm a trainer battle through Globals.
 */
using System.Collections;
using UnityEngine;

public class A_NPCAI : MonoBehaviour
{
    public bool trainer;

    public bool pony;

    public bool maleNPC;

    public bool beaten;

    /// <summary>
    /// When set, StepForward never starts a move, though random turns still happen.
    /// </summary>
    public bool still;

    /// <summary>
    /// The four freeze flags bar random turns and the default facing toward that side; 1, 3, 5 and
    /// 7 are north, east, south and west.
    /// </summary>
    public bool freezeN;

    public bool freezeE;

    public bool freezeS;

    public bool freezeW;

    public string aniName = "TeenGirlBlue_";

    public string speechID = string.Empty;

    public string displayID = string.Empty;

    public string battleID = "Rival Yotes";

    /// <summary>
    /// Replaced in Start and used both to find the spawn node and to match NPCBlockCheck strings.
    /// </summary>
    private string npcID = "01";

    private tk2dSpriteAnimator ani;

    private tk2dSpriteAnimator decorAni;

    /// <summary>
    /// Last clip played; DirectionalMatch reads it to confirm the sprite already shows the current
    /// facing.
    /// </summary>
    private string playAni;

    private int direction;

    private int step;

    private float speed;

    /// <summary>
    /// Set while stepping or talking; it holds off the turn timer and random turns until
    /// EndMoveThis or ReadFinished clears it.
    /// </summary>
    private bool busy;

    private bool moving;

    private bool stepC;

    /// <summary>
    /// Starts false, so the NPC does not step until NPCBlockCheck reports a matching string.
    /// </summary>
    private bool walkable;

    /// <summary>
    /// While set, FixedUpdate runs the turn timer instead of calling ActionCheck.
    /// </summary>
    private bool turning;

    private bool running;

    private float lastTurn;

    private float turnTime;

    private void Start()
    {
        // Substring throws on names shorter than two characters; e.g. 01_NPCman gives 01.
        npcID = name.Substring(0, 2);
        walkable = false;
        busy = false;
        moving = false;
        speed = 10f;
        direction = 5;
        stepC = true;
        step = 1;
        turning = false;
        running = false;
        lastTurn = 0f;
        // Seconds that must pass after lastTurn before a non-busy FixedUpdate clears turning.
        turnTime = 5f;
        SendMessage("SetObjSpeed", speed);
        SendMessage("SetObjDirection", direction);
        ani = GetComponent<tk2dSpriteAnimator>();
        playAni = " ";
        decorAni = transform.FindChild("TileDecor").GetComponent<tk2dSpriteAnimator>();
        // EnterRoom relies on npcID, so the ID must be set before this call.
        EnterRoom();
        DefaultDirection();
    }

    private void FixedUpdate()
    {
        if (!Globals.paused)
        {
            if (turning)
            {
                // lastTurn is stamped only when the timer clears, so the next clear needs another
                // turnTime seconds.
                if (!busy && Time.time - lastTurn > turnTime)
                {
                    lastTurn = Time.time;
                    turning = false;
                }
            }
            else if (!busy && !moving)
            {
                // Only an NPC that is not busy, moving or turning schedules a new random turn.
                ActionCheck();
            }
            AnimateThis();
        }
    }

    private void ActionCheck()
    {
        // An integer draw divided by 10, so a draw of 75 waits 7.5 seconds.
        float seconds = Globals.GetRandom(60, 90) / 10f;
        // Set before the wait so FixedUpdate takes the timer branch rather than calling
        // ActionCheck again.
        turning = true;
        Wait(seconds, "RandomTurn");
    }

    private void ReadMe()
    {
        Globals.curWorldObj = name;
        Globals.textboxID = speechID;
        Globals.maleNPC = maleNPC;
        Globals.displayNameID = displayID;
        // The name tag is shown unless displayID is empty, a single space or the one excluded
        // name.
        if (!displayID.Equals(string.Empty) && !displayID.Equals(" ") && !displayID.Equals("Prof. Sethisto"))
        {
            GameObject.Find("0MasterMind").SendMessage("DisplayTextName");
        }
        else
        {
            GameObject.Find("0MasterMind").SendMessage("HideTextName");
        }
        // An unbeaten trainer arms a battle against battleID and asks components on this object to
        // sync challenger data; anything else clears battleReady.
        if (trainer && !beaten)
        {
            Globals.battleType = "Trainer";
            Globals.battleWho = battleID;
            Globals.battleReady = true;
            SendMessage("SyncChallengerInfo");
        }
        else
        {
            Globals.battleReady = false;
        }
    }

    private void ReadFinished()
    {
        busy = false;
    }

    private void FaceChat()
    {
        // busy stays set until ReadFinished, holding the NPC in place for the conversation.
        busy = true;
        // Globals.p1Direction is written by the player's SetDirection; e.g. a player facing 3
        // (east) turns the NPC to 7 (west).
        SetDirectionOpposite(Globals.p1Direction);
        // Called directly so the new facing shows without waiting for FixedUpdate, which skips
        // animation while Globals.paused is set.
        AnimateThis();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Grass"))
        {
            Spawn("Tile_" + other.tag + "_G", other.transform.position);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Only colliders whose name contains Grass_G drive the decor animation during contact.
        if (other.tag.Equals("Grass") && other.name.Contains("Grass_G"))
        {
            AnimateDecor(other.tag + "_G");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Grass"))
        {
            AnimateDecor("Gone");
        }
    }

    private void NPCBlockCheck(string b)
    {
        // e.g. npcID 01 needs 01_NPC somewhere in b; any other string makes the NPC unwalkable.
        if (b.Contains(npcID + "_NPC"))
        {
            walkable = true;
        }
        else
        {
            walkable = false;
        }
        if (name.Contains("01_"))
        {
            print("Walkable: " + walkable);
        }
    }

    private void Spawn(string obj, Vector3 pos)
    {
        Globals.Spawn(obj, pos, transform.position);
    }

    private void EnterRoom()
    {
        // Looks up the node npcID_NPCNode_01 under NPCs of the cloned tile map parent; every Find
        // step must succeed.
        Vector3 node = GameObject.Find(Globals.tileMapName + " (Parent)(Clone)").transform.FindChild("NPCs").FindChild(npcID + "_NPCNode_01").transform.position;
        transform.position = new Vector3(node.x, node.y, transform.position.z);
        // Sent after repositioning so grid centering and the probe reset act on the new spot.
        SendMessage("CenterGrid");
        transform.FindChild("Probe").SendMessage("ResetOcc");
    }

    private void SetDirection(int d)
    {
        // Ignored mid-move or when already facing d; a real change raises turning and sends
        // FindPreviewPos.
        if (direction != d && !moving)
        {
            direction = d;
            turning = true;
            SendMessage("FindPreviewPos", direction);
        }
    }

    private void SetDirectionOpposite(int d)
    {
        if (!moving)
        {
            // Adds 4 and wraps past 8: 1 becomes 5, 7 becomes 11 and then 3. Unlike SetDirection,
            // an unchanged facing is not skipped.
            direction = d + 4;
            if (direction > 8)
            {
                direction -= 8;
            }
            turning = true;
            SendMessage("FindPreviewPos", direction);
        }
    }

    private void DefaultDirection()
    {
        // Tries south, north, west, east in that order; with all four frozen the facing stays.
        // Since Start leaves direction at 5, the south case changes nothing.
        if (!freezeS)
        {
            SetDirection(5);
        }
        else if (!freezeN)
        {
            SetDirection(1);
        }
        else if (!freezeW)
        {
            SetDirection(7);
        }
        else if (!freezeE)
        {
            SetDirection(3);
        }
    }

    private bool DirectionalMatch()
    {
        // True once the last clip carries the tag for the current facing, e.g. TeenGirlBlue_N_Idle
        // with direction 1, so a step cannot start before the sprite has turned.
        if (playAni.Contains("_N_") && direction == 1)
        {
            return true;
        }
        if (playAni.Contains("_E_") && direction == 3)
        {
            return true;
        }
        if (playAni.Contains("_S_") && direction == 5)
        {
            return true;
        }
        if (playAni.Contains("_W_") && direction == 7)
        {
            return true;
        }
        // Pony clips use Back, Side and Front names without these tags, so ponies pass the check
        // regardless.
        if (pony)
        {
            return true;
        }
        return false;
    }

    private void CenterStep()
    {
        // Puts the walk cycle at its middle pose, which AnimateThis draws as Idle.
        step = 2;
    }

    private void StepUpdate()
    {
        // Bounces step between 1 and 3: going up from 1 it reaches 2 and 3, then stepC flips and
        // it runs 2, 1 and up again.
        if (stepC)
        {
            step++;
        }
        else
        {
            step--;
        }
        if (step <= 1)
        {
            stepC = true;
        }
        else if (step >= 3)
        {
            stepC = false;
        }
    }

    private void RunStart()
    {
        running = true;
    }

    private void RunStop()
    {
        running = false;
    }

    private void MoveThis()
    {
        AnimateThis();
        SendMessage("SetObjSpeed", speed);
        SendMessage("SetObjDirection", direction);
        // moving is true only when the tile alignment probe reports the next tile free.
        moving = !GetComponent<C_TileAlignment>().probeOcc;
        if (name.Contains("01_"))
        {
            print("Move This: " + moving);
        }
        // All three must hold to start the move; any failure ends it at once and releases busy and
        // turning.
        if (moving && walkable && DirectionalMatch())
        {
            SendMessage("StartMove", direction);
        }
        else
        {
            EndMoveThis();
        }
    }

    private void EndMoveThis()
    {
        moving = false;
        busy = false;
        turning = false;
    }

    private void StepForward()
    {
        if (!still && walkable && DirectionalMatch())
        {
            // busy is set first so the turn timer and random turns stay off until EndMoveThis.
            busy = true;
            MoveThis();
        }
    }

    private void AnimateDecor(string decorTag)
    {
        string clip = "Tile_" + decorTag;
        if (moving)
        {
            clip += "_Walk";
        }
        // e.g. Grass_G while moving gives Tile_Grass_G_Walk; Gone gives Tile_Gone, which collapses
        // to the Gone clip.
        if (clip.Contains("_Gone"))
        {
            clip = "Gone";
        }
        decorAni.Play(clip);
    }

    private void AnimateThis()
    {
        if (pony)
        {
            AnimateThisPony();
            return;
        }
        // e.g. aniName TeenGirlBlue_, direction 7, standing still gives TeenGirlBlue_W_Idle; a
        // direction outside 1, 3, 5, 7 adds no tag.
        string clip = aniName;
        if (direction == 1)
        {
            clip += "N_";
        }
        else if (direction == 3)
        {
            clip += "E_";
        }
        else if (direction == 5)
        {
            clip += "S_";
        }
        else if (direction == 7)
        {
            clip += "W_";
        }
        if (moving)
        {
            // Step 2 shows Idle mid-stride, so walking alternates Walk1, Idle, Walk2, Idle.
            if (step == 1)
            {
                clip += "Walk1";
            }
            else if (step == 3)
            {
                clip += "Walk2";
            }
            else
            {
                clip += "Idle";
            }
        }
        else
        {
            clip += "Idle";
        }
        ani.Play(clip);
        playAni = clip;
    }

    private void AnimateThisPony()
    {
        string clip = "0_";
        // Flip is cleared each call and set again only for west, which reuses the Side clip
        // mirrored.
        GetComponent<tk2dSprite>().FlipX = false;
        if (direction == 1)
        {
            clip += "Back_";
        }
        else if (direction == 3)
        {
            clip += "Side_";
        }
        else if (direction == 5)
        {
            clip += "Front_";
        }
        else if (direction == 7)
        {
            clip += "Side_";
            GetComponent<tk2dSprite>().FlipX = true;
        }
        // Ponies play Run while moving and Walk while standing.
        if (moving)
        {
            clip += "Run";
        }
        else
        {
            clip += "Walk";
        }
        ani.Play(clip);
        playAni = clip;
    }

    private void Wait(float sec, string str)
    {
        StartCoroutine(WaitTime(sec, str));
    }

    private IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);
        // Nothing happens if the NPC became busy or started moving during the delay.
        if (!busy && !moving && str.Equals("RandomTurn"))
        {
            // 1 to 4 map to north, east, south, west; a frozen side means no turn this time.
            int r = Globals.GetRandom(1, 4);
            if (r == 1 && !freezeN)
            {
                SetDirection(1);
            }
            else if (r == 2 && !freezeE)
            {
                SetDirection(3);
            }
            else if (r == 3 && !freezeS)
            {
                SetDirection(5);
            }
            else if (r == 4 && !freezeW)
            {
                SetDirection(7);
            }
            int prob = Globals.GetRandom(0, 10);
            // When walkable and prob is 4 or less, turning is left set for the timer to clear;
            // otherwise it is cleared now and the next idle FixedUpdate schedules another turn.
            if (walkable && prob <= 4)
            {
                yield break;
            }
            turning = false;
        }
    }
}
