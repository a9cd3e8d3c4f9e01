using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SavedProgressTests
{
    [Fact]
    public void PrefsAddToStoredValuesHaveDefaultsAndSurviveARestart()
    {
        string save = Directory.CreateTempSubdirectory("game-test").FullName;
        Application.persistentDataPath = save;
        Assert.Equal(1, PrefsManager.getSelectedGun());
        Assert.Equal(0, PrefsManager.getSelectedSecondary());
        Assert.Equal(3, PrefsManager.getGrenadesAmount());
        Assert.Equal(0, PrefsManager.getLevelsStars(0));
        Assert.Equal("Null", PrefsManager.getLevelCompleteStatus(0));

        PrefsManager.setTotalCash(5000);
        PrefsManager.setTotalCash(-200);
        PrefsManager.setGrenadesAmount(2);
        PrefsManager.setLevelCompleteStatus(0, PrefsManager.completed);

        Application.persistentDataPath = save;
        Assert.Equal(4800, PrefsManager.getTotalCash());
        Assert.Equal(5, PrefsManager.getGrenadesAmount());
        Assert.Equal(PrefsManager.completed, PrefsManager.getLevelCompleteStatus(0));
        Directory.Delete(save, true);
    }
}
