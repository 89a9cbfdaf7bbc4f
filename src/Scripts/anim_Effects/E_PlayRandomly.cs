/*
 * Replays the current clip at random intervals, once it has stopped and the wait has passed.
 */
using UnityEngine;

public class E_PlayRandomly : MonoBehaviour {

	tk2dSpriteAnimator ani;
	float lastTime,waitTime;

	public int minTime,maxTime;

	// Use this for initialization
	void Start () {
		ani=GetComponent<tk2dSpriteAnimator>();
		lastTime=0;
		waitTime=1.5f;
		NewTimer();
	}
	
	// Update is called once per frame
	void Update () {
		if(!ani.IsPlaying(ani.CurrentClip.name) && Time.time-lastTime>waitTime) {
			ani.Play(ani.CurrentClip.name);
			NewTimer();
		}
	}
	
	void NewTimer() {
		lastTime=Time.time;
		int v1 = Random.Range(minTime,maxTime);
		int v2 = Random.Range(minTime+1,maxTime+1);
		int v3 = Random.Range(minTime+2,maxTime+2);
		// With minTime 1 and maxTime 3, Random.Range on ints excludes its upper bound, so v1=2,
		// v2=3 and v3=4 give a wait of 2.34 seconds.
		waitTime=v1+(v2*.1f)+(v3*.01f);
	}
}
