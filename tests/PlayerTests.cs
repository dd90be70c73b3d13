/*
 * Drives the player with typed input lines and checks movement, jumps, the camera, smacks,
 * enemies, health, the trap, the fall reset and audio against scene transforms and the game's
 * statics. Most tests enter File 1's area with InGame, then combine Type, Teleport and direct
 * writes to the PlayerUnlocks flags to set up a case before asserting. Run resets every static
 * before each test, so an unlock set here lasts only for the test that sets it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Run
{
    /// <summary>
    /// Looked up by name on each read, so after a death reload it returns the new player object,
    /// which the health test compares against the old one.
    /// </summary>
    private static Transform Player => Find("Player").transform;

    private static PlayerMovement Movement => PlayerMovement.getInstance();

    /// <summary>Runs frames of one typed line and gives the highest the player got.</summary>
    private static float Peak(string line, int frames)
    {
        float peak = 0;
        for (int i = 0; i < frames; i++)
        {
            Type(line);
            // Each call keeps its own maximum, so jump tests add a one-line call for the jump
            // input to a longer call for the flight and bound the sum.
            peak = Math.Max(peak, Player.position.y);
        }
        return peak;
    }

    [Fact]
    public void WalkingFollowsTheCameraTurnsThePlayerAndSlowsToAStop()
    {
        InGame();
        Type("30 Vertical=1");
        // With the camera in its starting orientation, walking forward moves along negative x and
        // turns the player to a yaw of 270 degrees while z stays at 0.
        Assert.True(Player.position.x < -2.5f);
        Assert.Equal(0, Player.position.z, 2);
        Assert.Equal(270, Player.eulerAngles.y, 1);
        Assert.True(AudioManager.Instance.walkSource.isPlaying);
        // Ten input-free steps let the player slow down; x must then hold over ten more, so the
        // slowdown ends at rest.
        Type("10");
        float x = Player.position.x;
        Type("10");
        Assert.Equal(x, Player.position.x);

        Type("31 C-Horizontal=-1", "");
        Type("30 Vertical=1");
        Assert.True(Player.position.z < -2.5f);
        Assert.Equal(Find("Main Camera").transform.eulerAngles.y, Player.eulerAngles.y, 1);

        Type("Crouch");
        Assert.True(Movement.Crouching);
        Assert.True((bool)Find("Player").GetComponent<Animator>().values["Crouching"]);
        Type("");
        Teleport(-5, -5);
        Type("");
        // The speed stays 3 through the crouch and the teleports and waits that follow, and is 6
        // again only after the fifty-step wait at the origin.
        Assert.Equal(3, Movement._moveSpeed);
        Teleport(0, 0);
        Type("20");
        Assert.Equal(3, Movement._moveSpeed);
        Teleport(-5, -5);
        Type("30");
        Assert.Equal(3, Movement._moveSpeed);
        Teleport(0, 0);
        Type("50");
        Assert.Equal(6, Movement._moveSpeed);
    }

    [Fact]
    public void JumpsRiseAsHighAsTheirUnlocksAllowAndLand()
    {
        InGame();
        Assert.InRange(Peak("Jump", 1) + Peak("", 60), 1.5f, 2f);
        Assert.Equal(0, Player.position.y, 3);
        // With the high jump unlocked through the static flag, the expected peak rises from 1.5 to
        // 2 up to 4.5 to 5.2.
        PlayerUnlocks.hasHighJump = true;
        Assert.InRange(Peak("Jump", 1) + Peak("", 90), 4.5f, 5.2f);

        PlayerUnlocks.hasCharge = true;
        // Thirty steps of Crouch leave the charge unset and forty more set it; the charged crouch
        // jump then peaks between 9.3 and 10.
        Type("30 Crouch");
        Assert.False(Movement.Charged);
        Type("40 Crouch");
        Assert.True(Movement.Charged);
        Assert.InRange(Peak("Crouch Jump", 1) + Peak("", 120), 9.3f, 10f);
        Assert.Equal(0, Player.position.y, 3);

        // Moving, crouching while moving and then jumping while crouched starts a long jump, which
        // ends within sixty steps and carries the player more than 6 units along negative x.
        Type("5 Vertical=1", "Crouch Vertical=1", "Crouch Jump");
        Assert.True(Movement.LongJumping);
        float x = Player.position.x;
        Assert.InRange(Peak("Crouch", 60), 2.4f, 3.3f);
        Assert.False(Movement.LongJumping);
        Assert.True(x - Player.position.x > 6);
    }

    [Fact]
    public void WithoutTheHighJumpCrouchMovingAndChargedJumpsStayShortAndUnchargedFire1IsIgnoredMidLongJump()
    {
        InGame();
        PlayerUnlocks.hasCharge = PlayerUnlocks.hasSmack = true;
        Type("5 Vertical=1", "Crouch Vertical=1", "Crouch Jump");
        Assert.False(Movement.LongJumping);
        Type("60");

        PlayerUnlocks.hasHighJump = true;
        Teleport(10, -8);
        // Moving toward negative z beside the enemy, a long jump followed by Crouch Fire1 with no
        // charge built neither lowers the enemy's health of 2 nor starts the attack sound, even
        // with smack unlocked.
        Type("5 Vertical=-1", "Crouch Vertical=-1", "Crouch Jump", "Crouch Fire1");
        Assert.True(Movement.LongJumping);
        Assert.Equal(2, Get<EnemyCombat>("Enemy").getHealth());
        Assert.False(AudioManager.Instance.attackSource.isPlaying);

        PlayerUnlocks.hasHighJump = false;
        Teleport(0, 0);
        Type("60", "70 Crouch");
        Assert.True(Movement.Charged);
        Assert.InRange(Peak("Crouch Jump", 1) + Peak("", 60), 1.5f, 2f);
    }

    [Fact]
    public void CameraOrbitsIsPulledInFrontOfAWallAndThePromptTurnsWithIt()
    {
        InGame();
        Transform cam = Find("Main Camera").transform;
        Assert.Equal(10, (cam.position - Player.position).magnitude, 2);
        Type("10 C-Horizontal=1", "");
        Assert.Equal(10, (cam.position - Player.position).magnitude, 2);
        Assert.True(cam.position.z < -3);
        Assert.Equal(cam.eulerAngles.y, ButtonPrompt.getInstance().transform.eulerAngles.y, 2);
        // Orbiting further brings a wall between camera and player, so the camera is pulled in to
        // under 6 units and its z stays above -5.5.
        Type("21 C-Horizontal=1", "");
        Assert.True(cam.position.z > -5.5f);
        Assert.True((cam.position - Player.position).magnitude < 6);

        Start("TitleScreen");
        Type("");
        Assert.Equal(0, Find("Main Camera").transform.eulerAngles.y, 2);
        Assert.Equal(11.31, Find("Main Camera").transform.eulerAngles.x, 2);
    }

    [Fact]
    public void SmackDamagesEnemiesInReachOnlyOnceUnlockedAndCanKill()
    {
        InGame();
        EnemyCombat enemy = Get<EnemyCombat>("Enemy");
        Teleport(12, -8);
        Type("", "Fire1", "");
        Assert.Equal(2, enemy.getHealth());
        PlayerUnlocks.hasSmack = true;
        Type("Fire1", "");
        Assert.Equal(1, enemy.getHealth());
        Assert.True(AudioManager.Instance.attackSource.isPlaying);
        Assert.Equal("toss", Find("Player").GetComponent<Animator>().state);
        // A Fire1 right after a hit does not lower health again; after sixty more steps the next
        // one takes the last point and removes the enemy.
        Type("Fire1", "");
        Assert.Equal(1, enemy.getHealth());
        Type("60", "Fire1", "");
        Assert.Null(Find("Enemy"));
    }

    [Fact]
    public void ChargedLongJumpHitsWhatIsInReachWhileItLasts()
    {
        InGame();
        PlayerUnlocks.hasCharge = PlayerUnlocks.hasHighJump = true;
        Type("70 Crouch", "");
        Teleport(22, -8);
        Type("5 Vertical=1", "Crouch Vertical=1", "Crouch Jump", "Crouch Fire1");
        Assert.True(AudioManager.Instance.chargedAttackSource.isPlaying);
        Type("30");
        Assert.Equal(1, Get<EnemyCombat>("Enemy").getHealth());
    }

    [Fact]
    public void EnemiesChaseInsideTheirAreaWanderOutsideAndStrikeAfterChargingUp()
    {
        InGame();
        Transform enemy = Find("Enemy").transform;
        // Thirty steps near the enemy followed by a move to the origin leave health at 3.
        Teleport(18, -8);
        Type("30");
        Teleport(0, 0);
        Type("100");
        Assert.Equal(3, PlayerCombat.health);

        Type("200");
        // Left alone, the enemy is no longer at (15, 0, -8) but stays within x 8 to 22 and z -15
        // to -1.
        Assert.NotEqual(new Vector3(15, 0, -8).ToString(), enemy.position.ToString());
        Assert.InRange(enemy.position.x, 8, 22);
        Assert.InRange(enemy.position.z, -15, -1);

        Teleport(20, -3);
        Type("400");
        Assert.InRange((enemy.position - Player.position).magnitude, 3.9f, 4.1f);
        Assert.True(PlayerCombat.health < 3);
    }

    [Fact]
    public void HitsLowerHealthStunAndGiveAMomentOfSafetyAndDeathReloads()
    {
        InGame();
        Type("40");
        Assert.True(Get<HealthDisplay>("Health").currentYPos >= 590);
        // A hit costs one carrot, shown by Health_2's sprite, and stuns: forward input for fifty
        // steps leaves x at 0. A second hit in that time does not count, and thirty steps later
        // input moves the player again.
        PlayerCombat.getInstance().Damage(1, "Enemy");
        Assert.Equal(2, PlayerCombat.health);
        Assert.Equal("UI/CarrotEmpty", Get<Image>("Health_2").sprite.name);
        Type("50 Vertical=1");
        Assert.Equal(0, Player.position.x);
        Assert.True(Get<HealthDisplay>("Health").currentYPos < 400);
        PlayerCombat.getInstance().Damage(1, "Enemy");
        Assert.Equal(2, PlayerCombat.health);
        Type("30 Vertical=1");
        Assert.True(Player.position.x < -1);

        Type("60");
        PlayerCombat.getInstance().Damage(1, "Enemy");
        Type("100");
        GameObject before = Find("Player");
        PlayerCombat.getInstance().Damage(1, "Enemy");
        Type("", "");
        Assert.NotSame(before, Find("Player"));
        Assert.Equal(3, PlayerCombat.health);
    }

    [Fact]
    public void DamageTrapAlertsThenStrikesOnlyIfThePlayerStayed()
    {
        InGame();
        DamageTrap trap = Get<DamageTrap>("DamageTrap");
        Renderer look = Get<Renderer>("DamageTrap");
        // Standing on the trap turns it yellow at once; for forty steps nothing happens, then
        // within three it turns red, spawns Trap_Hitbox and takes one health, and fifteen steps
        // later it is grey with no hitbox.
        Teleport(-15, -5);
        Type("");
        Assert.Equal(new Color(1, 1, 0), look.material.color);
        Type("40");
        Assert.Equal(3, PlayerCombat.health);
        Type("3");
        Assert.Equal(new Color(1, 0, 0), look.material.color);
        Assert.NotNull(Find("Trap_Hitbox"));
        Assert.Equal(2, PlayerCombat.health);
        Type("15");
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), look.material.color);
        Assert.Null(Find("Trap_Hitbox"));

        Type("100");
        Teleport(0, 0);
        Type("");
        Teleport(-15, -5);
        Type("10");
        Teleport(0, 0);
        Type("60");
        Assert.Equal(2, PlayerCombat.health);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), look.material.color);
    }

    [Fact]
    public void FallingBelowMinHeightPutsThePlayerBackOnTheLastGround()
    {
        InGame();
        // After the walk from (28, 0) takes the player below the minimum height, it is put back at
        // y 0 with x between 28 and 30.5.
        Teleport(28, 0);
        Type("70", "40 Vertical=-1", "80");
        Assert.Equal(0, Player.position.y, 3);
        Assert.InRange(Player.position.x, 28, 30.5f);
    }

    [Fact]
    public void MusicPlaysFromTheStartThroughOneAudioManagerAcrossScenes()
    {
        // Music plays from the title screen on, and entering the game keeps the same AudioManager
        // instance as the only root of that name.
        Start("TitleScreen");
        Type("");
        AudioManager first = AudioManager.Instance;
        Assert.True(first.musicSource.isPlaying);
        Type("Jump", "", "Jump", "", "");
        Assert.Same(first, AudioManager.Instance);
        Assert.Single(Host.Roots, r => r.name == "AudioManager");
        Assert.True(first.musicSource.isPlaying);
        Type("Jump");
        Assert.True(first.jumpSource.isPlaying);
    }
}
