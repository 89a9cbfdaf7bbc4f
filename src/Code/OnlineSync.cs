/*
 * Network behaviour whose serialization hooks write and read nothing; OnSerialize returns false to
 * report no data written.
 */
using UnityEngine;
using UnityEngine.Networking;

public class OnlineSync : NetworkBehaviour {

    private void UNetVersion()
    {

    }

    #region Serialization

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }

    #endregion

}
