// Stand-in for Unity's WWW, for file:// addresses only (the scripts read downloaded files with
// it); anything else, like a missing file, gives no bytes.
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		readonly string path;

		public WWW(string url)
		{
			if (url.StartsWith("file://"))
			{
				path = "/" + url.Substring("file://".Length).TrimStart('/');
				if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			}
		}

		public bool isDone { get { return true; } }
		public byte[] bytes { get; private set; }

		/// <summary>
		/// The picture at the address; an unreadable one leaves the 8x8 texture a failed load gives.
		/// </summary>
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(8, 8);
				if (bytes != null) tex.LoadImage(bytes);
				return tex;
			}
		}

		public AudioClip GetAudioClip() { return bytes == null ? null : AudioClip.FromWav(Path.GetFileNameWithoutExtension(path), bytes); }
	}
}
