/*
 * Drives the battle camera's idle motion: while idle, it picks a new framing every six to eight
 * seconds, and on every frame it eases the zoom toward zoomValue and moves a follow point toward
 * the object named by moveTarget. NextAction picks an action code, CameraAction turns it into a
 * target and zoom, and ZoomTo and MoveTo carry it out over the following frames. CamIdle, sent by
 * other objects such as the stat icons, pauses and resumes this cycle.
 */
using UnityEngine;

public class B_CamControl : MonoBehaviour {

    private tk2dCamera cam;
    private GameObject followSpot;
    private string camAction;
    /// <summary>
    /// Code of the last idle action: 0 Middle, 1 Player, 2 Enemy, 11 pan from player to enemy, 12
    /// pan from enemy to player.
    /// </summary>
    private int lastAction;
    private bool idle;
    private float zoomValue;
    /// <summary>
    /// Name looked up with GameObject.Find on every frame by MoveTo.
    /// </summary>
    private string moveTarget;
    /// <summary>
    /// Seconds to hold the current idle action: 6, or 8 after Middle.
    /// </summary>
    private float waitTime;
    private float lastTime;

	// Use this for initialization
	void Start () {
        cam = GetComponent<tk2dCamera>();
        followSpot = GameObject.Find("0FollowSpot");

        idle = true;
        zoomValue = 5f;
        moveTarget = "0CenterSpot";

        waitTime = 6f;
        lastTime = Time.time;
        camAction = "Middle";
        lastAction = 0;
	}
	
	// Update is called once per frame
	void Update () {

        if (idle && Time.time - lastTime > waitTime) // in idle after X seconds, move to new target/more action
        {
            lastTime = Time.time;
            NextAction();

            CameraAction(camAction);
        }

        ZoomTo(zoomValue);
        MoveTo(moveTarget);
	
	}

    void CamIdle(bool b)
    {
        // Resuming idle restarts the timer, so the first new action comes a full waitTime later.
        idle = b;
        if (idle)
        {
            lastTime = Time.time;
        }
    }

    void NextAction()
    {
        int action = lastAction;
        int lastA = lastAction;
        string str = "Middle";
        
        // Loops until the action differs from the last one. After Player (1), a roll of 0 gives
        // Middle and a roll of 1 gives 11, a pan to the enemy; after Middle (0) a roll of 0
        // repeats and rerolls, so Middle never follows itself.
        while (action == lastA)
        {
            action = Random.Range(0, 2);

            if (action > 0)
            {
                if (lastA == 1 || lastA == 12) { action = 11; }
                else if (lastA == 2 || lastA == 11) { action = 12; }
                else { action = Random.Range(1, 3); }
            }
            else
            {
                action = 0;
            }
        }

        lastAction = action;
        waitTime = 6f;

        if (action == 1)
        {
            str = "Player";
        }
        else if (action == 2)
        {
            str = "Enemy";
        }
        else if (action == 11)
        {
            str = "PtoE";
        }
        else if (action == 12)
        {
            str = "EtoP";
        }
        else
        {
            str = "Middle";
            waitTime = 8f;
        }

        camAction = str;
    }

    void ForceAction(string n)
    {
    }

    /// <summary>
    /// Snaps the follow point to the target, or to its Focus child for names with _Pony or _Pos,
    /// and makes that name the target MoveTo keeps following.
    /// </summary>
    void GoTo(string n) // => Camera Actions
    {
        GameObject target = GameObject.Find(n);
        moveTarget = n;

        followSpot.transform.position = target.transform.position;

        if (n.Contains("_Pony") || n.Contains("_Pos"))
        {
            followSpot.transform.position = target.transform.FindChild("Focus").transform.position;
        }
    }

    void MoveTo(string n) // camera movement
    {
        GameObject target = GameObject.Find(n);
        Vector3 targetPos = target.transform.position;

        if (n.Contains("_Pony") || n.Contains("_Pos"))
        {
            targetPos = target.transform.FindChild("Focus").transform.position; // combatant focus point
        }

        // Moves the follow point toward the target at 100 units per second.
        followSpot.transform.position = Vector3.MoveTowards(followSpot.transform.position,targetPos,(Time.deltaTime * 100f));

        if (Globals.MovedClose(followSpot.transform.position,targetPos))
        {
            followSpot.transform.position = targetPos;

            if (Globals.MovedClose(transform.position, followSpot.transform.position)) // stop camera move dead when camera close
            {
                transform.position = followSpot.transform.position;
                transform.position = new Vector3(transform.position.x, transform.position.y, -10); // prevent z movement
            }
        }
    }


    void ZoomTo(float zoom)
    {
        if (zoom > cam.ZoomFactor)
        {
            // Closes a deltaTime*6 share of the gap each frame: from 5 toward 6 at deltaTime 1/60
            // the first step is 0.1. Within 0.0005 of the target it snaps to it, which ends the
            // approach.
            cam.ZoomFactor = Mathf.Lerp(cam.ZoomFactor, zoom, (Time.deltaTime * 6));

            if (zoom <= cam.ZoomFactor + 0.0005f)
            {
                cam.ZoomFactor = zoom;
            }
        }
        else if (zoom < cam.ZoomFactor)
        {
            cam.ZoomFactor = Mathf.Lerp(cam.ZoomFactor, zoom, (Time.deltaTime * 6));

            if (zoom >= cam.ZoomFactor - 0.0005f)
            {
                cam.ZoomFactor = zoom;
            }
        }
        else
        {

        }
    }

    void CameraAction(string a)
    {
        // Pan actions only change moveTarget, so MoveTo glides the follow point across instead of
        // snapping it, and the zoom stays as it was.
        if (a.Equals("Middle"))
        { GoTo("0CenterSpot"); zoomValue = 5; }

        else if (a.Equals("IntroP1"))
        { moveTarget = "P1_Pos"; }
        else if (a.Equals("IntroP2"))
        { GoTo("P2_Pos"); zoomValue = 6; }

        else if (a.Equals("Player"))
        { GoTo("P1_Pos"); zoomValue = 6; }
        else if (a.Equals("Enemy"))
        { GoTo("P2_Pos"); zoomValue = 6; }

        else if (a.Equals("PtoE"))
        { moveTarget = "P2_Pos"; }
        else if (a.Equals("EtoP"))
        { moveTarget = "P1_Pos"; }

        else if (a.Equals("Shake"))
        { SendMessage("MidShake"); }
        else if (a.Equals("HardShake"))
        { SendMessage("HardShake"); }
        else { }
    }
}
