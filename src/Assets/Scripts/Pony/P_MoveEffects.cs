/*
 * Works out the extra effects of the move being used in battle, holding all state in static fields
 * shared by every caller. SpecialMoveData is the entry point. ScanAndSet records which side
 * attacks and which defends, copies both sides' stats from Globals into the U_N (attacker) and T_N
 * (defender) floats, reads the move's row from the MoveData table and clears every effect flag.
 * WriteMoveData then parses the Extra column: each recognised tag sets a flag, and a POW bonus is
 * computed into the cached attacker value by FindStatMath and written back to Globals by
 * OverwriteStat.
 */
using UnityEngine;

public class P_MoveEffects : MonoBehaviour
{
    public static int priorityPlus = 0;
    public static int critPlus = 0;
    public static int critChance = 0;

    /// <summary>
    /// Each stat has two flags and two floats: the U fields belong to the attacker and the T fields
    /// to the defender, as ScanAndSet fills them. The _N float is the working value, and its bool
    /// turns true only when FindStatMath stores a new value for that stat during the current move.
    /// </summary>
    public static bool atkStatU = false;
    public static bool atkStatT = false;

    /// <summary>
    /// Kept as floats so multipliers such as 1.5 keep their fraction until OverwriteStat casts them
    /// to int for Globals.
    /// </summary>
    public static float atkStatU_N = 0;
    public static float atkStatT_N = 0;

    public static bool eatkStatU = false;
    public static bool eatkStatT = false;

    public static float eatkStatU_N = 0;
    public static float eatkStatT_N = 0;

    public static bool defStatU = false;
    public static bool defStatT = false;

    public static float defStatU_N = 0;
    public static float defStatT_N = 0;

    public static bool edefStatU = false;
    public static bool edefStatT = false;

    public static float edefStatU_N = 0;
    public static float edefStatT_N = 0;

    public static bool spdStatU = false;
    public static bool spdStatT = false;

    public static float spdStatU_N = 0;
    public static float spdStatT_N = 0;

    public static bool evaStatU = false;
    public static bool evaStatT = false;

    public static float evaStatU_N = 0;
    public static float evaStatT_N = 0;

    public static bool accStatU = false;
    public static bool accStatT = false;

    public static float accStatU_N = 0;
    public static float accStatT_N = 0;

    public static bool powStatU = false;
    public static bool powStatT = false;

    public static float powStatU_N = 0;
    public static float powStatT_N = 0;

    /// <summary>
    /// Copied from the side's MoveGP, the same value ScanAndSet uses as the index into the move
    /// name array.
    /// </summary>
    public static bool gpStatU = false;
    public static bool gpStatT = false;

    public static float gpStatU_N = 0;
    public static float gpStatT_N = 0;

    public static bool hpStatU = false;
    public static bool hpStatT = false;

    public static float hpStatU_N = 0;
    public static float hpStatT_N = 0;
	
	/// <summary>
	/// ScanAndSet puts malady back to false and chance and chance_sub back to 0 at the start of
	/// each move; maladyName is not reset there.
	/// </summary>
	public static bool malady = false;
    public static string maladyName;

    public static int chance = 0;
    public static int chance_sub = 0;

    /// <summary>
    /// Effect flags raised by ReadMoveData from tags in the Extra column. ReadMoveData only ever
    /// sets them to true, so ScanAndSet must clear them before each move or the previous move's
    /// tags would carry over.
    /// </summary>
    public static bool bonus = false;
    public static bool cancel = false;
    public static bool chanceLowers = false;
    public static bool delay = false;
    public static bool ignore = false;
    public static bool ignoreNot = false;
    public static bool leechHP = false;
    public static bool maladySelf = false;
    public static bool maladyAlts = false;
    public static bool multiHit = false;
    public static bool multiTurn = false;
    public static bool multiTurnPassive = false;
    public static bool recoil = false;
    public static bool triggerSeek = false;
    public static bool triggerFound = false;
    public static bool triggerMove = false;
    public static bool triggerAbility = false;

    /// <summary>
    /// True means player 1 holds that role. They decide which Globals fields the U and T values are
    /// read from and written back to; if both are true, U and T writes both land on player 1.
    /// </summary>
    public static bool p1Atkr = false;
    public static bool p1Defr = false;

    /// <summary>
    /// Raw strings from the move's MoveData row, one per column; of these only csvExtra is parsed
    /// in this class.
    /// </summary>
    public static string moveName;
    public static string csvName;
    public static string csvPClass;
    public static string csvSClass;
    public static string csvGP;
    public static string csvPOW;
    public static string csvACC;
    public static string csvHIT;
    public static string csvPri;
    public static string csvCrit;
    public static string csvAltU;
    public static string csvAltT;
    public static string csvMalady;
    public static string csvChance;
    public static string csvExtra;

    /// <summary>
    /// Unity lifecycle hooks left empty; everything runs through the static methods.
    /// </summary>
    void Start()
    {
    }

    void Update()
    {
    }
	
	/// <summary>
	/// Runs the two steps in the order they need: ScanAndSet must clear the flags and load the row
	/// before WriteMoveData parses the tags.
	/// </summary>
	public static void SpecialMoveData(string atkr, string defr)
	{
		ScanAndSet(atkr, defr);
		WriteMoveData();
	}
	
	public static void ScanAndSet(string atkr, string defr)
	{
		malady = false;
		chance = 0;
		chance_sub = 0;
		
		// Exact, case-sensitive comparison, so any string other than "p1" (including "P1") means
		// player 2.
		if (atkr.Equals("p1")) { p1Atkr = true; }
		else { p1Atkr = false; }
		if (defr.Equals("p1")) { p1Defr = true; }
		else { p1Defr = false; }
		
		if (p1Atkr)
		{
			// The side's MoveGP is used as the index into its MoveName array, so it must be in
			// range; the resulting name is the row key for every column lookup below.
			moveName = Globals.p1MoveName[Globals.p1MoveGP];
			powStatU_N = Globals.p1POW;
			accStatU_N = Globals.p1StatACC;
            atkStatU_N = Globals.p1StatATK;
            eatkStatU_N = Globals.p1StatEATK;
            defStatU_N = Globals.p1StatDEF;
            edefStatU_N = Globals.p1StatEDEF;
            spdStatU_N = Globals.p1StatSPD;
            evaStatU_N = Globals.p1StatEVA;
            gpStatU_N = Globals.p1MoveGP;
			// HP is taken only for the party member at PartyNum.
			hpStatU_N = Globals.p1HPcur[Globals.p1PartyNum];
		}
		else
		{
			moveName = Globals.p2MoveName[Globals.p2MoveGP];
			powStatU_N = Globals.p2POW;
			accStatU_N = Globals.p2StatACC;
            atkStatU_N = Globals.p2StatATK;
            eatkStatU_N = Globals.p2StatEATK;
            defStatU_N = Globals.p2StatDEF;
            edefStatU_N = Globals.p2StatEDEF;
            spdStatU_N = Globals.p2StatSPD;
            evaStatU_N = Globals.p2StatEVA;
            gpStatU_N = Globals.p2MoveGP;
			hpStatU_N = Globals.p2HPcur[Globals.p2PartyNum];
		}
		
		if (p1Defr)
		{
			powStatT_N = Globals.p1POW;
			accStatT_N = Globals.p1StatACC;
            atkStatT_N = Globals.p1StatATK;
            eatkStatT_N = Globals.p1StatEATK;
            defStatT_N = Globals.p1StatDEF;
            edefStatT_N = Globals.p1StatEDEF;
            spdStatT_N = Globals.p1StatSPD;
            evaStatT_N = Globals.p1StatEVA;
            gpStatT_N = Globals.p1MoveGP;
			hpStatT_N = Globals.p1HPcur[Globals.p1PartyNum];
		}
		else
		{
			powStatT_N = Globals.p2POW;
			accStatT_N = Globals.p2StatACC;
            atkStatT_N = Globals.p2StatATK;
            eatkStatT_N = Globals.p2StatEATK;
            defStatT_N = Globals.p2StatDEF;
            edefStatT_N = Globals.p2StatEDEF;
            spdStatT_N = Globals.p2StatSPD;
            evaStatT_N = Globals.p2StatEVA;
            gpStatT_N = Globals.p2MoveGP;
			hpStatT_N = Globals.p2HPcur[Globals.p2PartyNum];
		}
		
		// Switches to the MoveData table only when another one is active, so repeated calls skip
		// the reload.
		if (!Globals.curCSV.Equals("MoveData"))
		{
			Globals.SetCSV(Globals.GetCSV("MoveData"));
		}
		
		csvName = Globals.GetByRowCol(moveName, "Name");
		csvExtra = Globals.GetByRowCol(moveName, "Extra");
		csvPClass = Globals.GetByRowCol(moveName, "P. Class");
		csvSClass = Globals.GetByRowCol(moveName, "S. Class");
		csvGP = Globals.GetByRowCol(moveName, "GP");
		csvPOW = Globals.GetByRowCol(moveName, "POW");
		csvACC = Globals.GetByRowCol(moveName, "ACC");
		csvHIT = Globals.GetByRowCol(moveName, "HIT");
		csvPri = Globals.GetByRowCol(moveName, "Priority");
		csvCrit = Globals.GetByRowCol(moveName, "Critical");
        csvMalady = Globals.GetByRowCol(moveName, "Malady");
		csvChance = Globals.GetByRowCol(moveName, "Chance");
		csvAltU = Globals.GetByRowCol(moveName, "Altered Stats (User)");
		csvAltT = Globals.GetByRowCol(moveName, "Altered Stats (Target)");
        
        // Flags are cleared after the row is read and before WriteMoveData runs.
        powStatU = false;
        powStatT = false;

        accStatU = false;
        accStatT = false;

        atkStatU = false;
        atkStatT = false;

        eatkStatU = false;
        eatkStatT = false;

        defStatU = false;
        defStatT = false;

        edefStatU = false;
        edefStatT = false;

        spdStatU = false;
        spdStatT = false;

        evaStatU = false;
        evaStatT = false;

        hpStatU = false;
        hpStatT = false;

        gpStatU = false;
        gpStatT = false;

        bonus = false;
        cancel = false;
        chanceLowers = false;
        delay = false;
        ignore = false;
        ignoreNot = false;
        leechHP = false;
        maladySelf = false;
        maladyAlts = false;
        multiHit = false;
        multiTurn = false;
        multiTurnPassive = false;
        recoil = false;
        triggerSeek = false;
        triggerFound = false;
        triggerMove = false;
        triggerAbility = false;
	}
	
	/// <summary>
	/// Refreshes the cached U and T values from Globals, using the roles and move from the last
	/// ScanAndSet, without touching the table, csv fields or flags. It overwrites any computed
	/// value not yet written back with OverwriteStat.
	/// </summary>
	public static void UpdateStats()
	{
        if (p1Atkr)
        {
            moveName = Globals.p1MoveName[Globals.p1MoveGP];
            powStatU_N = Globals.p1POW;
            accStatU_N = Globals.p1StatACC;
            atkStatU_N = Globals.p1StatATK;
            eatkStatU_N = Globals.p1StatEATK;
            defStatU_N = Globals.p1StatDEF;
            edefStatU_N = Globals.p1StatEDEF;
            spdStatU_N = Globals.p1StatSPD;
            evaStatU_N = Globals.p1StatEVA;
            gpStatU_N = Globals.p1MoveGP;
            hpStatU_N = Globals.p1HPcur[Globals.p1PartyNum];
        }
        else
        {
            moveName = Globals.p2MoveName[Globals.p2MoveGP];
            powStatU_N = Globals.p2POW;
            accStatU_N = Globals.p2StatACC;
            atkStatU_N = Globals.p2StatATK;
            eatkStatU_N = Globals.p2StatEATK;
            defStatU_N = Globals.p2StatDEF;
            edefStatU_N = Globals.p2StatEDEF;
            spdStatU_N = Globals.p2StatSPD;
            evaStatU_N = Globals.p2StatEVA;
            gpStatU_N = Globals.p2MoveGP;
            hpStatU_N = Globals.p2HPcur[Globals.p2PartyNum];
        }

        if (p1Defr)
        {
            powStatT_N = Globals.p1POW;
            accStatT_N = Globals.p1StatACC;
            atkStatT_N = Globals.p1StatATK;
            eatkStatT_N = Globals.p1StatEATK;
            defStatT_N = Globals.p1StatDEF;
            edefStatT_N = Globals.p1StatEDEF;
            spdStatT_N = Globals.p1StatSPD;
            evaStatT_N = Globals.p1StatEVA;
            gpStatT_N = Globals.p1MoveGP;
            hpStatT_N = Globals.p1HPcur[Globals.p1PartyNum];
        }
        else
        {
            powStatT_N = Globals.p2POW;
            accStatT_N = Globals.p2StatACC;
            atkStatT_N = Globals.p2StatATK;
            eatkStatT_N = Globals.p2StatEATK;
            defStatT_N = Globals.p2StatDEF;
            edefStatT_N = Globals.p2StatEDEF;
            spdStatT_N = Globals.p2StatSPD;
            evaStatT_N = Globals.p2StatEVA;
            gpStatT_N = Globals.p2MoveGP;
            hpStatT_N = Globals.p2HPcur[Globals.p2PartyNum];
        }
	}
	
	/// <summary>
	/// Writes one cached value back into Globals: _U names go to the attacker's side via p1Atkr, _T
	/// names to the defender's via p1Defr. The int cast drops the fraction toward zero, so 120.75
	/// becomes 120 and -3.5 becomes -3. A name matching none of the twenty cases changes nothing.
	/// </summary>
	public static void OverwriteStat(string statName)
	{
		if (statName.Equals("POW_U"))
		{
			if (p1Atkr)
			{
				Globals.p1POW = (int)powStatU_N;
			}
			else
			{
				Globals.p2POW = (int)powStatU_N;
			}
		}
		
		else if (statName.Equals("POW_T"))
		{
			if (p1Defr)
			{
				Globals.p1POW = (int)powStatT_N;
			}
			else
			{
				Globals.p2POW = (int)powStatT_N;
			}
		}
		
		else if (statName.Equals("ATK_U"))
		{
			if (p1Atkr)
			{
				Globals.p1StatATK = (int)atkStatU_N;
			}
			else
			{
				Globals.p2StatATK = (int)atkStatU_N;
			}
		}

        else if (statName.Equals("ATK_T"))
        {
            if (p1Defr)
            {
                Globals.p1StatATK = (int)atkStatT_N;
            }
            else
            {
                Globals.p2StatATK = (int)atkStatT_N;
            }
        }
		
		else if (statName.Equals("EATK_U"))
		{
			if (p1Atkr)
			{
				Globals.p1StatEATK = (int)eatkStatU_N;
			}
			else
			{
				Globals.p2StatEATK = (int)eatkStatU_N;
			}
		}

        else if (statName.Equals("EATK_T"))
        {
            if (p1Defr)
            {
                Globals.p1StatEATK = (int)eatkStatT_N;
            }
            else
            {
                Globals.p2StatEATK = (int)eatkStatT_N;
            }
        }
		
		else if (statName.Equals("DEF_U"))
		{
			if (p1Atkr)
			{
				Globals.p1StatDEF = (int)defStatU_N;
			}
			else
			{
				Globals.p2StatDEF = (int)defStatU_N;
			}
		}

        else if (statName.Equals("DEF_T"))
        {
            if (p1Defr)
            {
                Globals.p1StatDEF = (int)defStatT_N;
            }
            else
            {
                Globals.p2StatDEF = (int)defStatT_N;
            }
        }
		
		else if (statName.Equals("EDEF_U"))
		{
			if (p1Atkr)
			{
				Globals.p1StatEDEF = (int)edefStatU_N;
			}
			else
			{
				Globals.p2StatEDEF = (int)edefStatU_N;
			}
		}

        else if (statName.Equals("EDEF_T"))
        {
            if (p1Defr)
            {
                Globals.p1StatEDEF = (int)edefStatT_N;
            }
            else
            {
                Globals.p2StatEDEF = (int)edefStatT_N;
            }
        }
		
		else if (statName.Equals("SPD_U"))
		{
			if (p1Atkr)
			{
				Globals.p1StatSPD = (int)spdStatU_N;
			}
			else
			{
				Globals.p2StatSPD = (int)spdStatU_N;
			}
		}

        else if (statName.Equals("SPD_T"))
        {
            if (p1Defr)
            {
                Globals.p1StatSPD = (int)spdStatT_N;
            }
            else
            {
                Globals.p2StatSPD = (int)spdStatT_N;
            }
        }
		
		else if (statName.Equals("ACC_U"))
		{
			if (p1Atkr)
			{
				Globals.p1StatACC = (int)accStatU_N;
			}
			else
			{
				Globals.p2StatACC = (int)accStatU_N;
			}
		}

        else if (statName.Equals("ACC_T"))
        {
            if (p1Defr)
            {
                Globals.p1StatACC = (int)accStatT_N;
            }
            else
            {
                Globals.p2StatACC = (int)accStatT_N;
            }
        }
		
		else if (statName.Equals("EVA_U"))
		{
			if (p1Atkr)
			{
				Globals.p1StatEVA = (int)evaStatU_N;
			}
			else
			{
				Globals.p2StatEVA = (int)evaStatU_N;
			}
		}

        else if (statName.Equals("EVA_T"))
        {
            if (p1Defr)
            {
                Globals.p1StatEVA = (int)evaStatT_N;
            }
            else
            {
                Globals.p2StatEVA = (int)evaStatT_N;
            }
        }
		
		else if (statName.Equals("GP_U"))
		{
			// GP writes go to MoveGP, which ScanAndSet also uses to look up the move name.
			if (p1Atkr)
			{
				Globals.p1MoveGP = (int)gpStatU_N;
			}
			else
			{
				Globals.p2MoveGP = (int)gpStatU_N;
			}
		}

        else if (statName.Equals("GP_T"))
        {
            if (p1Defr)
            {
                Globals.p1MoveGP = (int)gpStatT_N;
            }
            else
            {
                Globals.p2MoveGP = (int)gpStatT_N;
            }
        }
		
		else if (statName.Equals("HP_U"))
		{
			// HP writes reach only the party member at PartyNum.
			if (p1Atkr)
			{
				Globals.p1HPcur[Globals.p1PartyNum] = (int)hpStatU_N;
			}
			else
			{
				Globals.p2HPcur[Globals.p2PartyNum] = (int)hpStatU_N;
			}
		}

        else if (statName.Equals("HP_T"))
        {
            if (p1Defr)
            {
                Globals.p1HPcur[Globals.p1PartyNum] = (int)hpStatT_N;
            }
            else
            {
                Globals.p2HPcur[Globals.p2PartyNum] = (int)hpStatT_N;
            }
        }
	}
	
	public static void WriteMoveData()
	{
        // Relies on ScanAndSet having filled csvExtra from the current move's row.
        ReadMoveData(csvExtra);
	}

	/// <summary>
	/// A string containing "|" is split on Globals.delimiterChar, and each piece is parsed in order
	/// by a recursive call; a piece without "|" is checked tag by tag.
	/// </summary>
	public static void ReadMoveData(string td)
	{
		if (td.Contains("|"))
		{
			string[] tdSplit = td.Split(Globals.delimiterChar);
			
			for (int i = 0; i < tdSplit.Length; i++)
			{
				ReadMoveData(tdSplit[i]);
			}
		}
		
		else
		{
			// Each tag is a plain substring test, so one piece can raise several flags. Nothing
			// here clears a flag, so a flag raised by an earlier piece still holds for later
			// pieces: with "Bonus_x|POW*1.5" the second piece still gets the bonus.
			if (td.Contains("Bonus_")) { bonus = true; }
			if (td.Contains("Cancel_")) { cancel = true; }
			if (td.Contains("ChanceLowers_")) { chanceLowers = true; }
			if (td.Contains("Delay_")) { delay = true; }
			if (td.Contains("Ignore_")) { ignore = true; }
            if (td.Contains("IgnoreNot_")) { ignoreNot = true; }
            if (td.Contains("LeechHP_")) { leechHP = true; }
            if (td.Contains("MaladySelf_")) { maladySelf = true; }
			if (td.Contains("MaladyAlts_")) { maladyAlts = true; }
			if (td.Contains("Multi-Hit_")) { multiHit = true; }
			if (td.Contains("Multi-Turn_")) { multiTurn = true; }
			if (td.Contains("Multi-TurnPassive_")) { multiTurnPassive = true; }
			if (td.Contains("Recoil_")) { recoil = true; }
			if (td.Contains("TriggerSeek_")) { triggerSeek = true; }
			if (td.Contains("TriggerFound_")) { triggerFound = true; }
			if (td.Contains("TriggerMove_")) { triggerMove = true; }
			if (td.Contains("TriggerAbility_")) { triggerAbility = true; }

            // If TriggerSeek has appeared, the POW bonus also needs TriggerFound from this or an
            // earlier piece; otherwise Bonus alone is enough. Either way the piece itself must
            // contain "POW".
            if (triggerSeek)
            {
                if (triggerFound && bonus && td.Contains("POW"))
                {
                    // The base is the attacker's cached POW, which the previous qualifying piece
                    // may already have changed: two pieces with *1.5 turn 80 into 120 and then
                    // into 180, each written to Globals at once.
                    FindStatMath(td, powStatU_N, "POW_U");
                    OverwriteStat("POW_U");
                }
            }
            else
            {
                if (bonus && td.Contains("POW"))
                {
                    FindStatMath(td, powStatU_N, "POW_U");
                    OverwriteStat("POW_U");
                }
            }
		}
	}
	
	/// <summary>
	/// Applies the arithmetic written in td to baseStat and stores the result under statName. The
	/// operator is the first one found in the order *, +, -, =, and "=" is used when none appears.
	/// </summary>
	public static void FindStatMath(string td, float baseStat, string statName)
	{
		float newStat = baseStat;
		string operation = "=";
		
		// Any "-" in the piece counts, including one inside a hyphenated tag such as "Multi-Hit_",
		// unless a "*" or "+" is also present.
		if (td.Contains("*")) { operation = "*"; }
		else if (td.Contains("+")) { operation = "+"; }
		else if (td.Contains("-")) { operation = "-"; }
		else if (td.Contains("=")) { operation = "="; }
		
		// The operand is exactly the three characters after the first occurrence of the operator,
		// so "POW*1.5" yields "1.5" and "POW+10.5" yields "10.". Substring throws if fewer than
		// three characters follow. With no operator, IndexOf returns -1 and the first three
		// characters of td are taken.
		float mathStat = Globals.ToFloat(td.Substring(td.IndexOf(operation) + 1, 3));
		
		// With baseStat 80 and an operand parsed as 1.5: "*" gives 120, "+" 81.5, "-" 78.5, and
		// "=" gives 1.5 whatever the base.
		if (operation.Equals("*"))
		{
			newStat = newStat * mathStat;
		}
		else if (operation.Equals("+"))
		{
			newStat = newStat + mathStat;
		}
		else if (operation.Equals("-"))
		{
			newStat = newStat - mathStat;
		}
		else if (operation.Equals("="))
		{
			newStat = mathStat;
		}
        // Only the cached value and its flag change here; Globals keeps its value until
        // OverwriteStat is called with the same name. A name outside the twenty cases drops the
        // result.
        if (statName.Equals("POW_U"))
        {
            powStatU = true;
            powStatU_N = newStat;
        }
        else if (statName.Equals("POW_T"))
        {
            powStatT = true;
            powStatT_N = newStat;
        }
		else if (statName.Equals("ATK_U"))
		{
			atkStatU = true;
			atkStatU_N = newStat;
		}
        else if (statName.Equals("ATK_T"))
        {
            atkStatT = true;
            atkStatT_N = newStat;
        }
		else if (statName.Equals("EATK_U"))
		{
			eatkStatU = true;
			eatkStatU_N = newStat;
		}
        else if (statName.Equals("EATK_T"))
        {
            eatkStatT = true;
            eatkStatT_N = newStat;
        }
		else if (statName.Equals("DEF_U"))
		{
			defStatU = true;
			defStatU_N = newStat;
		}
        else if (statName.Equals("DEF_T"))
        {
            defStatT = true;
            defStatT_N = newStat;
        }
		else if (statName.Equals("EDEF_U"))
		{
			edefStatU = true;
			edefStatU_N = newStat;
		}
        else if (statName.Equals("EDEF_T"))
        {
            edefStatT = true;
            edefStatT_N = newStat;
        }
		else if (statName.Equals("SPD_U"))
		{
			spdStatU = true;
			spdStatU_N = newStat;
		}
        else if (statName.Equals("SPD_T"))
        {
            spdStatT = true;
            spdStatT_N = newStat;
        }
		else if (statName.Equals("ACC_U"))
		{
			accStatU = true;
			accStatU_N = newStat;
		}
        else if (statName.Equals("ACC_T"))
        {
            accStatT = true;
            accStatT_N = newStat;
        }
		else if (statName.Equals("EVA_U"))
		{
			evaStatU = true;
			evaStatU_N = newStat;
		}
        else if (statName.Equals("EVA_T"))
        {
            evaStatT = true;
            evaStatT_N = newStat;
        }
		else if (statName.Equals("HP_U"))
		{
			hpStatU = true;
			hpStatU_N = newStat;
		}
        else if (statName.Equals("HP_T"))
        {
            hpStatT = true;
            hpStatT_N = newStat;
        }
		else if (statName.Equals("GP_U"))
		{
			gpStatU = true;
			gpStatU_N = newStat;
		}
        else if (statName.Equals("GP_T"))
        {
            gpStatT = true;
            gpStatT_N = newStat;
        }
	}
}
