// Stand-in for Unity (UnityEngine): Resources, prefabs read from <app>/Resources/<path>.xml.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> sCache = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		public static Object Load(string path, Type type)
		{
			GameObject go;
			if (!sCache.TryGetValue(path, out go))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
				if (!File.Exists(file)) return null;
				try { go = PrefabLoader.Load(file, root => sCache[path] = root); }
				catch { sCache.Remove(path); throw; }
			}
			return PrefabLoader.Pick(go, type);
		}

		// Loaded prefabs stay cached (they are the same objects on every Load), so there is nothing to free.
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		internal static void ClearCache()
		{
			sCache.Clear();
		}
	}
}
