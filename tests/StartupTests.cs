/*
 * Checks that Startup requests level 1 on its first frame, not when it is created.
 */
using UnityEngine;
using Xunit;

public class StartupTests
{
	[Fact]
	public void FirstFrameAsksForLevelOne()
	{
		Host.Reset();
		new GameObject("Startup").AddComponent<Startup>();
		Assert.Equal(-1, Host.levelRequested);
		Host.Frame();
		Assert.Equal(1, Host.levelRequested);
	}
}
