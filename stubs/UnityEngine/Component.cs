// Stand-in for Unity (UnityEngine): Component, Behaviour, MonoBehaviour and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;
		internal bool mAwoken, mStarted, mOnEnabled;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.mTransform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		/// <summary>
		/// The Component constraint rules out interface types, which Unity's GetComponent&lt;T&gt;
		/// also accepts.
		/// </summary>
		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(); }

		/// <summary>
		/// Inactive objects are searched as well here, while Unity's GetComponentInParent by
		/// default returns only components on active game objects.
		/// </summary>
		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { mGameObject.BroadcastMessage(methodName, null, options); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal virtual bool IsOn { get { return true; } }
		internal bool Runs { get { return !mDestroyed && mAwoken && IsOn && mGameObject.activeInHierarchy; } }

		// Awake once the object is first active, then OnEnable/OnDisable as activity and enabled change.
		internal void Sync()
		{
			if (mDestroyed || mGameObject.isAsset) return;
			if (!mGameObject.activeInHierarchy) {
				if (mOnEnabled) { mOnEnabled = false; Call("OnDisable"); }
				return;
			}
			if (!mAwoken) {
				mAwoken = true;
				Call("Awake");
				if (mDestroyed || !mGameObject.activeInHierarchy) return;
			}
			if (IsOn != mOnEnabled) {
				mOnEnabled = IsOn;
				Call(mOnEnabled ? "OnEnable" : "OnDisable");
			}
		}

		internal void DestroyNow()
		{
			if (this is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			if (mOnEnabled) { mOnEnabled = false; Call("OnDisable"); }
			if (mAwoken) Call("OnDestroy");
			mDestroyed = true;
			mGameObject.mComponents.Remove(this);
		}

		static Dictionary<(Type, string, int), MethodInfo> sMethods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Find(Type type, string name, int args)
		{
			var key = (type, name, args);
			MethodInfo m;
			if (sMethods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length == args) { m = mi; break; }
			return sMethods[key] = m;
		}

		// Calls a message method by name (any access level); exceptions are logged as in Unity.
		internal object Call(string name, params object[] args)
		{
			MethodInfo m = Find(GetType(), name, args.Length);
			return m == null ? null : Run(m, args);
		}

		object Run(MethodInfo m, object[] args)
		{
			try { return m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
			catch (ArgumentException e) { Debug.LogError(m.Name + ": " + e.Message); }
			return null;
		}

		// SendMessage: a one-parameter method gets the value, else a method without parameters is called.
		internal bool Receive(string name, object value)
		{
			MethodInfo m = value != null ? Find(GetType(), name, 1) ?? Find(GetType(), name, 0) : Find(GetType(), name, 0) ?? Find(GetType(), name, 1);
			if (m == null) return false;
			if (m.GetParameters().Length == 0) { Run(m, new object[0]); return true; }
			Type p = m.GetParameters()[0].ParameterType;
			Run(m, new object[] { value == null && p.IsValueType ? Activator.CreateInstance(p) : value });
			return true;
		}
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; Sync(); } }
		internal override bool IsOn { get { return mEnabled; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only the one-type form exists here; Unity's RequireComponent also has constructors for
		/// two or three types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
