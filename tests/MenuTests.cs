/*
 * Drives the in-game menus, NPC prompts, message box, shop and carrot counter through scripted
 * steps and checks what they leave behind. Each test starts with InGame, sometimes with saved
 * values, then passes Type a sequence of steps such as "Cancel", "Vertical=-1", "click
 * PausedResume", a number or a blank. Results are read from objects found by name, from static
 * fields such as GameManager.gamePaused and CarrotCounter.currentCarrots, and from PlayerPrefs.
 * Several tests set carrots, health or unlocks directly between steps to reach a case quickly. The
 * same Teleport points recur across tests: a carrot at (-22, -20), NPCs, an enemy and the shop at
 * (10, 10).
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Run
{
    /// <summary>
    /// Fetched anew through getInstance on each use, so it follows whatever instance is current
    /// after a scene change.
    /// </summary>
    private static MesgBox Box => MesgBox.getInstance();

    /// <summary>
    /// Reads currentValue of the i-th NumberCounter on the named row, and the totals rows are
    /// checked as pairs of these.
    /// </summary>
    private static int Counted(string row, int i) => Find(row).GetComponents<NumberCounter>()[i].currentValue;

    [Fact]
    public void CancelSlidesThePauseMenuInAndResumeOrCancelSlidesItOut()
    {
        InGame();
        Type("Cancel", "40");
        Assert.True(GameManager.gamePaused);
        Assert.Equal(0, Time.timeScale);
        // While paused, the resume button has slid in to x of at least -200, and the HUD sits at
        // fixed heights: health at y 380 and the carrot counter at y -395.
        Assert.True(Find("PausedResume").transform.localPosition.x >= -200);
        Assert.Equal(380, Get<HealthDisplay>("Health").currentYPos);
        Assert.Equal(-395, Get<CarrotCounter>("CarrotCounter").currentYPos);
        // Two steps down and one step up land on the second entry, PausedTotals, so each Vertical
        // step moves the selection by one entry.
        Type("Vertical=-1", "", "Vertical=-1", "", "Vertical=1", "");
        Assert.True(Lit("PausedTotals"));
        // Jump on Resume starts the slide out, and the game stays paused until the menu is gone 40
        // steps later.
        Type("Vertical=1", "", "Jump", "10");
        Assert.True(GameManager.gamePaused);
        Type("40");
        Assert.Null(Find("PauseMenu"));
        Assert.False(GameManager.gamePaused);
        // Two Cancels in a row open the menu and close it again, so the game ends unpaused.
        Type("", "Cancel", "", "Cancel", "60");
        Assert.False(GameManager.gamePaused);
        // Clicking the resume button closes the menu just as Jump does and restores timeScale to
        // 1.
        Type("Cancel", "", "click PausedResume", "");
        Assert.Null(Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TotalsShowTheAreasCountsAndReturnToTotals()
    {
        InGame();
        Teleport(-22, -20);
        Type("", "Cancel", "", "click PausedTotals", "");
        // After the single pickup at (-22, -20) the pairs read (1, 12) for carrots, (0, 2) for
        // cabbages and (0, 0) for golden carrots.
        Assert.Equal((0, 0), (Counted("TotalsGoldCarrots", 0), Counted("TotalsGoldCarrots", 1)));
        Assert.Equal((1, 12), (Counted("TotalsCarrots", 0), Counted("TotalsCarrots", 1)));
        Assert.Equal((0, 2), (Counted("TotalsCabbage", 0), Counted("TotalsCabbage", 1)));
        // Cancel leaves Totals and keeps PausedTotals selected.
        Type("Cancel", "");
        Assert.Null(Find("Totals"));
        Assert.True(Lit("PausedTotals"));
        Type("Jump", "", "Vertical=-1", "", "Vertical=-1", "", "Vertical=-1", "Jump", "");
        Assert.True(Lit("PausedTotals"));

        // With isDebug on, reopening and confirming Totals leaves maxHealth at 4 and takes the 40
        // carrots to 0.
        GameManager.getInstance().pauseUI.totals.isDebug = true;
        CarrotCounter.currentCarrots = 40;
        Type("Jump", "", "Jump", "");
        Assert.Equal((4, 0), (PlayerCombat.maxHealth, CarrotCounter.currentCarrots));
    }

    [Fact]
    public void OptionsToggleVolumeAndScreenModeAndReturnToOptions()
    {
        InGame();
        // Two steps down from Resume reach the third entry, PausedOptions.
        Type("Cancel", "", "Vertical=-1", "", "Vertical=-1", "Jump", "");
        Assert.NotNull(Find("Options"));
        Type("Jump", "");
        // The first Jump in Options turns the music off, and clicking OptionsVolume turns it back
        // on.
        Assert.False(AudioManager.Instance.musicSource.isPlaying);
        Type("click OptionsVolume", "click OptionsWindowing");
        Assert.True(AudioManager.Instance.musicSource.isPlaying);
        Assert.False(Screen.fullScreen);
        // The fullscreen flag alternates over the first two down-and-Jump steps, and the third
        // step closes Options with PausedOptions selected.
        Type("Vertical=-1", "Jump", "");
        Assert.True(Screen.fullScreen);
        Type("Vertical=-1", "Jump", "");
        Assert.False(Screen.fullScreen);
        Type("Vertical=-1", "Jump", "");
        Assert.Null(Find("Options"));
        Assert.True(Lit("PausedOptions"));
        // Cancel also leaves Options and keeps PausedOptions selected.
        Type("click PausedOptions", "Cancel", "");
        Assert.True(Lit("PausedOptions"));
    }

    [Fact]
    public void QuitConfirmSavesAndExitsExitsWithoutSavingOrGoesBack()
    {
        InGame();
        // Nine carrots let the saved value tell a quit that saves (9) from one that leaves without
        // saving (0).
        CarrotCounter.currentCarrots = 9;
        // In the quit confirmation the third choice goes back: the confirm box closes and the
        // pause menu stays.
        Type("Cancel", "", "click PausedQuit", "Vertical=-1", "", "Vertical=-1", "Jump", "");
        Assert.Null(Find("PausedConfirmQuit"));
        Assert.NotNull(Find("PauseMenu"));
        // The second choice returns to the title screen without saving, so 0carrots stays 0.
        Type("click PausedQuit", "Vertical=-1", "Jump", "");
        Assert.Equal("TitleScreen", Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("0carrots"));

        // From the title screen two Jumps start the game again, and this time the first quit
        // choice saves the 9 carrots before leaving.
        Type("Jump", "", "Jump", "", "");
        CarrotCounter.currentCarrots = 9;
        Type("Cancel", "", "click PausedQuit", "Jump", "");
        Assert.Equal("TitleScreen", Scene);
        Assert.Equal(9, PlayerPrefs.GetInt("0carrots"));
    }

    [Fact]
    public void PromptShowsNearNpcsAndEnemiesAndFire2TalksToEachNpc()
    {
        // The test starts from savedMessageIndex 8, and the NPCs below answer with messages 3, 4
        // and 7 while the shop answers with 10.
        InGame(("savedMessageIndex", 8));
        ButtonPrompt prompt = ButtonPrompt.getInstance();
        Teleport(-10, 6);
        Type("10");
        Assert.Equal("Prompts/0", prompt.GetComponent<Image>().sprite.name);
        // An alpha above 0.05 shows the prompt has faded in within the 10 steps.
        Assert.True(prompt.GetComponent<Image>().color.a > 0.05f);
        Type("Fire2", "");
        Assert.Equal(3, Box.currentMessageID);
        Type("Fire2", "");
        Teleport(-18, 6);
        Type("Fire2", "");
        Assert.Equal(4, Box.currentMessageID);
        Type("Fire2", "");
        Teleport(0, 10);
        Type("Fire2", "");
        Assert.Equal(7, Box.currentMessageID);
        Type("Fire2", "");

        // Near the enemy the prompt shows Prompts/0 until hasSmack is set, and Prompts/1 after.
        Teleport(10, -8);
        Type("");
        Assert.Equal("Prompts/0", prompt.GetComponent<Image>().sprite.name);
        PlayerUnlocks.hasSmack = true;
        Type("");
        Assert.Equal("Prompts/1", prompt.GetComponent<Image>().sprite.name);

        Teleport(10, 10);
        Type("Fire2", "");
        Assert.NotNull(Find("Shop"));
        Assert.Equal(10, Box.currentMessageID);
    }

    [Fact]
    public void MessageBoxGrowsPausesAndClosesOnFire2ButNotInTheShop()
    {
        InGame();
        Teleport(-10, 6);
        Type("Fire2");
        Assert.True(GameManager.gamePaused);
        // Opening the box pauses the game and starts it below 0.1 scale, and 20 steps later it is
        // full size with the carrot counter below its resting -395.
        Assert.True(Box.transform.localScale.x < 0.1f);
        Type("20");
        Assert.True(Box.transform.localScale.x >= 1);
        Assert.True(Get<CarrotCounter>("CarrotCounter").currentYPos < -395);
        Type("Fire2", "20");
        Assert.False(GameManager.gamePaused);
        Assert.Null(Find("MessageBox"));

        Teleport(10, 10);
        // Inside the shop a second Fire2 leaves the box open, and only after Cancel closes the
        // shop does Fire2 close it.
        Type("Fire2", "", "Fire2", "");
        Assert.True(Box.isVisible);
        Type("Cancel", "", "Fire2", "");
        Assert.False(Box.isVisible);

        // Message 5 ends the game: Fire2 on it saves the 4 carrots to 0carrots and sets Host.Quit.
        CarrotCounter.currentCarrots = 4;
        Box.openMessage(5);
        Type("", "Fire2");
        Assert.True(Host.Quit);
        Assert.Equal(4, PlayerPrefs.GetInt("0carrots"));
    }

    [Fact]
    public void ShopBrowsesSellsRefusesAndItsPurchasesAreSaved()
    {
        InGame();
        // Damage(1) leaves health below its maximum so that the item at index 1 has something to
        // heal.
        PlayerCombat.getInstance().Damage(1, "Enemy");
        CarrotCounter.currentCarrots = 30;
        Teleport(10, 10);
        Type("Fire2", "");
        Assert.Equal("CABBAGE", Get<TextMeshProUGUI>("ShopItemText").text);
        Assert.Equal("5\nCARROTS", Get<TextMeshProUGUI>("ShopPriceText").text);
        Assert.Equal("IN STOCK:\n2/2", Get<TextMeshProUGUI>("ShopStockText").text);
        Assert.Equal("Shop/Cabbage", Get<Image>("ShopIconImg").sprite.name);
        Assert.Equal(Box.getMesg(15), Get<TextMeshProUGUI>("ShopItemDesc").text);
        Assert.Null(Find("ShopArrowL"));
        Assert.NotNull(Find("ShopArrowR"));

        // Index 1 costs 3 and restores one health, taking carrots from 30 to 27 and health to 3; a
        // second try at full health gives message 13 and spends nothing.
        Type("Horizontal=1", "", "Jump", "");
        Assert.Equal((3, 27), (PlayerCombat.health, CarrotCounter.currentCarrots));
        Type("Jump", "");
        Assert.Equal((13, 27), (Box.currentMessageID, CarrotCounter.currentCarrots));
        // The cabbage at index 0 costs 5: carrots go from 27 to 22, maxHealth and health go to 4,
        // stock drops from 2/2 to 1/2, and the fourth health icon fills.
        Type("Horizontal=-1", "", "Jump", "");
        Assert.Equal((4, 4, 22), (PlayerCombat.maxHealth, PlayerCombat.health, CarrotCounter.currentCarrots));
        Assert.Equal("UI/CarrotFull", Get<Image>("Health_3").sprite.name);
        Assert.Equal("IN STOCK:\n1/2", Get<TextMeshProUGUI>("ShopStockText").text);
        // Index 2 refuses with message 21 at 22 carrots. Index 3 sells the charge for 8 carrots
        // (22 to 14) with message 20, and buying it again gives 14.
        Type("Horizontal=1", "", "Horizontal=1", "", "Jump", "");
        Assert.Equal(21, Box.currentMessageID);
        Type("Horizontal=1", "", "Jump", "");
        Assert.True(PlayerUnlocks.hasCharge);
        Assert.Equal((20, 14), (Box.currentMessageID, CarrotCounter.currentCarrots));
        Assert.Null(Find("ShopArrowR"));
        Type("Jump", "");
        Assert.Equal(14, Box.currentMessageID);
        // Closing the shop shows message 19.
        Type("Cancel", "");
        Assert.Null(Find("Shop"));
        Assert.Equal(19, Box.currentMessageID);

        // The saved shopStock values 1, 1, 0 and 1 match the purchases made above at indexes 0 to
        // 3, and 0mapCabbages_0 is saved as 1.
        SaveData.SaveGameData();
        Assert.Equal((1, 1, 0, 1), (PlayerPrefs.GetInt("0shopStock_0"), PlayerPrefs.GetInt("0shopStock_1"), PlayerPrefs.GetInt("0shopStock_2"), PlayerPrefs.GetInt("0shopStock_3")));
        Assert.Equal(1, PlayerPrefs.GetInt("0mapCabbages_0"));
    }

    [Fact]
    public void ShopChecksStockBeforeItsLimitAndTheLimitBeforeThePrice()
    {
        InGame();
        Teleport(10, 10);
        // With the starting carrots the cabbage is refused with message 11. Raising maxHealth to 5
        // turns this into 12, and two already bought turns it into 14, so stock is checked first,
        // then the limit, then the price.
        Type("Fire2", "", "Jump", "");
        Assert.Equal(11, Box.currentMessageID);
        PlayerCombat.maxHealth = 5;
        Type("Jump", "");
        Assert.Equal(12, Box.currentMessageID);
        ShopManager.instance.boughtItems[0] = 2;
        Type("Jump", "");
        Assert.Equal(14, Box.currentMessageID);
        // At full health index 1 gives 13, and with the charge owned index 3 gives 22; no refusal
        // spends any carrots.
        PlayerCombat.health = 5;
        Type("Horizontal=1", "", "Jump", "");
        Assert.Equal(13, Box.currentMessageID);
        PlayerUnlocks.hasCharge = true;
        Type("Horizontal=1", "", "Horizontal=1", "", "Jump", "");
        Assert.Equal(22, Box.currentMessageID);
        Assert.Equal(0, CarrotCounter.currentCarrots);
    }

    [Fact]
    public void CarrotCounterSinksAfterThreeSecondsAndRisesWithTwoDigitsOnACarrot()
    {
        InGame();
        // After 240 idle steps the counter has sunk to -600 or lower.
        Type("240");
        Assert.True(Get<CarrotCounter>("CarrotCounter").currentYPos <= -600);
        // The pickup at (-22, -20) takes 11 to 12, shown as tens 1 and ones 2, with the counter
        // back at -395.
        CarrotCounter.currentCarrots = 11;
        Teleport(-22, -20);
        Type("60");
        Assert.Equal(-395, Get<CarrotCounter>("CarrotCounter").currentYPos);
        Assert.Equal("Digits/1", Get<Image>("CarrotCounter/Tens").sprite.name);
        Assert.Equal("Digits/2", Get<Image>("CarrotCounter/Ones").sprite.name);
        // A one-digit count turns the tens image off.
        CarrotCounter.currentCarrots = 7;
        Type("", "");
        Assert.False(Get<Image>("CarrotCounter/Tens").enabled);
    }
}
