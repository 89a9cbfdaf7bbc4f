/*
 * Counts up to a given hit total on an icon, then clears it. MultiHit starts a chain in which
 * WaitTime adds one to curCount every 0.1 seconds and sends it to the player's word text, then
 * fades out one second after the total is reached. FixedUpdate redraws the icon and text from this
 * state. HitStart must clear finished before a later MultiHit can count.
 */
using UnityEngine;
using System.Collections;

public class E_MultiHit : MonoBehaviour{

	tk2dSpriteAnimator ani;
	TextMesh txt;
	
	private bool finished, p1, active;
	private int hitCount, curCount;
	string displayCount=" ";
	
	// Use this for initialization
	void Start(){
		ani=GetComponent<tk2dSpriteAnimator>();
		txt=transform.FindChild("TxtMultiHit").GetComponent<TextMesh>();
		ani.Play("0");
		txt.text=" ";
		
		if(name.Contains("_P1")) {
			p1=true;
		} else {
			p1=false;
		}
	}
	
	void FixedUpdate(){
		if(active) {
			ColorChange();
		} else {
			ani.Play("0");
			txt.text=" ";
		}
	}
	
	void HitStart() { //Called upon Move Selection, Resets no matter what
		finished=false;
	}
	
	void MultiHit(int times) {
		if(!active) {
			active=true;
			hitCount=times;
			curCount=0;
			Count();
		}
	}
	
	private void ColorChange() {
		// Counts 0–2 show yellow, 3–5 orange, and 6 and up red.
		if(curCount<3) { 
			ani.Play("MultiHitIcon_Y");
		} else if(curCount<6) {
			ani.Play("MultiHitIcon_O");
		} else {
			ani.Play("MultiHitIcon_R");
		}
		txt.text=displayCount;
	}
	
	void Count() { //Invokes the coroutine link, 
		Wait(.1f,"CountUp");
	}
	
	void MessageCount() {
		if(p1) {
			GameObject.Find("TxtWord_P1").SendMessage("Count",curCount);
		} else {
			GameObject.Find("TxtWord_P2").SendMessage("Count",curCount);
		}
	}
	
	void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec,str));
	}
	IEnumerator WaitTime(float sec, string str) {			
		yield return new WaitForSeconds (sec);
		if(active && !finished) {
			if(str.Equals("CountUp")) {
				// With times 3, this shows 1, 2 and 3 at 0.1-second steps, then schedules FadeOut.
				if(curCount<hitCount) {
					curCount++; displayCount=""+curCount;
					MessageCount();
					Count();
				} else {
					Wait(1,"FadeOut");
				}
			} else if(str.Equals("FadeOut")) {
				displayCount=" "; 
				active=false; 
				finished=true;
			}
		}
	}
	
}
