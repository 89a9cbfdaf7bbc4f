/*
 * Loads one pony species' table data into the shared Globals slots for one battle side.
 * SetPonyData records the species' dex number, then fills class, size and the four move names.
 * SetStats is separate and reads base stats from the BaseStats table. Each reader switches the
 * active CSV only when another table is loaded, so the last table used stays active afterwards.
 */
using UnityEngine;

public class P_PonyData : MonoBehaviour
{
    public static int dex = 1;
    public static string dexS = "";

    void Start()
    {
    }

    void Update()
    {
    }

    public static void SetPonyData(string pn, string user)
    {
        // dexS holds the same number as decimal text, e.g. dex 25 gives "25".
        dex = Globals.GetDexBySpecies(pn);
        dexS = "" + dex;

        SetClass(pn, user);
        SetAbility(pn, user);
        SetMoves(pn, user);
    }

    public static void SetStats(string pname, string user)
    {
        if (!Globals.curCSV.Equals("BaseStats"))
        {
            Globals.SetCSV(Globals.GetCSV("BaseStats"));
        }
		
		int atk = Globals.ToInt(Globals.GetByRowCol(pname, "ATK"));
		int def = Globals.ToInt(Globals.GetByRowCol(pname, "DEF"));
		int eatk = Globals.ToInt(Globals.GetByRowCol(pname, "E.ATK"));
		int edef = Globals.ToInt(Globals.GetByRowCol(pname, "E.DEF"));
		int spd = Globals.ToInt(Globals.GetByRowCol(pname, "SPD"));
		int hp = Globals.ToInt(Globals.GetByRowCol(pname, "HP"));
		
		// Any user other than "p2" is written to the p1 fields here and in SetClass.
		if (user.Equals("p2"))
		{
			Globals.p2HPmax = hp;
			
			Globals.p2StatATK = atk;
			Globals.p2StatDEF = def;	
			Globals.p2StatEATK = eatk;
			Globals.p2StatEDEF = edef;	
			Globals.p2StatSPD = spd;
		}
		else
		{
			Globals.p1HPmax = hp;
			
			Globals.p1StatATK = atk;
			Globals.p1StatDEF = def;	
			Globals.p1StatEATK = eatk;
			Globals.p1StatEDEF = edef;	
			Globals.p1StatSPD = spd;	
			// Only the p1 branch resets evasion and accuracy to 100. The p2 values are left as
			// they were.
			Globals.p1StatEVA = 100;
			Globals.p1StatACC = 100;
		}
    }

    public static void SetClass(string pn, string user)
    {
        if (!Globals.curCSV.Equals("PonyData"))
        {
            Globals.SetCSV(Globals.GetCSV("PonyData"));
        }

        string pclass = Globals.GetByRowCol(pn, "P. Class");
        string sclass = Globals.GetByRowCol(pn, "S. Class");
        string size_f = Globals.GetByRowCol(pn, "Size");
		
		if (user.Equals("p2"))
		{
        	Globals.p2ClassP = pclass;
        	Globals.p2ClassS = sclass;
        	Globals.p2Size = size_f;
		}
		else
		{
			Globals.p1ClassP = pclass;
        	Globals.p1ClassS = sclass;
        	Globals.p1Size = size_f;
		}
    }

    public static void SetAbility(string pn, string user)
    {
    }

    public static void SetMoves(string pn, string user)
    {
        string[] moveNames = new string[4];

        // "No GP" gets Tackle plus three "----" placeholder slots instead of saved moves.
        if (pn.Equals("No GP"))
        {
            moveNames[0] = "Tackle";
            moveNames[1] = "----";
            moveNames[2] = "----";
            moveNames[3] = "----";
        }
        else
        {
			for (int i = 0; i < 4; i++)
			{
				// Save slots are indexed from zero, so dex 1 reads row 0.
				moveNames[i] = Saves.GetGemMoveSlot(Globals.GetDexBySpecies(pn) - 1, i);
			}
		}

		for (int m = 0; m < 4; m++ )
		{
			// This tests for "p1" exactly, so any other user string writes the p2 moves.
			if (user.Equals("p1"))
			{
				Globals.p1MoveName[m] = moveNames[m];
			}
			else
			{
				Globals.p2MoveName[m] = moveNames[m];
			}
		}
    }
}
