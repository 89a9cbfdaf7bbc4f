/*
 * Picks the p2 side's battle action at random through Globals: a roll below 5 may queue a swap,
 * then a random move slot is always selected, with p2Tackle set from that move's name.
 */
using UnityEngine;

public class A_BattleAI : MonoBehaviour
{
    public int levelAI = 1;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void AI_ChooseMove()
    {
        Globals.p2WillSwap = false;
        int roll = Globals.GetRandom(1, 10);
        if (roll < 5)
        {
            int pony = Globals.GetRandom(0, 2);
            // The swap is queued only if the drawn slot is neither the active one nor knocked out.
            if (pony != Globals.p2PartyNum && !Globals.p2KOs[pony])
            {
                Globals.WillSwapToPony("p2", pony);
            }
        }
        int mb = Globals.GetRandom(0, 3);
        MoveButton(mb);
    }

    private void MoveButton(int mb)
    {
        Globals.SetSelectedMove(mb, "p2");
        Globals.p2Tackle = false;
        if (Globals.p2MoveName[Globals.p2SelectedMove].Equals("Tackle"))
        {
            Globals.p2Tackle = true;
        }
        Globals.p2MoveGP = mb;
    }

    private void PrevMoves()
    {
    }

    private void NextMoves()
    {
    }
}
