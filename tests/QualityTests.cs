/*
 * Checks how the game rates the device on start. The rated level is saved under iQualityLevel,
 * applied to QualitySettings, and the menu then loads. A setup action passed to Game.Start changes
 * device values or saved prefs, and the assertions rely on that change being in effect when rating
 * runs.
 */
using UnityEngine;
using Xunit;

public class QualityTests
{
    [Fact]
    public void StartRatesTheDeviceSavesAppliesAndLoadsMenu()
    {
        string sScreen = Game.Start();

        // An untouched device is expected to rate as level 2, and that value must appear both
        // saved and applied.
        Assert.Equal(2, PlayerPrefs.GetInt("iQualityLevel", -1));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Contains("PlayRoom1", sScreen);
    }

    [Theory]
    [InlineData(-1, 10, 2, 128, 0)]   // unknown fill rate, weak shader, few cores, little memory
    [InlineData(-1, 20, 4, 256, 1)]   // unknown fill rate rated from shader level and cores
    [InlineData(2000, 30, 8, 2048, 0)] // a known fill rate is used as it is
    public void WeakerDevicesGetALowerLevel(int iFillRate, int iShader, int iCores, int iMemory, int iExpected)
    {
        // Each row is expected to rate below the default level 2.
        Game.Start(() =>
        {
            SystemInfo.graphicsPixelFillrate = iFillRate;
            SystemInfo.graphicsShaderLevel = iShader;
            SystemInfo.processorCount = iCores;
            SystemInfo.graphicsMemorySize = iMemory;
        });

        Assert.Equal(iExpected, PlayerPrefs.GetInt("iQualityLevel", -1));
        Assert.Equal(iExpected, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void ASavedLevelIsReused()
    {
        // A stored level takes priority over rating, so 1 comes back even though the untouched
        // device rates as 2.
        Game.Start(() => PlayerPrefs.SetInt("iQualityLevel", 1));

        Assert.Equal(1, PlayerPrefs.GetInt("iQualityLevel", -1));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
    }
}
