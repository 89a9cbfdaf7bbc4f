/*
 * Sweeps a hidden arrow back and forth between the rock, paper and scissors x positions while
 * moving is set. Trigger contacts record which hand it last passed. When stopped, it sends that
 * hand to the 0MasterMind object.
 */
using UnityEngine;

public class RPS_ArrowShifter : MonoBehaviour
{
    private Vector3 pos;

    private bool moving = false;
    private bool moveRight;
    public int btnTouch = 1;
    public float speed = 6f;

    private float rockPX = .12f;
    private float paperPX = .6f;
    private float scissorsPX = 1.08f;

    void Start()
    {
        transform.position = new Vector3(rockPX, .36f, -4.1f);
        pos = transform.position;

        moving = false;
        moveRight = true;
        GetComponent<MeshRenderer>().enabled = false;
    }

    void Update()
    {
        pos = transform.position;

        if (moving) { MoveArrow(); }
    }

    void MoveArrow()
    {
        GetComponent<MeshRenderer>().enabled = true;

        // The step is half of speed per second, so the default 6 gives 3 units per second. It
        // reverses on the frame after passing a bound, so it can overshoot slightly.
        if (moveRight && pos.x < scissorsPX) { transform.position = new Vector3(pos.x + (speed * 0.5f * Time.deltaTime), pos.y, pos.z); }
        else if (moveRight && pos.x >= scissorsPX) { moveRight = false; }
        else if (!moveRight && pos.x > rockPX) { transform.position = new Vector3(pos.x - (speed * 0.5f * Time.deltaTime), pos.y, pos.z); }
        else if (!moveRight && pos.x <= rockPX) { moveRight = true; }
    }

    void StartArrow()
    {
        moving = true;
    }

    void StopArrow()
    {
        moving = false;
        // This reports the last hand entered: 1 for rock, 2 for paper, 3 for scissors. It is 1 if
        // no trigger was touched yet.
        PickHand(btnTouch);
    }

    void SetArrowSpeed(float spd)
    {
        // Speed is reset to 6 before scaling so repeated calls don't compound. For example, 1.5
        // gives 9.
        speed = 6f;
        speed *= spd;
    }

    void PickHand(int hand)
    {
        GameObject.Find("0MasterMind").SendMessage("SetEnemyHand", hand);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("Rock"))
        {
            btnTouch = 1;
           print("E_ROCK!!");
        }
        else if (other.name.Contains("Paper"))
        {
            btnTouch = 2;
			print("E_PAPER!!");
        }
        else if (other.name.Contains("Scissors"))
        {
            btnTouch = 3;
			print("E_SCISSORS!!");
        }
    }
}
