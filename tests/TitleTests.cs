/*
 * Steps through the title screen's menus with typed input and checks highlights, which menu
 * objects exist, the slot info text, slot deletion and the option settings.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class TitleTests : Run
{
    /// <summary>
    /// Read on every access, so each assertion sees the text as the last step left it.
    /// </summary>
    private static string Info => Get<TextMeshProUGUI>("FileDataText").text;

    [Fact]
    public void TitleMenuMovesTheHighlightPicksByJumpOrClickAndQuits()
    {
        Start("TitleScreen");
        // Three moves down from Begin reach Quit; one move back up is Options, which Jump opens.
        Type("Vertical=-1", "", "Vertical=-1", "", "Vertical=-1", "");
        Assert.True(Lit("Quit"));
        Assert.False(Lit("Begin"));
        Type("Vertical=1", "Jump", "");
        Assert.NotNull(Find("OptionsMenu"));
        Assert.Null(Find("TitleMenu"));
        Type("Cancel", "", "click Begin");
        Assert.NotNull(Find("FileSelect"));
        Type("Cancel", "", "click Quit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void FileSelectShowsTheHighlightedOrHoveredSlotAndStartsItsSavedArea()
    {
        Start("TitleScreen");
        Type("");
        // Keys are written after the title has loaded so the file select reads them; prefix 1 is
        // File 2, which therefore shows 4 carrots and area 1 as BACKYARD.
        PlayerPrefs.SetInt("1area", 1);
        PlayerPrefs.SetInt("1_1_carrots", 4);
        Type("Jump", "");
        Assert.Equal("FILE 1\nCARROTS COLLECTED: 0\nCURRENT AREA:\nGARDEN", Info);
        Type("Vertical=-1");
        Assert.Equal("FILE 2\nCARROTS COLLECTED: 4\nCURRENT AREA:\nBACKYARD", Info);
        Type("hover File3");
        Assert.StartsWith("FILE 3", Info);
        // Moving right highlights File 2's delete button, and the text follows that keyboard
        // selection rather than the File 3 hover.
        Type("Horizontal=1");
        Assert.True(Lit("DeleteFile2"));
        Assert.StartsWith("FILE 2", Info);
        Type("Horizontal=-1", "Cancel", "");
        Assert.NotNull(Find("TitleMenu"));
        Type("Jump", "", "Vertical=-1", "Jump", "");
        Assert.Equal("Backyard", Scene);

        // File 1 has no saved area, so starting it opens MainScene.
        Start("TitleScreen");
        Type("", "click Begin", "click File1", "");
        Assert.Equal("MainScene", Scene);
    }

    [Fact]
    public void DeleteAsksFirstAndOnlyYesClearsTheSlot()
    {
        Start("TitleScreen");
        Type("");
        // Carrots in slots 0 and 1 show which slot a deletion clears; declining or cancelling the
        // dialog leaves the 6 in slot 0.
        PlayerPrefs.SetInt("0_0_carrots", 6);
        PlayerPrefs.SetInt("1_0_carrots", 2);
        Type("Jump", "", "Horizontal=1", "", "Jump", "");
        Assert.NotNull(Find("ConfirmDelete"));
        Type("click Cancel", "click File1", "Vertical=1", "");
        Assert.NotNull(Find("FileSelect"));
        Assert.Equal("TitleScreen", Scene);
        Type("Vertical=-1", "Jump", "");
        Assert.Null(Find("ConfirmDelete"));
        Type("Jump", "", "Cancel", "");
        Assert.Null(Find("ConfirmDelete"));
        Assert.NotNull(Find("FileSelect"));
        Assert.Equal(6, PlayerPrefs.GetInt("0_0_carrots"));
        Type("Jump", "", "click DeleteFile2", "Jump", "");
        Assert.Null(Find("ConfirmDelete"));
        Assert.Equal((0, 2), (PlayerPrefs.GetInt("0_0_carrots"), PlayerPrefs.GetInt("1_0_carrots")));
        Assert.Equal("FILE 1\nCARROTS COLLECTED: 0\nCURRENT AREA:\nGARDEN", Info);
    }

    [Fact]
    public void OptionsToggleMusicAndSetTheScreenModeByJumpOrClick()
    {
        Start("TitleScreen");
        Type("Vertical=-1", "Jump", "");
        Assert.True(AudioManager.Instance.musicSource.isPlaying);
        Type("Jump", "");
        Assert.False(AudioManager.Instance.musicSource.isPlaying);
        Type("click Music");
        Assert.True(AudioManager.Instance.musicSource.isPlaying);
        // The screen mode starts windowed and is set either by clicks or by Jump on the
        // highlighted choice.
        Type("Vertical=-1", "", "Vertical=-1", "Jump", "");
        Assert.False(Screen.fullScreen);
        Type("click Fullscreen");
        Assert.True(Screen.fullScreen);
        Type("click Windowed");
        Assert.False(Screen.fullScreen);
        Type("Vertical=1", "Jump", "");
        Assert.True(Screen.fullScreen);
        Type("Cancel", "");
        Assert.NotNull(Find("TitleMenu"));
    }
}
