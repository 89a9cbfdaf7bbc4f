/*
 * Animates the player's companion pony, which names itself 2_Pony so the player script can find
 * and place it. Start records the position of the player's Follower child once as a target, and
 * each Update replays a clip built from direction and the moving flag. SetDirection and MoveThis
 * are public for outside steering, with motion sent through SendMessage to components on the same
 * object. SwitchPonySprite swaps the animation library for the one matching the party.
 */
using UnityEngine;

public class A_PlayerPonyAct : MonoBehaviour
{
    private tk2dSpriteAnimator ani;

    private tk2dSpriteAnimator decorAni;

    private string playAni;

    private int direction;

    private int step;

    private float speed;

    private bool busy;

    private bool moving;

    private bool stepC;

    private Vector3 targetPos;

    private bool turning;

    private bool running;

    private float lastTurn;

    private float turnTime;

    private void Start()
    {
        // A_PlayerAct.StartOffFollower finds the pony by this name.
        name = "2_Pony";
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
        // Needs an object already named 2_Player with a Follower child; A_PlayerAct sets that name
        // in its own Start. The position is copied once.
        SetTarget(GameObject.Find("2_Player").transform.FindChild("Follower").transform.position);
        SendMessage("SetObjSpeed", speed);
        SendMessage("SetObjDirection", direction);
        ani = GetComponent<tk2dSpriteAnimator>();
        playAni = " ";
        decorAni = transform.FindChild("TileDecor").GetComponent<tk2dSpriteAnimator>();
    }

    private void Update()
    {
        InputCheck();
        FollowLead();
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

    public void SetDirection(int d)
    {
        // Only a real change raises turning; there is no moving check here.
        if (direction != d)
        {
            direction = d;
            turning = true;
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
        step = 2;
    }

    private void StepUpdate()
    {
        // Bounces step between 1 and 3, flipping stepC at each end.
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

    public void MoveThis()
    {
        // Marks moving right away, with no probe check; EndMoveThis clears it.
        moving = true;
        SendMessage("SetObjSpeed", speed);
        SendMessage("SetObjDirection", direction);
        SendMessage("StartMove");
    }

    private void EndMoveThis()
    {
        moving = false;
    }

    private void SetTarget(Vector3 t)
    {
        targetPos = t;
    }

    private void FollowLead()
    {
    }

    private void AnimateDecor(string decorTag)
    {
        string clip = "Tile_" + decorTag;
        if (moving)
        {
            // Running adds _Run, otherwise _Walk; Gone collapses to the Gone clip.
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

    private void SwitchPonySprite()
    {
        // Loads Ani/Pony/Pony_ plus ponyPartyP1[1] plus _A from Resources, e.g. a value of 5 gives
        // Ani/Pony/Pony_5_A; the as cast yields null if no animation library is found there.
        ani.Library = Resources.Load("Ani/Pony/Pony_" + Globals.ponyPartyP1[1] + "_A", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
    }

    private void AnimateThis()
    {
        string clip = "0_";
        // Flip is reset each call and set only for west, which mirrors the Side clip.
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
        // Moving plays Run and standing plays Walk, e.g. 0_Front_Walk when idle facing south.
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
}
