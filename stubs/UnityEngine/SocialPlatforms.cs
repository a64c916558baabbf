// Stand-in for the Unity engine's social platform namespaces, which the scripts import but do not use.
namespace UnityEngine.SocialPlatforms
{
	internal static class Namespace { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
	internal static class Namespace { }
}
