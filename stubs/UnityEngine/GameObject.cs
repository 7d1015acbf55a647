// Stand-in for Unity (UnityEngine): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static List<GameObject> sLive = new List<GameObject>();
		internal bool isAsset;
		internal bool mActiveSelf = true;
		internal Transform mTransform;
		internal List<Component> mComponents = new List<Component>();
		/// <summary>
		/// A plain field that takes any int; Unity's layer setter rejects values outside 0 to 31.
		/// </summary>
		public int layer;
		/// <summary>
		/// A plain field, so any string can be set; Unity's tag setter rejects tags that are not
		/// defined.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (!asset) sLive.Add(this);
		}

		internal static GameObject CreateAsset(string name) { return new GameObject(name, true); }

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy
		{
			get { return mActiveSelf && ((object)mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			mActiveSelf = value;
			SyncTree();
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in Tree(false)) g.mActiveSelf = state;
			SyncTree();
		}

		// This object and its descendants, depth first (only active ones if activeOnly).
		internal List<GameObject> Tree(bool activeOnly)
		{
			var list = new List<GameObject>();
			Collect(list, activeOnly);
			return list;
		}

		void Collect(List<GameObject> list, bool activeOnly)
		{
			if (activeOnly && !activeInHierarchy) return;
			list.Add(this);
			foreach (Transform c in mTransform.mChildren) c.mGameObject.Collect(list, activeOnly);
		}

		// Brings life-cycle state in line with activity: Awake, OnEnable, OnDisable; stops coroutines of inactive objects.
		internal void SyncTree()
		{
			if (isAsset || mDestroyed) return;
			if (!activeInHierarchy) Coroutine.StopOwnedBy(this);
			foreach (Component c in mComponents.ToArray()) c.Sync();
			foreach (Transform c in mTransform.mChildren.ToArray()) c.mGameObject.SyncTree();
		}

		internal void DestroyNow()
		{
			if (mDestroyed) return;
			List<GameObject> all = Tree(false);
			foreach (GameObject g in all)
				foreach (Component c in g.mComponents.ToArray())
					if (c.mOnEnabled) { c.mOnEnabled = false; c.Call("OnDisable"); }
			foreach (GameObject g in all)
				foreach (Component c in g.mComponents.ToArray()) {
					if (c.mAwoken && !c.mDestroyed) c.Call("OnDestroy");
					c.mDestroyed = true;
				}
			foreach (GameObject g in all) { g.mDestroyed = true; sLive.Remove(g); }
			if ((object)mTransform.mParent != null) mTransform.mParent.mChildren.Remove(mTransform);
			mTransform.mParent = null;
		}

		/// <summary>
		/// As in Component, the constraint rules out interface types, which Unity's
		/// GetComponent&lt;T&gt; accepts.
		/// </summary>
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in mComponents) if (c is T) list.Add((T)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (GameObject g in Tree(true)) {
				T c = g.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject g in Tree(true))
				foreach (Component c in g.mComponents) if (c is T) list.Add((T)c);
			return list.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = AddComponentAsset(type);
			c.Sync();
			return c;
		}

		internal Component AddComponentAsset(Type type)
		{
			if (type == typeof(Transform)) return mTransform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(methodName, value, options, new List<GameObject> { this });
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(methodName, value, options, Tree(true));
		}

		// Messages go to every component of active objects, private methods too.
		static void Deliver(string methodName, object value, SendMessageOptions options, List<GameObject> targets)
		{
			bool got = false;
			foreach (GameObject g in targets) {
				if (g.mDestroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.mComponents.ToArray()) got |= c.Receive(methodName, value);
			}
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Any tag is accepted here and one that no object has gives null; Unity throws a
		/// UnityException for a tag not defined in the tag manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in sLive) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}
}
