/*
 * Fades a white TextMesh in and out on FixedUpdate ticks and toggles its first child, a shadow
 * object. Act resets the flags and starts a fade-in. End clears fadeIn after a 0.01-second
 * coroutine delay, so later ticks fade out. While inactive, each tick keeps the text transparent
 * and the shadow hidden.
 */
using UnityEngine;
using System.Collections;

public class T_FadeText : MonoBehaviour {
	private TextMesh 	txt;
	private GameObject 	tShadow;

	private bool 		active;
	private bool 		fadeIn;
	private bool 		alphaFull;
	private bool 		alphaEmpty;
	private bool 		waiting;
	private bool 		fading;
	private byte 		alph = 0;
	
	void Start() {
		txt = GetComponent<TextMesh>();	
		tShadow = transform.GetChild(0).gameObject;
		Erase();
	}
	
	void DrawStart() {
		active = false;
		fadeIn = true;	
		waiting = false;
		fading = false;
		alphaFull = false;
		alphaEmpty = false;
		
		Erase();
	}

	void Act() {
		DrawStart();
		active = true;
	}
	
	void End() {
		Wait(.01f, "FadeText");
	}
	
	void Erase() {
		txt.color = new Color32(255, 255, 255, 0);
		HideShadow();
		waiting = false;
	}

	void FixedUpdate() {
		if (!active) {
			Erase();
		} else {
			fading = true;
			waiting = true;
		}
		
		if (fading && waiting) {
			if (fadeIn) {
				FadeIn();
			} else {
				FadeOut();
			}
		}
	}

	/// <summary>
	/// Alpha climbs 0, 30, ..., 210, 240, 250, 255 over ten ticks. The step shrinks near the top,
	/// so the byte never passes 255. At 255 the shadow is shown.
	/// </summary>
	private void FadeIn() {
		if (!alphaFull) {
			if (alph % 5 != 0) {
				alph = 0;
			}
			
			if (alph < 230) {
				alph += 30;
			} else if (alph < 250) {
				alph += 10;	
			} else if (alph < 255) {
				alph += 5;		
			}

			if (alph >= 255) {
				alph = 255;
				tShadow.SetActive(true);
				alphaFull = true;
			}
			
			txt.color = new Color32(255, 255, 255, alph);
		}
	}
	
	/// <summary>
	/// This mirrors FadeIn with 255, 225, ..., 45, 15, 5, 0. Reaching 0 clears active, so later
	/// ticks fall back to Erase.
	/// </summary>
	private void FadeOut() {
		if (!alphaEmpty) {
			if (alph % 5 != 0) {
				alph = 255;
			}
			
			if (alph > 30) {
				alph -= 30;
			} else if (alph > 10) {
				alph -= 10;	
			} else if (alph > 0) {
				alph -= 5;	
			}

			if (alph <= 0) {
				alph = 0;
				fading = false;
				active = false;
				alphaEmpty = true;
			}
			
			txt.color = new Color32(255, 255, 255, alph);
			HideShadow();
		}
	}
	
	private void HideShadow() {
		tShadow.GetComponent<TextMesh>().text = string.Empty;
		tShadow.SetActive(false);
	}
	
	private void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec, str));
	}

	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);

		if (str.Equals("FadeText")) {
			if (fadeIn) {fadeIn = false;}
		}
	}
}
