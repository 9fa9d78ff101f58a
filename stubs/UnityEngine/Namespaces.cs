// Stand-ins that give UnityEngine.Audio and UnityEngine.Assertions a type each, so that their
// `using` lines compile from another assembly.
namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
	}
}

namespace UnityEngine.Assertions
{
	public static class Assert
	{
		// As in a player build, a failed assertion is logged, not thrown.
		public static void IsTrue(bool condition)
		{
			if (!condition)
				Debug.LogError("Assertion failed: value was False");
		}
	}
}
