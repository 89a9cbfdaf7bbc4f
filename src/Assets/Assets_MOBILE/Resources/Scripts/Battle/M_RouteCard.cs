/*
 * Shows the route name as a banner that wipes in from zero width, fades its text in and out,
 * holds, then wipes back out. Act starts a run, and FixedUpdate steps the wipe and the fade on
 * each physics step. Coroutines started by Wait flip the flags that end the text hold and the
 * banner hold. Erase resets the sprite and text, cancels pending waits, and runs on every step
 * while the banner is inactive.
 */
using UnityEngine;
using System.Collections;

public class M_RouteCard : MonoBehaviour
{

    GameObject tShadow;
    TextMesh txt;

    /// <summary>
    /// Visible fraction of the banner's width, from 0 to 1; at 0.04 per step, the wipe takes about
    /// 25 physics steps each way.
    /// </summary>
    float fillVal = 0f;
    float valSpeed = 0.04f; // Higher for faster.
    float displayTime = 2.75f; // Holding time btw Draw Up & Down.

    bool active = false;
    bool goingUp = true;

    bool fadeIn = true;
    bool alphaFull = false;
    bool alphaEmpty = false;

    bool ready = false;
    bool waiting = false;
    bool fading = false;

    /// <summary>
    /// Text alpha, kept on multiples of 5 so the byte steps land exactly on 0 and 255.
    /// </summary>
    byte alph = 0;

    void Start()
    {
        txt = transform.FindChild("TxtRoute").GetComponent<TextMesh>();
        tShadow = transform.FindChild("TxtRoute").transform.FindChild("TxtShadow").gameObject;
        Erase();
    }

    void DrawStart()
    {
        active = false;
        goingUp = true;

        fadeIn = true;
        ready = false;
        waiting = false;
        fading = false;

        alphaFull = false;
        alphaEmpty = false;

        Erase();

        txt.text = Globals.routeName;
    }
    void Act()
    {
        DrawStart();
        active = true;
    }
    void Erase()
    {
        fillVal = 0f;

        Rect newSize = GetComponent<tk2dClippedSprite>().ClipRect;
        newSize.width = 0f;
        GetComponent<tk2dClippedSprite>().ClipRect = newSize; //Draws to zero
        txt.text = " ";
        txt.color = new Color32(255,255,255,0); // Resets to transparent
        tShadow.SetActive(false); // Hides textShadow

        StopAllCoroutines(); //Cancels waiting to alpha text out and waiting to retreat.
    }

    void FixedUpdate()
    {
        if (active)
        {
            if (!ready && !waiting)
            {
                DrawFill();
            }

            // DrawFill sets ready when the wipe reaches either end. On the way up, this branch
            // starts the text fade and schedules the retreat after displayTime, and waiting then
            // stops DrawFill until the retreat fires. On the step that finishes the wipe down, the
            // branch runs once more, but goingUp is already true, so nothing is scheduled.
            if (ready)
            {
                ready = false; 
                waiting = true; 
                fading = true;

                fadeIn = true;
                    
                if (!goingUp) //Normalized Exec dependend on whether direction is Up or Down.
                {
                    Wait(displayTime, "Retreat"); 
                }
                
            }
        }
        else
        {
            Erase();
        }

        if (fading && waiting)
        {
            if (fadeIn)
            {
                FadeIn();
            }
            else
            {
                FadeOut();
            }
        }
    }

    void DrawFill()
    {
        if (goingUp)
        {
            fillVal += valSpeed;
        }else{
            fillVal -= valSpeed;
        }
        if (fillVal >= 1f)
        {
            goingUp = false;
            ready = true;

            tShadow.SetActive(true);
        }
        else if (fillVal <= 0f)
        {
            goingUp = true;
            ready = true;
            active = false;
        }

        Rect newSize = GetComponent<tk2dClippedSprite>().ClipRect;
        newSize.width = fillVal;
        GetComponent<tk2dClippedSprite>().ClipRect = newSize;
    }


    void FadeIn()
    {
        if (!alphaFull)
        {
            // A value off the multiples of 5 restarts at 0. From 0 it climbs by 10 per step to 250
            // and then by 5 to 255, so it never overflows the byte. Reaching 255 schedules the
            // fade-out 1.75 seconds later.
            if (alph % 5 != 0) { alph = 0; }
            if (alph < 250)
            {
                alph += 10;
            }
            else if (alph < 255)
            {
                alph += 5;
            }

            if (alph >= 255)
            {
                alph = 255;
                Wait(1.75f, "FadeText");
                alphaFull = true;
            }
            txt.color = new Color32(255,255,255,alph);
        }
    }

    void FadeOut()
    {
        if (!alphaEmpty)
        {
            // Mirror of FadeIn: 255 drops by 10 to 5, then by 5 to 0, which ends the fading.
            if (alph % 5 != 0) { alph = 255; }
            if (alph > 10)
            {
                alph -= 10;
            }
            else if (alph > 0)
            {
                alph -= 5;
            }

            if (alph <= 0)
            {
                alph = 0;
                fading = false;
                alphaEmpty = true;
            }
            txt.color = new Color32(255, 255, 255, alph);

            tShadow.SetActive(false);
        }
    }
    // Time consuming methods.
    private void Wait(float sec, string str)
    {
        StartCoroutine(WaitTime(sec, str));
    }

    private IEnumerator WaitTime(float sec, string str)
    {
        yield return new WaitForSeconds(sec);

            // The flag checks make a late call do nothing once its state has already moved on.
            if (str.Equals("Retreat")&&waiting) //If string was a command to retreat.
	    	{
                waiting = false;
		    }else if(str.Equals("FadeText")&&fadeIn) {
                fadeIn = false;
            }
    }

}
