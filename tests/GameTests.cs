using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void AShotAtTheNextBarrelLandsAndScores()
	{
		Play.Start();
		Play.ToGame();
		Assert.Equal("Score: 1\nBest: 0", Play.Score);
		Play.Run("press 635 400", "wait 0.2");
		Assert.Contains("sprite FireLine", Program.Show());
		Assert.Contains("barrel 1 (200.0, 250.0, -0.5) angle 19", Program.Show());
		Play.Run("release", "wait 1");
		Assert.Equal("Barrel2", Play.Bird.transform.parent.gameObject.name);
		Assert.Equal("Score: 2\nBest: 0", Play.Score);
		Assert.Equal(2, Play.Bird.Barrels);
	}
}
