// Stand-ins for the two engine namespaces the scripts name in a using but take no member from.
namespace UnityEngine.EventSystems
{
	/// What a scene's EventTrigger hands its callbacks; the tests call the game's methods themselves.
	public class BaseEventData { }
}

namespace UnityEngine.Advertisements
{
	/// Unity Ads entry point; the game shows its ads through ConsoliAds instead.
	public static class Advertisement { }
}
