/*
 * Checks that starting through the splash sends the host a 9004 Start event with null data and
 * loads Main.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashToMainTellsTheHostItIsReady()
    {
        Host.StartMain();

        Assert.Contains(("9004", "Start", (string)null), AndroidJavaClass.hostEvents);
        Assert.Contains("scene: load Main", Host.Lines);
    }
}
