/*
 * Checks the default prefs values, that setters add to what is stored, and that the values survive
 * a Restart on the same save folder.
 */
using Xunit;

public class SavedProgressTests : Play
{
    [Fact]
    public void PrefsAddToStoredValuesHaveDefaultsAndSurviveARestart()
    {
        Assert.Equal(3, PrefsManager.getGrenadesAmount());
        Assert.Equal(0, PrefsManager.getLevelsStars(0));
        Assert.Equal("Null", PrefsManager.getLevelCompleteStatus(0));
        PrefsManager.setTotalCash(-200);
        PrefsManager.setGrenadesAmount(2);
        PrefsManager.setLevelCompleteStatus(0, PrefsManager.completed);

        Restart();
        // Cash shows -200 added to the starting 5000, giving 4800. Grenades show 2 added to the
        // default 3, giving 5.
        Assert.Equal(4800, PrefsManager.getTotalCash());
        Assert.Equal(5, PrefsManager.getGrenadesAmount());
        Assert.Equal(PrefsManager.completed, PrefsManager.getLevelCompleteStatus(0));
    }
}
