/*
 * Plays the guide's tutorial and the objects tied to it: button prompts, the exclamation mark, the
 * door button, carrots, the finish, the boss and the debug helpers. Progress sits in
 * GuideProgression.savedMessageIndex and the carrot and unlock statics. Tests reach later stages
 * by playing or by saving keys through InGame, and check what persists by quitting from the pause
 * menu and loading File 1 with the same steps InGame uses.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : Run
{
    private static MesgBox Box => MesgBox.getInstance();

    private static string Prompt => ButtonPrompt.getInstance().GetComponent<Image>().sprite.name;

    /// <summary>Smacks the enemy or boss by name from beside it, stepping out of reach after each smack.</summary>
    private static void Smack(string name, int times)
    {
        for (int i = 0; i < times; i++)
        {
            // The target's position is read on each pass since it can move; standing 2 units along
            // positive x puts it in reach, and the 65-step wait at the origin lets the next smack
            // land.
            Vector3 at = Find(name).transform.position;
            Teleport(at.x + 2, at.z);
            Type("Fire1");
            Teleport(0, 0);
            Type("65");
        }
    }

    [Fact]
    public void TutorialGoesFromMovingToCarrotsToTheEnemyToTheHighJumpAndResumesAfterSaving()
    {
        InGame();
        // The prompt sprite goes from 2 to 3 on moving and to 17 after the other directions.
        Assert.Equal("Prompts/2", Prompt);
        Type("Vertical=1");
        Assert.Equal("Prompts/3", Prompt);
        Assert.Equal(6, TalkToGuide());
        Type("Horizontal=-1", "Vertical=-1", "Horizontal=1");
        Assert.Equal("Prompts/17", Prompt);
        Type("");
        Transform mark = Find("ExclamationPoint").transform;
        float turn = mark.eulerAngles.y, height = mark.localPosition.y;
        // Between two frames the mark both turns and changes height.
        Type("");
        Assert.NotEqual(turn, mark.eulerAngles.y);
        Assert.NotEqual(height, mark.localPosition.y);

        // Talking again gives message 7 and removes the mark, after which the guide repeats 6
        // until all ten carrots are collected.
        Assert.Equal(7, TalkToGuide());
        Assert.Null(Find("ExclamationPoint"));
        Assert.Equal(6, TalkToGuide());
        for (int i = 0; i < 10; i++)
        {
            Teleport(-22 + 4 * i, -20);
            Type("");
        }
        Type("");
        Assert.NotNull(Find("ExclamationPoint"));
        // Message 8 unlocks smack; two smacks remove the enemy, and message 9 unlocks the high
        // jump.
        Assert.Equal(8, TalkToGuide());
        Assert.True(PlayerUnlocks.hasSmack);
        Smack("Enemy", 2);
        Assert.Null(Find("Enemy"));
        Assert.NotNull(Find("ExclamationPoint"));
        Assert.False(PlayerUnlocks.hasHighJump);
        Assert.Equal(9, TalkToGuide());
        Assert.True(PlayerUnlocks.hasHighJump);

        Type("Cancel", "", "click PausedQuit", "Jump", "", "Jump", "", "Jump", "", "");
        Assert.NotNull(Find("ExclamationPoint"));
        Assert.Equal(9, TalkToGuide());
    }

    [Fact]
    public void TheGuideKeepsTheLessonReachedThroughTwoReloadsInARow()
    {
        InGame(("savedMessageIndex", 8));
        Type("Cancel", "", "click PausedQuit", "Jump", "", "Jump", "", "Jump", "", "");
        Type("Cancel", "", "click PausedQuit", "Jump", "", "Jump", "", "Jump", "", "");
        // After two reloads in a row the saved index is still 8; talking yields message 7 while
        // the static stays at 8.
        Assert.Equal(8, PlayerPrefs.GetInt("0savedMessageIndex"));
        Assert.Equal(7, TalkToGuide());
        Assert.Equal(8, GuideProgression.savedMessageIndex);
    }

    [Fact]
    public void DoorButtonOpensTheDoorOnlyOncePrimed()
    {
        InGame();
        Teleport(5, -5);
        Type("");
        // Without index 8 the button leaves the door's Animator without ButtonPressed; with index
        // 8 saved the button starts yellow and turns green as it opens the door.
        Assert.False(Get<Animator>("Door").values.ContainsKey("ButtonPressed"));

        InGame(("savedMessageIndex", 8));
        Material look = Get<Renderer>("DoorButton").material;
        Assert.Equal(new Color(1, 1, 0), look.color);
        Teleport(5, -5);
        Type("");
        Assert.True(Get<Animator>("Door").values.ContainsKey("ButtonPressed"));
        Assert.Equal(new Color(0, 1, 0), look.color);
    }

    [Fact]
    public void WalkingIntoACarrotCollectsItAndSavedCarrotsStayHidden()
    {
        InGame();
        Transform carrot = Find("Carrot_2D (3)").transform;
        float turn = carrot.eulerAngles.y;
        Type("");
        // Carrots spin each frame; walking into one removes it, counts it in both the total and
        // area 0's map count, and keeps it hidden after a reload.
        Assert.NotEqual(turn, carrot.eulerAngles.y);
        Teleport(-10, -17);
        Type("40 Horizontal=-1");
        Assert.Null(Find("Carrot_2D (3)"));
        Assert.Equal(1, CarrotCounter.currentCarrots);
        Assert.Equal(1, SaveData.GetCurrMapCarrots(0));

        Type("Cancel", "", "click PausedQuit", "Jump", "", "Jump", "", "Jump", "", "");
        Assert.Equal("MainScene", Scene);
        Assert.Null(Find("Carrot_2D (3)"));
        Assert.NotNull(Find("Carrot_2D (4)"));
        Assert.Equal(1, CarrotCounter.currentCarrots);
    }

    [Fact]
    public void SmackingTheFinishSavesAndOpensTheBackyardWhereBeatingCuddlesSavesAndQuits()
    {
        InGame();
        PlayerUnlocks.hasSmack = true;
        Teleport(-22, -20);
        Type("");
        Teleport(22, 10);
        Type("Fire1", "");
        // Smacking the finish at (22, 10) saves area 1 and marks Carrot_2D (0) collected in slot
        // 0, then loads Backyard.
        Assert.Equal("Backyard", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("0area"));
        Assert.Equal(1, PlayerPrefs.GetInt("0_0_Carrot_2D (0)"));
        Assert.NotNull(Find("Carrot_2D (0)"));

        Type("30");
        // Cuddles starts at 5 health on a counter at y 410; five smacks beat it and bring message
        // 23, and Fire2 then quits with 6 carrots saved in slot 0.
        Assert.Equal(5, Get<NumberCounter>("BossHealth").currentValue);
        Assert.Equal(410, Get<BossHealthCounter>("BossHealth").currentYPos);
        Smack("Cuddles", 1);
        Assert.Equal(4, Get<NumberCounter>("BossHealth").currentValue);
        CarrotCounter.currentCarrots = 6;
        Smack("Cuddles", 4);
        Assert.Null(Find("Cuddles"));
        Assert.Equal(23, Box.currentMessageID);
        Assert.Equal(3, PlayerCombat.health);
        Type("Fire2");
        Assert.True(Host.Quit);
        Assert.Equal(6, PlayerPrefs.GetInt("0carrots"));
    }

    [Fact]
    public void DebugHelpersKeepAbilitiesAddCarrotsAndLifeAndTheBunnySniffs()
    {
        InGame(("area", 1));
        PlayerUnlocks.hasHighJump = PlayerUnlocks.hasSmack = false;
        Type("");
        // In area 1 one step restores high jump and smack but not charge.
        Assert.True(PlayerUnlocks.hasHighJump && PlayerUnlocks.hasSmack);
        Assert.False(PlayerUnlocks.hasCharge);

        CarrotCounter counter = Get<CarrotCounter>("CarrotCounter");
        // UpGrade1 leaves max health at 3 with no carrots; with 10 carrots it spends 1 and sets
        // max and current health to 4.
        counter.UpGrade1();
        Assert.Equal(3, PlayerCombat.maxHealth);
        CarrotCounter.currentCarrots = 10;
        counter.UpGrade1();
        Assert.Equal((4, 4, 9), (PlayerCombat.maxHealth, PlayerCombat.health, CarrotCounter.currentCarrots));
        Assert.NotNull(Find("Health_3"));
        Get<NumberCounter>("CarrotCounter").DebugIncreaseLife();
        Assert.NotNull(Find("Health_4"));

        counter.isDebug = true;
        // With isDebug set, 20000 idle steps play the sniff animation and raise the carrot count
        // past 9.
        Type("20000");
        Assert.Equal("Base Layer.IdleSniff", Get<Animator>("Player").state);
        Assert.True(CarrotCounter.currentCarrots > 9);
    }
}
