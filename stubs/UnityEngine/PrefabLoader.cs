// Stand-in for Unity (UnityEngine): the prefab file reader behind Resources.Load (not Unity API; format in DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace UnityEngine
{
	internal sealed class PrefabLoader
	{
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		readonly string mFile;
		GameObject mRoot;
		readonly List<KeyValuePair<Component, XElement>> mComponents = new List<KeyValuePair<Component, XElement>>();

		PrefabLoader(string file) { mFile = file; }

		// Builds the asset; the cache gets the root before references are set, so a file may name itself.
		internal static GameObject Load(string file, Action<GameObject> cache)
		{
			PrefabLoader loader = new PrefabLoader(file);
			XElement root = XDocument.Load(file, LoadOptions.SetLineInfo).Root;
			if (root.Name.LocalName != "GameObject") throw loader.Error(root, "the root element must be a GameObject");
			loader.mRoot = loader.Make(root, null);
			cache(loader.mRoot);
			foreach (KeyValuePair<Component, XElement> c in loader.mComponents) loader.Apply(c.Key, c.Value);
			return loader.mRoot;
		}

		// The object Resources.Load returns for a type: the GameObject, its Transform or a component.
		internal static Object Pick(GameObject go, Type type)
		{
			if (type.IsAssignableFrom(typeof(GameObject))) return go;
			if (type == typeof(Component) || type == typeof(Transform)) return go.transform;
			return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		GameObject Make(XElement e, Transform parent)
		{
			GameObject go = GameObject.CreateAsset(Attr(e, "name") ?? (parent == null ? Path.GetFileNameWithoutExtension(mFile) : "GameObject"));
			Transform t = go.transform;
			if (parent != null) t.parent = parent;
			t.localPosition = Attr(e, "position") == null ? Vector3.zero : (Vector3)Value(Attr(e, "position"), typeof(Vector3), e);
			t.localRotation = Attr(e, "rotation") == null ? Quaternion.identity : Quaternion.Euler((Vector3)Value(Attr(e, "rotation"), typeof(Vector3), e));
			t.localScale = Attr(e, "scale") == null ? Vector3.one : (Vector3)Value(Attr(e, "scale"), typeof(Vector3), e);
			if (Attr(e, "layer") != null) go.layer = int.Parse(Attr(e, "layer"), CultureInfo.InvariantCulture);
			if (Attr(e, "tag") != null) go.tag = Attr(e, "tag");
			List<Component> mine = new List<Component>();
			foreach (XElement c in e.Elements())
			{
				if (c.Name.LocalName == "GameObject") { Make(c, t); continue; }
				Type type = FindType(c.Name.LocalName);
				if (type == null || !typeof(Component).IsAssignableFrom(type)) throw Error(c, "no component type " + c.Name.LocalName);
				// A component already there and not from this file (the Transform, a RequireComponent one) is reused.
				Component comp = go.GetComponent(type);
				if (comp == null || comp.GetType() != type || mine.Contains(comp)) comp = go.AddComponentAsset(type);
				mine.Add(comp);
				mComponents.Add(new KeyValuePair<Component, XElement>(comp, c));
			}
			if (Attr(e, "active") != null) go.SetActive(bool.Parse(Attr(e, "active")));
			return go;
		}

		static string Attr(XElement e, string name)
		{
			XAttribute a = e.Attribute(name);
			return a == null ? null : a.Value;
		}

		// Attributes and child elements set the fields or properties of the same name.
		void Apply(object target, XElement e)
		{
			foreach (XAttribute a in e.Attributes())
			{
				if (a.IsNamespaceDeclaration) continue;
				MemberInfo m = FindMember(target.GetType(), a.Name.LocalName, e);
				Set(m, target, Value(a.Value, MemberType(m), e));
			}
			foreach (XElement c in e.Elements())
			{
				MemberInfo m = FindMember(target.GetType(), c.Name.LocalName, c);
				Set(m, target, Build(c, MemberType(m)));
			}
		}

		object Build(XElement e, Type t)
		{
			Type item = ItemType(t);
			if (item != null)
			{
				List<object> items = new List<object>();
				foreach (XElement c in e.Elements()) items.Add(Build(c, item));
				return Collection(t, item, items);
			}
			if (IsSimple(t)) return Value(e.Value, t, e);
			object o = Activator.CreateInstance(t, true);
			Apply(o, e);
			return o;
		}

		object Value(string s, Type t, XElement e)
		{
			try
			{
				Type item = ItemType(t);
				if (item != null)
				{
					List<object> items = new List<object>();
					if (s.Trim().Length > 0) foreach (string p in s.Split(';')) items.Add(Value(p, item, e));
					return Collection(t, item, items);
				}
				if (t == typeof(string)) return s;
				s = s.Trim();
				if (t.IsEnum) return Enum.Parse(t, s, true);
				if (typeof(Object).IsAssignableFrom(t)) return Reference(s, t);
				if (t == typeof(LayerMask)) { LayerMask mask = int.Parse(s, CultureInfo.InvariantCulture); return mask; }
				if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
				{
					string[] p = s.Split(',');
					float[] f = new float[4];
					for (int i = 0; i < p.Length; i++) f[i] = float.Parse(p[i], CultureInfo.InvariantCulture);
					if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
					if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
					return new Color(f[0], f[1], f[2], p.Length > 3 ? f[3] : 1f);
				}
				return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
			}
			catch (InvalidDataException) { throw; }
			catch (Exception x) { throw Error(e, "\"" + s + "\" is no " + t.Name + " (" + x.Message + ")"); }
		}

		// "Anchor/Start" or "." inside this file, "@Path" another resource.
		Object Reference(string s, Type t)
		{
			if (s.Length == 0) return null;
			Object o;
			if (s[0] == '@') o = Resources.Load(s.Substring(1), t);
			else
			{
				Transform found = s == "." ? mRoot.transform : mRoot.transform.Find(s);
				o = found == null ? null : Pick(found.gameObject, t);
			}
			if (o == null) throw new InvalidDataException(mFile + ": no " + t.Name + " at \"" + s + "\"");
			return o;
		}

		static bool IsSimple(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.Namespace == "UnityEngine" || typeof(Object).IsAssignableFrom(t);
		}

		static Type ItemType(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static object Collection(Type t, Type item, List<object> items)
		{
			IList list = t.IsArray ? Array.CreateInstance(item, items.Count) : (IList)Activator.CreateInstance(t);
			for (int i = 0; i < items.Count; i++)
			{
				if (t.IsArray) list[i] = items[i];
				else list.Add(items[i]);
			}
			return list;
		}

		MemberInfo FindMember(Type type, string name, XElement e)
		{
			foreach (StringComparison cmp in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
				for (Type c = type; c != null; c = c.BaseType)
				{
					foreach (FieldInfo f in c.GetFields(FLAGS)) if (string.Equals(f.Name, name, cmp)) return f;
					foreach (PropertyInfo p in c.GetProperties(FLAGS)) if (p.CanWrite && p.GetIndexParameters().Length == 0 && string.Equals(p.Name, name, cmp)) return p;
				}
			throw Error(e, type.Name + " has no field " + name);
		}

		static Type MemberType(MemberInfo m)
		{
			FieldInfo f = m as FieldInfo;
			return f != null ? f.FieldType : ((PropertyInfo)m).PropertyType;
		}

		static void Set(MemberInfo m, object target, object value)
		{
			FieldInfo f = m as FieldInfo;
			if (f != null) f.SetValue(target, value);
			else ((PropertyInfo)m).SetValue(target, value);
		}

		// UnityEngine types, then global types of the stand-ins and of the game ("Outer.Inner" for nested ones).
		internal static Type FindType(string name)
		{
			Type t;
			if (sTypes.TryGetValue(name, out t)) return t;
			Assembly stubs = typeof(PrefabLoader).Assembly;
			Assembly game = null;
			try { game = Assembly.Load("Game"); } catch (IOException) { }
			foreach (string n in new[] { name, name.Replace('.', '+') })
			{
				t = stubs.GetType("UnityEngine." + n) ?? stubs.GetType(n) ?? (game == null ? null : game.GetType(n));
				if (t != null) break;
			}
			if (t != null) sTypes[name] = t;
			return t;
		}

		InvalidDataException Error(XElement e, string message)
		{
			return new InvalidDataException(mFile + " line " + ((IXmlLineInfo)e).LineNumber + " <" + e.Name.LocalName + ">: " + message);
		}
	}
}
