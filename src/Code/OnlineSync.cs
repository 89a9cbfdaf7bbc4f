using UnityEngine;
using UnityEngine.Networking;

public class OnlineSync : NetworkBehaviour {

    private void UNetVersion()
    {

    }

    #region Serialization

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool wroteSomething = false;
        return wroteSomething;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }

    #endregion

}
