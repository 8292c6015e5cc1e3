// Stand-in for Unity's WWW, for file:// addresses only (the scripts read downloaded files with
// it). A load is under way until it is waited for (isDone, or a coroutine yielding it) or a frame
// has passed; until then, as after a failed load (an error, such as a missing file), it has no
// bytes and its texture is the 8x8 one a failed load gives.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string path;
		readonly byte[] data;
		readonly int frame = Time.frameCount;
		bool waited;

		public WWW(string url)
		{
			if (url.StartsWith("file://"))
			{
				path = "/" + url.Substring("file://".Length).TrimStart('/');
				if (File.Exists(path)) data = File.ReadAllBytes(path);
			}
		}

		bool finished { get { return waited || Time.frameCount > frame; } }

		public bool isDone { get { waited = true; return true; } }
		public byte[] bytes { get { return finished && data != null ? data : new byte[0]; } }
		public string error { get { return finished && data == null ? "couldn't read " + path : null; } }

		/// <summary>
		/// The picture at the address, or the 8x8 texture.
		/// </summary>
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(8, 8);
				if (bytes.Length > 0) tex.LoadImage(bytes);
				return tex;
			}
		}

		public AudioClip GetAudioClip() { return bytes.Length == 0 ? null : AudioClip.FromWav(Path.GetFileNameWithoutExtension(path), bytes); }

		public void Dispose() { }
	}
}
