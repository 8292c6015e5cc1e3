// Stand-in for Unity's AudioClip: a sound's name and length, read from a WAV header.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>
		/// The length is the data chunk's size over the byte rate; anything unreadable is 0 s.
		/// </summary>
		internal static AudioClip FromWav(string name, byte[] bytes)
		{
			AudioClip clip = new AudioClip { name = name };
			if (bytes.Length < 44) return clip;
			int byteRate = BitConverter.ToInt32(bytes, 28);
			for (int pos = 12; pos + 8 <= bytes.Length; )
			{
				string id = System.Text.Encoding.ASCII.GetString(bytes, pos, 4);
				int size = BitConverter.ToInt32(bytes, pos + 4);
				if (id == "data")
				{
					clip.length = byteRate > 0 ? size / (float)byteRate : 0;
					break;
				}
				pos += 8 + size;
			}
			return clip;
		}
	}
}
