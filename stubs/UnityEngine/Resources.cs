// Stand-in for Unity's Resources: reads src/Resources (copied beside the program) by path
// without extension: png/jpg as Texture2D, wav as AudioClip, txt as TextAsset; missing is null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				asset = Read(path);
				loaded[path] = asset;
			}
			// One cached asset per path, so asking another type gives null even beside a matching
			// file, unlike Unity.
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Read(string path)
		{
			string file = Path.Combine(folder, path);
			foreach (string ext in new[] { ".png", ".jpg" })
				if (File.Exists(file + ext))
				{
					Texture2D tex = new Texture2D(2, 2);
					tex.LoadImage(File.ReadAllBytes(file + ext));
					tex.name = Path.GetFileName(path);
					return tex;
				}
			if (File.Exists(file + ".wav")) return AudioClip.FromWav(Path.GetFileName(path), File.ReadAllBytes(file + ".wav"));
			if (File.Exists(file + ".txt")) return new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
			return null;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return new ResourceRequest { asset = Load<T>(path), progress = 1, isDone = true };
		}

		/// <summary>
		/// Unloads nothing, unlike Unity; the cache keeps every asset.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1, isDone = true }; }
	}
}
