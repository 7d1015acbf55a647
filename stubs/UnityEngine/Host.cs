// Stand-in only, not Unity API: the host's entry (runs frames, feeds input, quits, resets the world).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static bool IsQuit { get; private set; }

		static List<Component> LiveComponents()
		{
			var list = new List<Component>();
			foreach (GameObject g in GameObject.sLive) if (g.activeInHierarchy) list.AddRange(g.mComponents);
			return list;
		}

		// One frame: Start, physics, Update, coroutines, LateUpdate, end-of-frame destroys.
		public static void Frame(float step)
		{
			Time.Advance(step);
			StartPending();
			Physics.Step(Time.deltaTime);
			foreach (Component c in LiveComponents()) if (c.mStarted && c.Runs) c.Call("Update");
			Coroutine.Pass();
			StartPending();	// as in Unity, what came alive during Update starts before its first LateUpdate
			foreach (Component c in LiveComponents()) if (c.mStarted && c.Runs) c.Call("LateUpdate");
			Object.ProcessDestroys();
			Input.EndFrame();
		}

		static void StartPending()
		{
			foreach (Component c in LiveComponents()) {
				if (c.mStarted || !c.Runs) continue;
				c.mStarted = true;
				var routine = c.Call("Start") as IEnumerator;
				if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
			}
		}

		// Every live object, for the host's screen.
		public static GameObject[] Objects() { return GameObject.sLive.ToArray(); }

		public static void SetMouse(Vector3 screenPosition) { Input.sMouse = screenPosition; }

		public static void SetMouseButton(bool down)
		{
			if (down && !Input.sButton) Input.sDown = true;
			if (!down && Input.sButton) Input.sUp = true;
			Input.sButton = down;
		}

		public static void PressKey(KeyCode key) { Input.sKeys.Add(key); }

		public static void Quit()
		{
			if (IsQuit) return;
			foreach (GameObject g in GameObject.sLive.ToArray())
				foreach (Component c in g.mComponents.ToArray()) c.Call("OnApplicationQuit");
			IsQuit = true;
		}

		// A clean world for tests.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.sLive.ToArray())
				if (!g.mDestroyed && (object)g.mTransform.mParent == null) g.DestroyNow();
			GameObject.sLive.Clear();
			Object.ClearPending();
			Coroutine.Clear();
			Resources.ClearCache();
			Time.Reset();
			Input.sMouse = Vector3.zero;
			Input.sButton = false;
			Input.EndFrame();
			PlayerPrefs.Reload();
			IsQuit = false;
		}
	}
}
