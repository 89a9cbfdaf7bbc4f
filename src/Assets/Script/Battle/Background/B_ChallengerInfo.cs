using UnityEngine;

public class B_ChallengerInfo : MonoBehaviour {

    public string ponyPool_1;
    public string ponyPool_2;
    public string ponyPool_3;
    public string ponyPool_4;
    public string ponyPool_5;
    public string ponyPool_6;
    public bool shuffleParty;
    public string ponyParty_1;
    public string ponyParty_2;
    public string ponyParty_3;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void SyncChallengerInfo() // keep in mind, Factory settings will preempt this (if not a chosen card), and vice-versa. Factories do not set party.
    {
        if (shuffleParty) { ShufflePartyFromPool(); } // if true, then re-shuffle the T3 party before moving on.

        Globals.AssignChallengerTeam(ponyPool_1,ponyPool_2,ponyPool_3,ponyPool_4,ponyPool_5,ponyPool_6,ponyParty_1,ponyParty_2,ponyParty_3);
    }

    void ShufflePartyFromPool() // for a T3 set group, can have variance instead of only those ponies
    {

    }
}
