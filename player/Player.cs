// The start: a console host that does Unity's part. It loads the boot prefab, runs frames at a fixed step
// and takes typed commands from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player
{
	public const float STEP = 1.0f / 30.0f;

	public static void Boot()
	{
		GameObject aBoot = (GameObject)Resources.Load("GameInitializer", typeof(GameObject));
		UnityEngine.Object.Instantiate(aBoot);
	}

	public static void Wait(float iSeconds)
	{
		for (float t = 0; t < iSeconds - 0.0001f && !Host.IsQuit; t += STEP) Host.Frame(STEP);
	}

	public static void Press(float iX, float iY)
	{
		Host.SetMouse(new Vector3(iX, iY, 0));
		Host.SetMouseButton(true);
		Host.Frame(STEP);
	}

	public static void Move(float iX, float iY)
	{
		Host.SetMouse(new Vector3(iX, iY, 0));
		Host.Frame(STEP);
	}

	// The release frame, then one with no touch, as between any two real touches (a slider samples until then).
	public static void Release()
	{
		Host.SetMouseButton(false);
		Host.Frame(STEP);
		Host.Frame(STEP);
	}

	public static void Tap(float iX, float iY)
	{
		Press(iX, iY);
		Release();
	}

	// The visible UI buttons: objects on the UI layer under a booted menu, with a button that is not hidden,
	// that a touch at their own screen point reaches.
	public static GameObject[] Buttons()
	{
		return Host.Objects().Where(o => o.activeInHierarchy && o.layer == (int)Game.Layer.UI
			&& o.GetComponent<ELEZ_ButtonAction>() != null && !IsHidden(o) && Menu(o) is ELEZ_Menu m && m.IsBoot() && IsReached(o)).ToArray();
	}

	// The booted menus on screen.
	public static ELEZ_Menu[] Menus()
	{
		return Host.Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<ELEZ_Menu>()).Where(m => m != null && m.IsBoot()).ToArray();
	}

	static bool IsReached(GameObject iObject)
	{
		RaycastHit aHit;
		if (!IsOnScreen(iObject)) return false;
		Ray aRay = UIManager.instance.rayCamera.ScreenPointToRay(ScreenPoint(iObject));
		return Physics.Raycast(aRay, out aHit, float.PositiveInfinity, 1 << (int)Game.Layer.UI) && aHit.collider.gameObject == iObject;
	}

	// Off-screen parts (help pages slid aside, credits not yet scrolled in) are not shown.
	static bool IsOnScreen(GameObject iObject)
	{
		Vector2 p = ScreenPoint(iObject);
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	// A button by its name, or by "Parent/Name" where names repeat (BGM/On, SE/On).
	static bool IsNamed(GameObject iObject, string iName)
	{
		return iObject.name == iName || (iObject.transform.parent != null && iObject.transform.parent.name + "/" + iObject.name == iName);
	}

	static bool IsHidden(GameObject iObject)
	{
		UIButton aButton = iObject.GetComponent<UIButton>();
		Collider aCollider = iObject.GetComponent<Collider>();
		return (aButton != null && aButton.IsHidden()) || aCollider == null || !aCollider.enabled;
	}

	static ELEZ_Menu Menu(GameObject iObject) { return iObject.transform.GetComponentInParent<ELEZ_Menu>(); }

	// The screen point of a UI object, seen through the UI camera.
	public static Vector2 ScreenPoint(GameObject iObject)
	{
		Vector3 v = UIManager.instance.rayCamera.WorldToViewportPoint(iObject.transform.position);
		return new Vector2(v.x * Screen.width, v.y * Screen.height);
	}

	public static bool TapButton(string iName)
	{
		GameObject aButton = Buttons().FirstOrDefault(o => IsNamed(o, iName));
		if (aButton == null) return false;
		Vector2 p = ScreenPoint(aButton);
		Tap(p.x, p.y);
		return true;
	}

	public static string Screen_()
	{
		var s = new System.Text.StringBuilder();
		s.AppendLine("scene: " + SceneManager.GetCurrentScene());
		GameObject[] aButtons = Buttons();
		foreach (UI_Loading l in Host.Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UI_Loading>()).Where(l => l != null))
		{
			s.AppendLine("loading screen");
			Texts(s, l.gameObject, null);
		}
		foreach (ELEZ_Menu m in Menus())
		{
			s.AppendLine("menu " + m.name);
			Texts(s, m.gameObject, m);
			foreach (ELEZ_Gauge g in m.GetComponentsInChildren<ELEZ_Gauge>())
				if (Menu(g.gameObject) == m && g.GetLength(1f) > 0f)
					s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  gauge {0}: {1:0.00}", g.name, (g.GetEnd() - g.GetStart()).x / g.GetLength(1f)));
			foreach (GameObject b in aButtons.Where(b => Menu(b) == m))
			{
				Vector2 p = ScreenPoint(b);
				string aName = aButtons.Count(c => c.name == b.name) > 1 && b.transform.parent != null ? b.transform.parent.name + "/" + b.name : b.name;
				s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  button {0} at {1:0},{2:0}", aName, p.x, p.y));
			}
		}
		s.Append("coins: " + Coin.Get());
		return s.ToString();
	}

	// The visible texts under iRoot that belong to iMenu (null: to no menu).
	static void Texts(System.Text.StringBuilder s, GameObject iRoot, ELEZ_Menu iMenu)
	{
		foreach (SpriteText t in iRoot.GetComponentsInChildren<SpriteText>())
			if (!t.IsHidden() && !string.IsNullOrEmpty(t.Text) && IsOnScreen(t.gameObject) && Menu(t.gameObject) == iMenu)
				s.AppendLine("  text " + t.name + ": " + t.Text.Replace("\n", " / "));
	}

	// Runs one typed command; false when the run ends.
	public static bool Command(string iLine)
	{
		string[] a = iLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0 || a[0].StartsWith("#")) return true;
		Func<int, float> f = i => float.Parse(a[i], CultureInfo.InvariantCulture);
		switch (a[0])
		{
		case "wait": Wait(f(1)); break;
		case "tap":
			if (a.Length == 3 && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _)) Tap(f(1), f(2));
			else if (a.Length >= 2 && !TapButton(a[1])) Console.WriteLine("no visible button " + a[1]);
			break;
		case "press": Press(f(1), f(2)); break;
		case "move": Move(f(1), f(2)); break;
		case "release": Release(); break;
		case "key":
			if (a.Length >= 2 && a[1] == "escape") { Host.PressKey(KeyCode.Escape); Host.Frame(STEP); }
			break;
		case "screen": Console.WriteLine(Screen_()); break;
		case "quit": return false;
		default: Console.WriteLine("unknown command: " + a[0]); break;
		}
		return !Host.IsQuit;
	}

	public static void Main()
	{
		Boot();
		Wait(3);
		string aLine;
		while (!Host.IsQuit && (aLine = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + aLine);
			if (!Command(aLine)) break;
		}
		if (!Host.IsQuit) Host.Quit();
	}
}
