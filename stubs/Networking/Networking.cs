// Stands in for Unity's networking (UNet, UnityEngine.Networking) and names the namespace
// UnityEngine.SocialPlatforms. A plain stand-in written from the game's calls.
namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
    }

    public class NetworkIdentity : Component
    {
        // Set by the host side for the player this machine controls.
        public bool isLocalPlayer { get; set; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // RateUs only names this namespace; this placeholder lets the using directive compile.
    public interface ILocalUser
    {
    }
}
