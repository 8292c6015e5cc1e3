// Stand-in for Unity's AudioSource: Play makes isPlaying true until the clip's length has passed
// (or for good when looping), until Stop or until the source is disabled. Nothing is heard; the
// host lists what plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float spatialBlend = 1;
		[System.NonSerialized]
		float playStart = -1;
		[System.NonSerialized]
		readonly List<KeyValuePair<AudioClip, float>> oneShots = new List<KeyValuePair<AudioClip, float>>();

		public bool isPlaying
		{
			get { return playStart >= 0 && clip != null && isActiveAndEnabled && (loop || Time.time < playStart + clip.length); }
		}

		public void Play()
		{
			if (isActiveAndEnabled) playStart = Time.time;
		}

		public void Stop() { playStart = -1; }

		public void PlayOneShot(AudioClip shot)
		{
			if (shot != null && isActiveAndEnabled) oneShots.Add(new KeyValuePair<AudioClip, float>(shot, Time.time + shot.length));
		}

		/// <summary>
		/// For the host: the clips this source is playing now.
		/// </summary>
		public IEnumerable<AudioClip> Playing()
		{
			if (isPlaying) yield return clip;
			foreach (var shot in oneShots)
				if (Time.time < shot.Value) yield return shot.Key;
		}

		internal override void Deactivated()
		{
			playStart = -1;
			oneShots.Clear();
		}
	}
}
