/*
 * Controls the player avatar on the tile grid from arrow keys or clicks on on-screen walk pads.
 * FixedUpdate locks input for turnTime seconds after each turn; otherwise it reads mouse and keys,
 * turns first and starts a step only once the shown clip already faces the chosen way, then
 * replays the clip. Every FixedUpdate also copies Globals.running into speed. Grid motion goes
 * through SendMessage to components on the same object, and EndMoveThis clears moving when a step
 * ends. EnterRoom places the player at the door spawn or at a saved position.
 */
using UnityEngine;

public class A_PlayerAct : MonoBehaviour
{
    private tk2dSpriteAnimator ani;

    private tk2dSpriteAnimator decorAni;

    private string playAni;

    private bool keydown;

    private int direction;

    private int step;

    private float speed;

    private bool busy;

    private bool moving;

    private bool stepC;

    private bool turning;

    private bool running;

    private float lastTurn;

    private float turnTime;

    private void Start()
    {
        // Other scripts find the player by this name, e.g. the companion pony's Start.
        name = "2_Player";
        busy = false;
        moving = false;
        speed = 10f;
        direction = 5;
        stepC = true;
        step = 1;
        turning = false;
        running = false;
        lastTurn = 0f;
        turnTime = 0.5f;
        SendMessage("SetObjSpeed", speed);
        SendMessage("SetObjDirection", direction);
        ani = GetComponent<tk2dSpriteAnimator>();
        playAni = " ";
        decorAni = transform.FindChild("TileDecor").GetComponent<tk2dSpriteAnimator>();
        // direction is already 5, so this only publishes it to Globals.p1Direction.
        SetDirection(5);
    }

    private void FixedUpdate()
    {
        if (turning)
        {
            // SetDirection stamps lastTurn, so input is ignored for 0.5 seconds after each turn.
            if (Time.time - lastTurn > turnTime)
            {
                lastTurn = Time.time;
                turning = false;
            }
        }
        else
        {
            InputCheck();
            RunKey();
            AnimateThis();
        }
        // Speed is 10 walking and 20 running, taking effect at the next MoveThis.
        running = Globals.running;
        if (!running)
        {
            speed = 10f;
        }
        else
        {
            speed = 20f;
        }
    }

    private void InputCheck()
    {
        // Goes on while the mouse button or any arrow key is held; either way the ray is cast from
        // the mouse position.
        if (!Input.GetMouseButton(0) && !WalkControlOn())
        {
            return;
        }
        // No clicks are taken while busy, with a textbox open or while paused.
        if (!busy && !Globals.textboxON && !Globals.paused)
        {
            RaycastHit hitInfo;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hitInfo))
            {
                if (hitInfo.transform.name.Equals("WalkPad_Up"))
                {
                    SetDirection(1);
                }
                else if (hitInfo.transform.name.Equals("WalkPad_Right"))
                {
                    SetDirection(3);
                }
                else if (hitInfo.transform.name.Equals("WalkPad_Down"))
                {
                    SetDirection(5);
                }
                else if (hitInfo.transform.name.Equals("WalkPad_Left"))
                {
                    SetDirection(7);
                }
                // The step starts only on a pad hit, when idle and when the last clip already
                // faces the new way, so the first click on a new pad only turns.
                if ((hitInfo.transform.name.Equals("WalkPad_Up") || hitInfo.transform.name.Equals("WalkPad_Down") || hitInfo.transform.name.Equals("WalkPad_Right") || hitInfo.transform.name.Equals("WalkPad_Left")) && !moving && DirectionalMatch())
                {
                    MoveThis();
                }
            }
        }
    }

    private bool WalkControlOn()
    {
        // An open textbox disables key walking even if arrows are held.
        if (Globals.textboxON)
        {
            return false;
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            return true;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            return true;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            return true;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            return true;
        }
        return false;
    }

    private void RunKey()
    {
        if (WalkControlOn() && !busy && !Globals.paused)
        {
            // With several arrows held, up wins, then right, down, left.
            if (Input.GetKey(KeyCode.UpArrow))
            {
                SetDirection(1);
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                SetDirection(3);
            }
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                SetDirection(5);
            }
            else if (Input.GetKey(KeyCode.LeftArrow))
            {
                SetDirection(7);
            }
            // keydown is false on the first frame of a press, so a fresh press only turns and the
            // step begins on a later frame if still held.
            if (keydown && !moving && DirectionalMatch())
            {
                MoveThis();
            }
            keydown = true;
        }
        else
        {
            // Any frame without a usable arrow press, including while busy or paused, resets
            // keydown.
            keydown = false;
        }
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

    private void Spawn(string obj, Vector3 pos)
    {
        Globals.Spawn(obj, pos, transform.position);
    }

    private void EnterRoom()
    {
        // Finds the spawn named doorID_DoorSpawn plus doorFL under Doors of the cloned tile map
        // parent; only its x and y are used.
        Vector3 spawn = GameObject.Find(Globals.tileMapName + " (Parent)(Clone)").transform.FindChild("Doors").FindChild(Globals.doorID + "_DoorSpawn" + Globals.doorFL)
            .transform.position;
        transform.position = new Vector3(spawn.x, spawn.y, transform.position.z);
        // A battleReady flag still set on entry moves the player to the saved position instead,
        // and the flag is then cleared.
        if (Globals.battleReady)
        {
            GoToSavedXY();
            Globals.battleReady = false;
        }
        // Sent after positioning so grid centering and the probe reset use the final spot.
        SendMessage("CenterGrid");
        transform.FindChild("Probe").SendMessage("ResetOcc");
        if (Globals.forceDoorDirection)
        {
            SetDirection(Globals.doorDirection);
        }
        Globals.panic = false;
        GameObject.Find("0MasterMind").SendMessage("ForceWalk");
    }

    private void GoToSavedXY()
    {
        // A saved position of exactly (0, 0) counts as none and leaves the player at the door
        // spawn.
        if (Globals.savedXY.x != 0f || Globals.savedXY.y != 0f)
        {
            transform.position = Globals.savedXY;
        }
    }

    private void StartOffFollower()
    {
        // PreventSnap goes out first; the pony then lands on the player's x and y, 0.1 further
        // along z.
        SendMessage("PreventSnap", true);
        GameObject.Find("2_Pony").transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.1f);
    }

    private void SetDirection(int d)
    {
        if (direction != d && !moving)
        {
            direction = d;
            turning = true;
            // lastTurn feeds the 0.5 second input lock in FixedUpdate.
            lastTurn = Time.time;
            SendMessage("FindPreviewPos", direction);
        }
        // Written on every call, changed or not, so NPC FaceChat reads the current facing.
        Globals.p1Direction = direction;
    }

    private void SetDirectionOpposite(int d)
    {
        // Compares against the opposite of d: d 5 gives 1, d 3 gives 7; only a real change while
        // not moving turns the player.
        if (direction != (d > 4 ? d - 4 : d + 4) && !moving)
        {
            direction = d + 4;
            if (direction > 8)
            {
                direction -= 8;
            }
            turning = true;
            lastTurn = Time.time;
            SendMessage("FindPreviewPos", direction);
        }
    }

    private void DPadLight(int d)
    {
        // Sets the facing directly, with no turn lock, preview message or global update.
        direction = d;
    }

    private bool DirectionalMatch()
    {
        // True once playAni carries the tag for the current direction, e.g. an _E_ clip with
        // direction 3.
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
        return false;
    }

    private void CenterStep()
    {
        step = 2;
    }

    private void StepUpdate()
    {
        // Bounces step 1, 2, 3, 2, 1; AnimateThis shows Walk1 at 1, Walk2 at 3 and Idle between.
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

    private void MoveThis()
    {
        SendMessage("SetObjSpeed", speed);
        SendMessage("SetObjDirection", direction);
        SendMessage("StartMove", direction);
        // Read after StartMove: moving is set only when the probe reports the next tile free, so a
        // blocked step leaves the player idle.
        moving = !GetComponent<C_TileAlignment>().probeOcc;
    }

    private void EndMoveThis()
    {
        moving = false;
    }

    private void AnimateDecor(string decorTag)
    {
        string clip = "Tile_" + decorTag;
        if (moving)
        {
            // e.g. running through Grass_G gives Tile_Grass_G_Run; Gone collapses to the Gone
            // clip.
            if (running)
            {
                clip += "_Run";
            }
            else
            {
                clip += "_Walk";
            }
        }
        if (clip.Contains("_Gone"))
        {
            clip = "Gone";
        }
        decorAni.Play(clip);
    }

    private void AnimateThis()
    {
        string clip = "Kari_";
        // Globals.maleAvatar chooses which clip set prefixes every clip.
        if (Globals.maleAvatar)
        {
            clip = "Niko_";
        }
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
        // Walking steps through Walk1, Idle and Walk2 by step, while running uses one Run clip
        // whatever the step.
        if (moving && !running)
        {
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
        else if (moving && running)
        {
            clip += "Run";
        }
        else
        {
            clip += "Idle";
        }
        ani.Play(clip);
        playAni = clip;
    }
}
