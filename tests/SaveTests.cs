/*
 * Checks that SaveData stores each slot's progress in PlayerPrefs under keys starting with the
 * slot number and restores it into the game's statics, first through direct calls and then by
 * playing, saving and quitting through the menus. NextRun resets every static and rereads the same
 * prefs file, which acts as a relaunch.
 */
using UnityEngine;
using Xunit;

public class SaveTests : Run
{
    [Fact]
    public void FirstLaunchClearsTheSlotsAndASaveLoadsInTheNextRun()
    {
        // A leftover area in slot 1 is cleared by InitializeGameFiles, and an empty slot starts
        // with a max health of 3.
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

        // After NextRun the statics hold their first values again, so every value asserted below
        // came back through PlayerPrefs.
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
        // A deleted slot loads its defaults, with the guide index at 7 rather than 0.
        Assert.Equal((0, 0, 3, 7), (CarrotCounter.currentCarrots, GameManager.currentIndex, PlayerCombat.maxHealth, GuideProgression.savedMessageIndex));
        Assert.False(SaveData.CheckCarrotCollected(1, "Carrot_2D (4)"));

        SaveData.DeleteAllGameData();
        SaveData.InitializeGameFiles();
        SaveData.LoadGameData(2);
        Assert.Equal((3, 3), (PlayerCombat.health, PlayerCombat.maxHealth));
    }

    [Fact]
    public void ASlotPlayedSavedAndQuitInOneRunLoadsInTheNext()
    {
        InGame();
        Type("Vertical=1", "Horizontal=-1", "Vertical=-1", "Horizontal=1", "");
        TalkToGuide();
        for (int i = 0; i < 10; i++)
        {
            // For i from 0 to 9 this visits x = -22, -18, and so on up to 14 at z -20, one stop
            // per carrot, giving the ten collected carrots asserted later.
            Teleport(-22 + 4 * i, -20);
            Type("");
        }
        Type("");
        TalkToGuide();
        Teleport(10, 10);
        Type("Fire2", "", "Jump", "", "Cancel", "", "Fire2", "");
        Teleport(22, 10);
        Type("Fire1", "", "Cancel", "", "click PausedQuit", "Jump", "");
        Assert.Equal("TitleScreen", Scene);

        NextRun();
        Start("TitleScreen");
        // Clicking File1 loads the slot, so the statics are checked before two more steps open
        // Backyard, the slot's saved area 1.
        Type("", "click Begin", "click File1");
        Assert.Equal((5, 1, 10, 1), (CarrotCounter.currentCarrots, GameManager.currentIndex, SaveData.carrotsCollected[0], SaveData.cabbagesCollected[0]));
        Assert.Equal((true, true, false), (PlayerUnlocks.hasSmack, PlayerUnlocks.hasHighJump, PlayerUnlocks.hasCharge));
        Assert.Equal((4, 4, 9), (PlayerCombat.health, PlayerCombat.maxHealth, GuideProgression.savedMessageIndex));
        Type("", "");
        Assert.Equal("Backyard", Scene);
        Assert.Equal(1, ShopManager.instance.boughtItems[0]);
        Assert.True(SaveData.CheckCarrotCollected(0, "Carrot_2D (9)"));
    }
}
