using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootsToTheTitleMenu()
	{
		Player.Boot();
		Wait(0.2f);
		// The camera follows its default target from where its prefab puts it.
		Assert.Equal(new Vector3(0f, 1.8f, -10f), CameraController.GetInstance().transform.position);
		Wait(3);
		Assert.Equal(Game.Scene.TITLE, SceneManager.GetCurrentScene());
		Assert.True(IsBoot("Menu_Title"));
		Assert.Contains("button Start", Screen());
	}
}
