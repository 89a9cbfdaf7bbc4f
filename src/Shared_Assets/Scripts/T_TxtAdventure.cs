using UnityEngine;
using System.Collections;

public class T_TxtAdventure : MonoBehaviour {
	private tk2dTextMesh 	txt;
	private GameObject 		arw;

	void Start() {
		txt = GetComponent<tk2dTextMesh>();
		arw = transform.parent.FindChild("Arrow").gameObject;
		DemoText();
	}
	
	void Update() {
		//do nothing yet
	}
	
	IEnumerator TextScroll(string printString) {
		int charIndex = 0;
		
		for(int i = 0; i < printString.Length; i++) {
			yield return new WaitForSeconds(.01f);
			txt.text += printString[i];
		}
	}
	
	void DemoText() {
		string str = Globals.textboxID;
		Globals.lastTextPage = true;
		Globals.choiceBoxON = false;
		
		arw.SendMessage("PlaySmall");

		if (str.Equals("Mayor")) {
			string tps = "I hope you're enjoying the demo. The next one will have many new features!";
			txt.text = tps;
		} else if (str.Equals("Secratary_1")) {
			string tps = "How the holy heck are you talking to me?";	
			txt.text = tps;
			Globals.lastTextPage = false;
			arw.SendMessage("PlaySmall");
		} else if (str.Equals("Secratary_2")) {
			string tps = "Oh. That's right! The new update includes dynamic talk detection zones.";
			txt.text = tps;
			Globals.lastTextPage = true;
			arw.SendMessage("PlaySquare");
		} else if (str.Equals("King")) {
			string tps = "You? standing up to me!? Ya have some nerve messin' with the Pirate King, lad!";
			txt.text = tps;
		} else if (str.Equals("PirateA")) {
			string tps = "We want to take control of this here isle!";
			txt.text = tps;
		} else if (str.Equals("PirateB")) {
			string tps = "We be the masters of RoShamBo matey! You had best believe it!";
			txt.text = tps;
		} else if (str.Equals("PirateC")) {
			string tps = "Aaarrg!! Generic Pirate Words!!";	
			txt.text = tps;
		} else if (str.Equals("PirateD")) {
			string tps = "My scurvy hurts! Usually good ol' Rock, Paper, Scissors takes my mind off it.";	
			txt.text = tps;
		} else if (str.Equals("PirateE")) {
			string tps = "I'll make ye walk the plank with me RoShamBo skills!";	
			txt.text = tps;
		} else if (str.Equals("PirateF")) {
			string tps = "Get on outta here! There's no place for a kid in our plans.";
			txt.text = tps;
		} else if (str.Equals("OfficeT")) {
			string tps = "Now may not be the time or place, but I want to battle!";
			txt.text = tps;
		} else if (str.Equals("TownT")) {
			string tps = "Let's see what ya got youngster! Can you handle a pony expert?";	
			txt.text = tps;
		} else if (str.Equals("House4T")) {
			string tps = "I sometimes ponder the futility of life... Just kidding. I spend my days playing Unicorn Training on iOS!";	
			txt.text = tps;
		} else if (str.Equals("CaveT1")) {
			string tps = "Welcome to your doom buddy! I'm a battle gem cave dweller!";	
			txt.text = tps;
		} else if (str.Equals("CaveT2")) {
			string tps = "Get ready to throw down!";	
			txt.text = tps;
		} else if (str.Equals("CaveT3")) {
			string tps = "We don't get too much company around here.";	
			txt.text = tps;
		} else if (str.Equals("CaveT4")) {
			string tps = "Think you're the toughest fighters on the island? Think again!";	
			txt.text = tps;
		} else if (str.Equals("IsleT1")) {
			string tps = "The grass feels so good beneath my feet! It gets me all pumped up for battle!";	
			txt.text = tps;
		} else if (str.Equals("IsleT2")) {
			string tps = "I've been waiting for someone to come out here.";	
			txt.text = tps;
		} else if (str.Equals("TownN1")) {
			string tps = "This is my little cozy corner of the world.";	
			txt.text = tps;
		} else if (str.Equals("TownN2")) {
			string tps = "It's nice being surrounded by trees don't you think?";	
			txt.text = tps;
		} else if (str.Equals("TownN3")) {
			string tps = "Gotta rest my legs for a bit.";	
			txt.text = tps;
		} else if (str.Equals("TownN4")) {
			string tps = "Pinto Town has got everything you need. There's no point in going to the big city.";	
			txt.text = tps;
		} else if (str.Equals("TownN5")) {
			string tps = "Don't you think it's weird how you can just enter other people's houses?";	
			txt.text = tps;
		} else if (str.Equals("TownN6")) {
			string tps = "My cousin lives here. It's always fun to pay her a visit.";	
			txt.text = tps;
		} else if (str.Equals("TownN7")) {
			string tps = "Unicorn Training is one wild game. I heard it was the first action RPG Fendatia ever made.";	
			txt.text = tps;
		} else if (str.Equals("TownN8")) {
			string tps = "Got my world rocked when I challenged an enthusiast in the Town Hall... My head is spinning right now.";	
			txt.text = tps;
		} else if (str.Equals("OfficeN1")) {
			string tps = "We come here to conduct official meetings.";	
			txt.text = tps;
		} else if (str.Equals("OfficeN2")) {
			string tps = "The fountain in here is really nice. Prety messy indoors though.";	
			txt.text = tps;
		} else if (str.Equals("OfficeN3")) {
			string tps = "You're the hero this town deserves and needs right now.";	
			txt.text = tps;
		} else if (str.Equals("OfficeN4")) {
			string tps = "This meeting is about planning for the next demo update. Should it feature multiplayer and finished battle mechanics?";	
			txt.text = tps;
		} else if (str.Equals("H1N1")) {
			string tps = "Just doing some housekeeping. Watch out for Grandma. She's off her meds like you wouldn't believe.";	
			txt.text = tps;
		} else if (str.Equals("H1N2")) {
			string tps = "I may be getting old, but I still managed to eat 13 pancakes today! You won't like me when I'm hungry!";	
			txt.text = tps;
		} else if (str.Equals("H1N3")) {
			string tps = "I let my sister play with some of my toys.";	
			txt.text = tps;
		} else if (str.Equals("H1N4")) {
			string tps = "I can jump super high off the bed! Landing on pillows keeps me from getting hurt too bad.";	
			txt.text = tps;
		} else if (str.Equals("H2N1")) {
			string tps = "I seriously need a coffee break. All these miniature horses running around... It's crazy out here.";	
			txt.text = tps;
		} else if (str.Equals("H2N2")) {
			string tps = "Sometimes we just watch TV and forget about the rest of the world...";	
			txt.text = tps;
		} else if (str.Equals("H2N3")) {
			string tps = "I'm a world champ in the making you know. Rodeo star coming through!";	
			txt.text = tps;
		} else if (str.Equals("H2N4")) {
			string tps = "Rarity is the best pony in existence. Nothing you say or do can change that simple fact.";	
			txt.text = tps;
		} else if (str.Equals("H3N1")) {
			string tps = "It's a comfotable living. We get by just fine around here.";	
			txt.text = tps;
		} else if (str.Equals("H3N2")) {
			string tps = "My bookcases are STACKED yo! Just like best pony!";	
			txt.text = tps;
		} else if (str.Equals("H3N3")) {
			string tps = "If you're ever in a hurry, don't be shy about running! Who's gonna stop you, the thought police?";	
			txt.text = tps;
		} else if (str.Equals("H4N1")) {
			string tps = "These dishes keep piling up! Where are they coming from!? Nobody even eats here! We just wander aimlessly all day!";	
			txt.text = tps;
		} else if (str.Equals("H4N2")) {
			string tps = "I'd let you rest in my bed, but there's no reason to in this development build.";	
			txt.text = tps;
		} else if (str.Equals("IsleN1")) {
			string tps = "It's so nice and breezy out here! The seaside really relaxes me. Take a deep breath.";	
			txt.text = tps;
		} else if (str.Equals("IsleN2")) {
			string tps = "How did you get to me?";	
			txt.text = tps;
		} else if (str.Equals("Sign1")) {
			string tps = "WARNING: Caves are dangerous and sometimes filled with jerks.";	
			txt.text = tps;
		} else if (str.Equals("Sign2")) {
			string tps = "TOWN HALL: Office of official Pinto Island affairs.";	
			txt.text = tps;
		} else if (str.Equals("Sign3")) {
			string tps = "Welcome to Pinto Town! The famous generic sunny seaside haven.";	
			txt.text = tps;
		} else if (str.Equals("Item_1")) {
			string tps = " You picked up one item capsule!\n   It does nothing in this demo...";	
			txt.text = tps;
			Globals.lastTextPage = false;
			arw.SendMessage("PlaySmall");
		} else if (str.Equals("Item_2")) {
			string tps = " Check the next build to see what's up.";	
			txt.text = tps;
			Globals.lastTextPage = true;
			arw.SendMessage("PlaySquare");
		} else if (str.Equals("Pony")) {
			string tps = "* (horse noises) *";	
			txt.text = tps;
			GameObject.Find("00_SFX").GetComponent<Audio_SFX>()._Cry_Pony(Globals.displayNameID);
		} else {
			string tps = "Adventure text begins here and ends somewhere else entirely. Not exactly sure, but hey. I'll try my best!";
			txt.text = tps;
		}
	}

	private void Wait(float sec, string str) {
		StartCoroutine(WaitTime(sec, str));
	}
	
	IEnumerator WaitTime(float sec, string str) {
		yield return new WaitForSeconds(sec);

		if (str == "DemoText") {
			DemoText();
		} else if (str == "Choices") {
			GameObject.Find("0MasterMind").SendMessage("ShowChoices");
		}
	}
}
