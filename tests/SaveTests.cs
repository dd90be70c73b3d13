using UnityEngine;
using Xunit;

public class SaveTests : Run
{
    [Fact]
    public void FirstLaunchClearsTheSlotsAndASaveLoadsInTheNextRun()
    {
        PlayerPrefs.SetInt("1area", 1);
        SaveData.InitializeGameFiles();
        Assert.Equal(0, PlayerPrefs.GetInt("1area"));
        Assert.Equal(3, PlayerPrefs.GetInt("2maxHealth"));

        SaveData.LoadGameData(1);
        SaveData.initCarrotBuffer();
        CarrotCounter.currentCarrots = 7;
        GameManager.currentIndex = 1;
        PlayerUnlocks.hasSmack = true;
        PlayerCombat.maxHealth = 4;
        PlayerCombat.health = 2;
        GuideProgression.savedMessageIndex = 9;
        SaveData.CollectCarrot(1, "Carrot_2D (4)");
        SaveData.IncCabbage(1);
        SaveData.SaveGameData();

        NextRun();
        SaveData.InitializeGameFiles();
        SaveData.LoadGameData(1);
        Assert.Equal(7, CarrotCounter.currentCarrots);
        Assert.Equal(1, GameManager.currentIndex);
        Assert.True(PlayerUnlocks.hasSmack);
        Assert.False(PlayerUnlocks.hasHighJump);
        Assert.Equal((2, 4), (PlayerCombat.health, PlayerCombat.maxHealth));
        Assert.Equal(9, GuideProgression.savedMessageIndex);
        Assert.Equal(1, SaveData.GetCurrMapCarrots(1));
        Assert.Equal(1, SaveData.GetCurrMapCabbage(1));
        Assert.True(SaveData.CheckCarrotCollected(1, "Carrot_2D (4)"));
        Assert.Equal(1, SaveData.GetGameTotalCarrots(1));

        SaveData.DeleteGameData(1);
        SaveData.LoadGameData(1);
        Assert.Equal((0, 0, 3, 7), (CarrotCounter.currentCarrots, GameManager.currentIndex, PlayerCombat.maxHealth, GuideProgression.savedMessageIndex));
        Assert.False(SaveData.CheckCarrotCollected(1, "Carrot_2D (4)"));
    }
}
