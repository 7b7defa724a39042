/*
 * Checks that clicking play on the menu opens the level map and hides the best-result text.
 */
using Xunit;

public class HostTests : GameTest
{
    [Fact]
    public void PlayLoadsTheMapFromTheMenu()
    {
        Assert.Equal("Best: 0", Text("bestResultText"));
        Do("click playButton", "wait 1");
        Assert.True(Shown("level44"));
        Assert.False(Shown("bestResultText"));
    }
}
