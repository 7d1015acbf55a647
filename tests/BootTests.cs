using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootsToTheTitleMenu()
	{
		Boot();
		Assert.True(IsBoot("Menu_Title"));
		Assert.Contains("button Start", Screen());
	}
}
