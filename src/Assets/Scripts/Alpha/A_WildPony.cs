/*
 * Runs a wild pony encounter object on the grid: it names itself Wild_ plus its kind and arms
 * itself two seconds after Start. Touching the Player once armed sets up a wild battle in Globals
 * and spawns the battle transition. Every Update replays a tile-style clip built from the current
 * decor tag, and spawns a matching tile object whenever that clip is not already playing; grass
 * triggers only swap the tag.
 */
using System.Collections;
using UnityEngine;

public class A_WildPony : MonoBehaviour
{
    public string wildKind = "Grass";

    public int moveMode;

    private tk2dSpriteAnimator ani;

    private tk2dSpriteAnimator decorAni;

    private string playAni;

    private int direction;

    private float speed;

    private bool moving;

    private bool running;

    /// <summary>
    /// False for the first two seconds, so Player contact in that window starts no battle.
    /// </summary>
    private bool wildReady;

    private string decorTag;

    private void Start()
    {
        // e.g. wildKind Grass gives Wild_Grass, and the decor tag starts as Grass.
        name = "Wild_" + wildKind;
        decorTag = wildKind;
        wildReady = false;
        moving = false;
        running = false;
        speed = 10f;
        direction = 5;
        SendMessage("SetObjSpeed", speed);
        SendMessage("SetObjDirection", direction);
        ani = GetComponent<tk2dSpriteAnimator>();
        playAni = " ";
        Wait(2f, "WildReady");
    }

    private void Update()
    {
        InputCheck();
        AnimateThis();
    }

    private void InputCheck()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Grass"))
        {
            Spawn("Tile_" + other.tag + "_G", other.transform.position);
        }
        if (other.tag.Equals("Player") && wildReady)
        {
            Globals.battleType = "Wild";
            Globals.battleReady = true;
            // Asks components on this object to sync challenger data, then spawns the transition
            // at a fixed (0, 0, -9).
            SendMessage("SyncChallengerInfo");
            Spawn("A_Trans_To_Battle", new Vector3(0f, 0f, -9f));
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

    private void SeekNextSpot()
    {
        SendMessage("SetObjDirection", direction);
    }

    private void FaceNextSpot(int d)
    {
        SetDirection(d);
    }

    private void SetDirection(int d)
    {
        // Only a real change while not moving; no turning state is kept here.
        if (direction != d && !moving)
        {
            direction = d;
            SendMessage("FindPreviewPos", direction);
        }
    }

    private bool DirectionalMatch()
    {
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
    }

    private void StepUpdate()
    {
    }

    private void MoveThis()
    {
        SendMessage("SetObjSpeed", speed);
        SendMessage("SetObjDirection", direction);
        SendMessage("StartMove", direction);
        // Set after StartMove from the probe: a blocked next tile leaves moving false.
        moving = !GetComponent<C_TileAlignment>().probeOcc;
    }

    private void EndMoveThis()
    {
        moving = false;
    }

    private void AnimateDecor(string newTag)
    {
        // Only stores the tag; AnimateThis applies it on the next Update.
        decorTag = newTag;
    }

    private void AnimateThis()
    {
        // e.g. tag Grass_G walking gives Tile_Grass_G_Walk; tag Gone gives Tile_Gone_Walk, which
        // collapses to Gone.
        string clip = "Tile_" + decorTag;
        if (running)
        {
            clip += "_Run";
        }
        else
        {
            clip += "_Walk";
        }
        if (clip.Contains("_Gone"))
        {
            clip = "Gone";
        }
        // A tile object is spawned at the mid-tile position on any frame whose clip is not already
        // playing, such as after a tag change; Gone spawns nothing.
        if (!ani.IsPlaying(clip) && !clip.Equals("Gone"))
        {
            Spawn("Tile_" + decorTag, GetComponent<C_TileAlignment>().GetMidTilePos());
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
        // Only the WildReady key does anything after the delay.
        if (str.Equals("WildReady"))
        {
            wildReady = true;
        }
    }
}
