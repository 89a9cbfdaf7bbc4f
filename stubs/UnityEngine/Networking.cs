// Stand-in for Unity's old networking layer (UnityEngine.Networking): only the types OnlineSync derives from and
// overrides. Online play is off in this build, so nothing is sent.
namespace UnityEngine.Networking
{
	public class NetworkWriter { }
	public class NetworkReader { }

	public class NetworkBehaviour : MonoBehaviour
	{
		public virtual bool OnSerialize(NetworkWriter writer, bool forceAll) => false;
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
	}
}
