/*
 * Highlights a button sprite while the left mouse button is held over it. On each frame a ray from
 * the main camera through the pointer is tested. A hit on any object with this object's name plays
 * the clip named after it plus "S"; otherwise the clip with the plain name plays.
 */
using UnityEngine;

public class M_RayButton : MonoBehaviour
{
    private tk2dSpriteAnimator ani;
    private string playBtn = "";
    private bool lit = false;

    void Start()
    {
        ani = GetComponent<tk2dSpriteAnimator>();
        playBtn = name;
        lit = false;
    }

    void Update()
    {
        if (!Globals.paused)
        {
            InputCheck();
        }
        ani.Play(playBtn);
    }
    void InputCheck()
    {
        if (Input.GetMouseButton(0))
        {
            RaycastHit rBtn = new RaycastHit();

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A ray that hits nothing leaves the last clip choice unchanged.
            if (Physics.Raycast(ray, out rBtn))
            {
                if (rBtn.transform.name.Equals(name))
                {
                    lit = true;
                }
                else
                {
                    lit = false;
                }

                if (lit)
                {
                    playBtn = name + "S";
                }
                else
                {
                    playBtn = name;
                }
            }
        }
        else
        {
            playBtn = name;
        }
    }
}
