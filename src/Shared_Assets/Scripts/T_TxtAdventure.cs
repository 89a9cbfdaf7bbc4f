/*
 * Fills a dialogue box from a fixed table of lines keyed by Globals.textboxID. Start caches the
 * text mesh and the sibling Arrow object, then calls DemoText at once. DemoText sets the shared
 * page flags, signals the arrow, and replaces the whole text with the line for the current ID. Two
 * pairs of IDs form two-page exchanges by toggling Globals.lastTextPage and the arrow message,
 * while the rest are single pages. WaitTime can run DemoText again or ask 0MasterMind to show
 * choices after a delay.
 */
using UnityEngine;
using System.Collections;

public class T_TxtAdventure : MonoBehaviour {
	private tk2dTextMesh 	txt;
	private GameObject 		arw;

	void Start() {
		txt = GetComponent<tk2dTextMesh>();
		// Arrow must be a child of this object's parent, and it is looked up before DemoText
		// because DemoText messages it straight away.
		arw = transform.parent.FindChild("Arrow").gameObject;
		DemoText();
	}
	
	void Update() {
		//do nothing yet
	}
	
	/// <summary>
	/// Appends to whatever text is already present, one character every 0.01 seconds, so a
	/// 100-character string takes at least a second, and it never clears the mesh first.
	/// </summary>
	IEnumerator TextScroll(string printString) {
		for(int i = 0; i < printString.Length; i++) {
			yield return new WaitForSeconds(.01f);
			txt.text += printString[i];
		}
	}
	
	void DemoText() {
		string str = Globals.textboxID;
		// These defaults describe a single closing page with no choice box, and the branches below
		// override them only for two-page exchanges.
		Globals.lastTextPage = true;
		Globals.choiceBoxON = false;
		
		// Sent before the lookup so that every ID, unmatched ones included, gets PlaySmall;
		// SendMessage calls the method of that name on the Arrow object's components.
		arw.SendMessage("PlaySmall");

		// IDs are compared with string.Equals, which is exact and case-sensitive, so "mayor" falls
		// through to the default line; a null textboxID throws here after the arrow has already
		// been signalled.
		if (str.Equals("Mayor")) {
			txt.text = "I hope you're enjoying the demo. The next one will have many new features!";
		} else if (str.Equals("Secratary_1")) {
			txt.text = "How the holy heck are you talking to me?";
			Globals.lastTextPage = false;
			arw.SendMessage("PlaySmall");
		} else if (str.Equals("Secratary_2")) {
			txt.text = "Oh. That's right! The new update includes dynamic talk detection zones.";
			Globals.lastTextPage = true;
			arw.SendMessage("PlaySquare");
		} else if (str.Equals("King")) {
			txt.text = "You? standing up to me!? Ya have some nerve messin' with the Pirate King, lad!";
		} else if (str.Equals("PirateA")) {
			txt.text = "We want to take control of this here isle!";
		} else if (str.Equals("PirateB")) {
			txt.text = "We be the masters of RoShamBo matey! You had best believe it!";
		} else if (str.Equals("PirateC")) {
			txt.text = "Aaarrg!! Generic Pirate Words!!";
		} else if (str.Equals("PirateD")) {
			txt.text = "My scurvy hurts! Usually good ol' Rock, Paper, Scissors takes my mind off it.";
		} else if (str.Equals("PirateE")) {
			txt.text = "I'll make ye walk the plank with me RoShamBo skills!";
		} else if (str.Equals("PirateF")) {
			txt.text = "Get on outta here! There's no place for a kid in our plans.";
		} else if (str.Equals("OfficeT")) {
			txt.text = "Now may not be the time or place, but I want to battle!";
		} else if (str.Equals("TownT")) {
			txt.text = "Let's see what ya got youngster! Can you handle a pony expert?";
		} else if (str.Equals("House4T")) {
			txt.text = "I sometimes ponder the futility of life... Just kidding. I spend my days playing Unicorn Training on iOS!";
		} else if (str.Equals("CaveT1")) {
			txt.text = "Welcome to your doom buddy! I'm a battle gem cave dweller!";
		} else if (str.Equals("CaveT2")) {
			txt.text = "Get ready to throw down!";
		} else if (str.Equals("CaveT3")) {
			txt.text = "We don't get too much company around here.";
		} else if (str.Equals("CaveT4")) {
			txt.text = "Think you're the toughest fighters on the island? Think again!";
		} else if (str.Equals("IsleT1")) {
			txt.text = "The grass feels so good beneath my feet! It gets me all pumped up for battle!";
		} else if (str.Equals("IsleT2")) {
			txt.text = "I've been waiting for someone to come out here.";
		} else if (str.Equals("TownN1")) {
			txt.text = "This is my little cozy corner of the world.";
		} else if (str.Equals("TownN2")) {
			txt.text = "It's nice being surrounded by trees don't you think?";
		} else if (str.Equals("TownN3")) {
			txt.text = "Gotta rest my legs for a bit.";
		} else if (str.Equals("TownN4")) {
			txt.text = "Pinto Town has got everything you need. There's no point in going to the big city.";
		} else if (str.Equals("TownN5")) {
			txt.text = "Don't you think it's weird how you can just enter other people's houses?";
		} else if (str.Equals("TownN6")) {
			txt.text = "My cousin lives here. It's always fun to pay her a visit.";
		} else if (str.Equals("TownN7")) {
			txt.text = "Unicorn Training is one wild game. I heard it was the first action RPG Fendatia ever made.";
		} else if (str.Equals("TownN8")) {
			txt.text = "Got my world rocked when I challenged an enthusiast in the Town Hall... My head is spinning right now.";
		} else if (str.Equals("OfficeN1")) {
			txt.text = "We come here to conduct official meetings.";
		} else if (str.Equals("OfficeN2")) {
			txt.text = "The fountain in here is really nice. Prety messy indoors though.";
		} else if (str.Equals("OfficeN3")) {
			txt.text = "You're the hero this town deserves and needs right now.";
		} else if (str.Equals("OfficeN4")) {
			txt.text = "This meeting is about planning for the next demo update. Should it feature multiplayer and finished battle mechanics?";
		} else if (str.Equals("H1N1")) {
			txt.text = "Just doing some housekeeping. Watch out for Grandma. She's off her meds like you wouldn't believe.";
		} else if (str.Equals("H1N2")) {
			txt.text = "I may be getting old, but I still managed to eat 13 pancakes today! You won't like me when I'm hungry!";
		} else if (str.Equals("H1N3")) {
			txt.text = "I let my sister play with some of my toys.";
		} else if (str.Equals("H1N4")) {
			txt.text = "I can jump super high off the bed! Landing on pillows keeps me from getting hurt too bad.";
		} else if (str.Equals("H2N1")) {
			txt.text = "I seriously need a coffee break. All these miniature horses running around... It's crazy out here.";
		} else if (str.Equals("H2N2")) {
			txt.text = "Sometimes we just watch TV and forget about the rest of the world...";
		} else if (str.Equals("H2N3")) {
			txt.text = "I'm a world champ in the making you know. Rodeo star coming through!";
		} else if (str.Equals("H2N4")) {
			txt.text = "Rarity is the best pony in existence. Nothing you say or do can change that simple fact.";
		} else if (str.Equals("H3N1")) {
			txt.text = "It's a comfotable living. We get by just fine around here.";
		} else if (str.Equals("H3N2")) {
			txt.text = "My bookcases are STACKED yo! Just like best pony!";
		} else if (str.Equals("H3N3")) {
			txt.text = "If you're ever in a hurry, don't be shy about running! Who's gonna stop you, the thought police?";
		} else if (str.Equals("H4N1")) {
			txt.text = "These dishes keep piling up! Where are they coming from!? Nobody even eats here! We just wander aimlessly all day!";
		} else if (str.Equals("H4N2")) {
			txt.text = "I'd let you rest in my bed, but there's no reason to in this development build.";
		} else if (str.Equals("IsleN1")) {
			txt.text = "It's so nice and breezy out here! The seaside really relaxes me. Take a deep breath.";
		} else if (str.Equals("IsleN2")) {
			txt.text = "How did you get to me?";
		} else if (str.Equals("Sign1")) {
			txt.text = "WARNING: Caves are dangerous and sometimes filled with jerks.";
		} else if (str.Equals("Sign2")) {
			txt.text = "TOWN HALL: Office of official Pinto Island affairs.";
		} else if (str.Equals("Sign3")) {
			txt.text = "Welcome to Pinto Town! The famous generic sunny seaside haven.";
		} else if (str.Equals("Item_1")) {
			txt.text = " You picked up one item capsule!\n   It does nothing in this demo...";
			Globals.lastTextPage = false;
			arw.SendMessage("PlaySmall");
		} else if (str.Equals("Item_2")) {
			txt.text = " Check the next build to see what's up.";
			Globals.lastTextPage = true;
			arw.SendMessage("PlaySquare");
		} else if (str.Equals("Pony")) {
			txt.text = "* (horse noises) *";
			// Besides setting the line, plays a cry chosen by Globals.displayNameID through the
			// Audio_SFX component on the object named 00_SFX, which is found by name on each call.
			GameObject.Find("00_SFX").GetComponent<Audio_SFX>()._Cry_Pony(Globals.displayNameID);
		} else {
			txt.text = "Adventure text begins here and ends somewhere else entirely. Not exactly sure, but hey. I'll try my best!";
		}
	}

	private void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec, str));
	}
	
	/// <summary>
	/// Dispatches on exact tags: "DemoText" reads textboxID again after the delay, "Choices" sends
	/// ShowChoices to 0MasterMind, and any other tag does nothing once the wait ends.
	/// </summary>
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);

		if (str == "DemoText") {
			DemoText();
		} else if (str == "Choices") {
			GameObject.Find("0MasterMind").SendMessage("ShowChoices");
		}
	}
}
