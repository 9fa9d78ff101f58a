// Stand-ins that give UnityEngine.Audio and UnityEngine.Assertions a type each, so that their
// `using` lines compile from another assembly.
namespace UnityEngine.Audio
{
	public static class NamespaceMarker { }
}

namespace UnityEngine.Assertions
{
	public static class NamespaceMarker { }
}
