// Stand-in for Unity's Animator, audio and particle components: the Animator and AudioSource keep
// their state and follow game time; nothing is shown or played.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float normalizedTime;

		public bool IsName(string name)
		{
			return stateName == name;
		}
	}

	// There are no animation clips headless, so every state lasts one second: normalizedTime is the
	// normalizedTime given to Play plus the game time since that Play, in seconds. Before any Play the
	// state has no name and its time counts from the Animator's creation.
	public class Animator : Behaviour
	{
		private string stateName = "";
		private float playTime = (float)Host.time;
		private float startNormalizedTime;

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			this.stateName = stateName;
			playTime = (float)Host.time;
			startNormalizedTime = normalizedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.stateName = stateName;
			info.normalizedTime = startNormalizedTime + (float)Host.time - playTime;
			return info;
		}
	}

	public class AudioClip : Object
	{
		// Blank clips are silent and last 0 seconds unless a length is given.
		public float length { get; set; }
	}

	// Playing lasts from Play until Stop or until clip.length seconds of game time have passed; a
	// clip of length 0 plays for the frame it started in. A disabled source or one on an inactive
	// object is not playing.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		private bool playing;
		private float playTime;

		public bool isPlaying
		{
			get
			{
				if (!playing || clip == null || !m_on)
					return false;
				return (float)Host.time - playTime <= clip.length;
			}
		}

		public void Play()
		{
			playing = true;
			playTime = (float)Host.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public void Play()
		{
		}

		public void Emit(int count)
		{
		}
	}
}
