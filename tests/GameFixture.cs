using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Every test boots the game from its GameInitializer prefab in a clean world with its own PlayerPrefs file,
// and drives it as the player does. The game's statics make parallel runs unsafe: one collection runs them in turn.
[CollectionDefinition("Game", DisableParallelization = true)]
public class GameCollection { }

[Collection("Game")]
public abstract class GameTest : IDisposable
{
	protected readonly string mPrefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", mPrefs);
		Host.Reset();
		ResetStatics();
	}

	// A new run of the program: the game's static fields go back to their values before the first boot.
	static readonly (FieldInfo, object)[] sStatics = typeof(SceneManager).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	static void ResetStatics()
	{
		foreach (var (f, v) in sStatics) f.SetValue(null, v);
	}

	// Boots to the title with the menu up.
	protected void Boot()
	{
		Player.Boot();
		Player.Wait(3);
		Assert.Equal(Game.Scene.TITLE, SceneManager.GetCurrentScene());
	}

	protected static void Wait(float iSeconds) { Player.Wait(iSeconds); }

	protected static void Tap(string iName) { Assert.True(Player.TapButton(iName), "no visible button " + iName); }

	protected static bool IsBoot(string iMenu)
	{
		return Player.Menus().Any(m => m.name == iMenu);
	}

	protected static string Screen() { return Player.Screen_(); }

	public void Dispose()
	{
		Host.Reset();
		File.Delete(mPrefs);
	}
}
