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
        int d = Globals.GetRandom(1, 10);
        if (d < 5)
        {
            int num = Globals.GetRandom(0, 2);
            if (num != Globals.p2PartyNum && !Globals.p2KOs[num])
            {
                Globals.WillSwapToPony("p2", num);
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
