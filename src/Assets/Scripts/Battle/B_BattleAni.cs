using UnityEngine;

public class B_BattleAni : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void PlayAttack(string user)
    {

    }
}
