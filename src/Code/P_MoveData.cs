/*
 * Loads one move's row from the "MoveData" CSV into global per-player battle fields, looking up
 * each cell by move name and column header. Each static method first makes "MoveData" the active
 * CSV in Globals if it isn't already, so later lookups read that table until something else
 * switches it.
 */
using UnityEngine;
using System;

public class P_MoveData : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void SetMoveData(string mn, string user)
    {
        if (!Globals.curCSV.Equals("MoveData"))
            Globals.SetCSV(Globals.GetCSV("MoveData"));

        string pc = Globals.GetByRowCol(mn, "P. Class");
        string sc = Globals.GetByRowCol(mn, "S. Class");
        string gp = Globals.GetByRowCol(mn, "GP");
        string pow = Globals.GetByRowCol(mn, "POW");
        string acc = Globals.GetByRowCol(mn, "ACC");
        string hit = Globals.GetByRowCol(mn, "HIT");
        string descrip = Globals.GetByRowCol(mn, "Description");

        // Any user string other than "p2" writes to the p1 fields.
        if (user.Equals("p2"))
        {
            Globals.p2MovePclass = pc;
            Globals.p2MoveSclass = sc;
            // A GP cell of "--" gives a GP maximum of 1.
            if (gp.Equals("--")) { Globals.p2GPmax = 1; }
            else { Globals.p2GPmax = Globals.ToInt(gp); }
            // For a POW cell containing "HP", only its first two characters are parsed (for
            // example "25 HP" gives 25). A POW cell containing "Varies" gives 10.
            if (pow.Contains("HP")) { Globals.p2POW = Globals.ToInt(pow.Substring(0, 2)); }
            else if (pow.Contains("Varies")) { Globals.p2POW = 10; }
            else { Globals.p2POW = Globals.ToInt(pow); }
            Globals.p2MoveACC = acc;
            Globals.p2HIT = hit;
            // Stat accuracy is reset to 100 each time a move is loaded.
            Globals.p2StatACC = 100;
            Globals.p2MoveInfo = descrip;
        }
        else
        {
            Globals.p1MovePclass = pc;
            Globals.p1MoveSclass = sc;
            if (gp.Equals("--")) { Globals.p1GPmax = 1; }
            else { Globals.p1GPmax = Globals.ToInt(gp); }
            if (pow.Contains("HP")) { Globals.p1POW = Globals.ToInt(pow.Substring(0, 2)); }
            else if (pow.Contains("Varies")) { Globals.p1POW = 10; }
            else { Globals.p1POW = Globals.ToInt(pow); }
            Globals.p1MoveACC = acc;
            Globals.p1HIT = hit;
            Globals.p1StatACC = 100;
            Globals.p1MoveInfo = descrip;
        }
    }

    // Returns the physical class
    public static string GetMovePClass(string mn)
    {
        // Switches tables only when needed, the same way SetMoveData does.
        if (!Globals.curCSV.Equals("MoveData"))
            Globals.SetCSV(Globals.GetCSV("MoveData"));

        return Globals.GetByRowCol(mn, "P. Class");
    }

    // Returns the special class
    public static string GetMoveSClass(string mn)
    {
        if (!Globals.curCSV.Equals("MoveData"))
            Globals.SetCSV(Globals.GetCSV("MoveData"));

        return Globals.GetByRowCol(mn, "S. Class");
    }
}
