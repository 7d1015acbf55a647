// Stand-in for Unity (UnityEngine): Object (null semantics, name, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool mDestroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		// Destroy happens at the end of the frame once the delay (scaled time) has passed.
		struct Pending { public Object obj; public double due; }
		static List<Pending> sPending = new List<Pending>();

		public static void Destroy(Object obj, float t = 0f)
		{
			if (!IsNull(obj)) sPending.Add(new Pending { obj = obj, due = Time.sTime + t });
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject) ((GameObject)obj).DestroyNow();
			else if (obj is Component) ((Component)obj).DestroyNow();
			else obj.mDestroyed = true;
		}

		internal static void ProcessDestroys()
		{
			for (int i = 0; i < sPending.Count; ) {
				if (sPending[i].due > Time.sTime + 1e-5) { i++; continue; }
				Object o = sPending[i].obj;
				sPending.RemoveAt(i);
				DestroyImmediate(o);
			}
		}

		internal static void ClearPending() { sPending.Clear(); }

		// Deep copy of the hierarchy; references inside it are remapped to the copies.
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			return go == null ? Instantiate(original, Vector3.zero, Quaternion.identity) : Instantiate(original, go.mTransform.position, go.mTransform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			if (go == null && original is Component) go = ((Component)original).gameObject;
			if (go == null) return (Object)original.MemberwiseClone();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			GameObject copy = CloneTree(go, null, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2) {
				if (pairs[i] is Transform) continue;
				// Every instance field is copied, private and non-serialized ones included,
				// whereas Unity's Instantiate copies only serialized fields and leaves the others
				// at their defaults in the clone.
				foreach (FieldInfo f in FieldsOf(pairs[i].GetType()))
					f.SetValue(pairs[i + 1], CopyValue(f.GetValue(pairs[i]), map));
			}
			copy.name = go.name + "(Clone)";
			copy.mTransform.mPos = position;
			copy.mTransform.mRot = rotation;
			copy.SyncTree();
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			var g = new GameObject(src.name, false);
			g.layer = src.layer;
			g.tag = src.tag;
			g.mActiveSelf = src.mActiveSelf;
			map[src] = g;
			Transform st = src.mTransform, t = g.mTransform;
			t.mPos = st.mPos; t.mRot = st.mRot; t.mScale = st.mScale;
			t.mParent = parent;
			if ((object)parent != null) parent.mChildren.Add(t);
			foreach (Component c in src.mComponents) {
				Component n = c is Transform ? t : (Component)Activator.CreateInstance(c.GetType(), true);
				if (n != t) { n.mGameObject = g; g.mComponents.Add(n); }
				map[c] = n;
				pairs.Add(c); pairs.Add(n);
			}
			foreach (Transform child in st.mChildren) CloneTree(child.mGameObject, t, map, pairs);
			return g;
		}

		static Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();

		static List<FieldInfo> FieldsOf(Type type)
		{
			List<FieldInfo> list;
			if (sFields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return sFields[type] = list;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
			object done;
			if (!t.IsValueType && map.TryGetValue(v, out done)) return done;
			if (v is Object) return v;
			if (t.IsArray) {
				var a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object item in (IList)v) n.Add(CopyValue(item, map));
				return n;
			}
			if ((t.Attributes & TypeAttributes.Serializable) == 0 || (t.Namespace != null && t.Namespace.StartsWith("System"))) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[v] = copy;
			foreach (FieldInfo f in FieldsOf(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}
	}
}
