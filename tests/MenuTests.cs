/*
 * Covers the settings screen and its saved file, the pack carousel on the choose menu, and the
 * tokens that pick sides. Settings are written only when leaving the screen and are read back by a
 * new Play on the same data folder. The carousel and token tests read ChooseMenu.instance directly
 * for the selected pack, pager sprites, coin positions and button states. TransformPath adds
 * Find_, which walks a slash-separated path of child names and also reaches inactive objects.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static ChooseMenu Menu { get { return ChooseMenu.instance; } }

    [Fact]
    public void SettingsSwitchTheTextsAtOnceAndAreSavedForTheNextStart()
    {
        // Switching the language changes labels at once, even on a screen that is not shown, but
        // nothing is saved yet.
        var play = new Play().Do("click Settings", "set MusicVolume 0.2", "set SoundsVolume 0.3", "set Voice 0", "set Russian 1", "show SettingsScreen");
        Assert.Contains("Canvas/SettingsScreen/Back/Label: Назад", play.Text);
        Assert.Equal("Играем", Play.Find("Canvas").transform.Find_("ChooseMenuScreen/LetsPlay/Label").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.False(File.Exists(Path.Combine(play.Data, "Settings_new.dat")));

        play.Do("click Back");
        Assert.True(File.Exists(Path.Combine(play.Data, "Settings_new.dat")));

        var next = new Play(data: play.Data).Do("show MainScreen");
        // The volumes are compared to three decimal places, and the voice switch and Russian
        // labels also survive the restart.
        Assert.Equal(0.2f, Play.Find("Music").GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0.3f, Sounds.instance.audioSource.volume, 3);
        Assert.False(Settings.voiceOn);
        Assert.Contains("Canvas/MainScreen/Play/Label: Играть", next.Text);
    }

    [Fact]
    public void ABrokenSettingsFileKeepsTheDefaults()
    {
        string data = Directory.CreateTempSubdirectory("dw").FullName;
        // The file holds cut-off JSON. The start must keep the 0.4 set beforehand and raise no
        // exception.
        File.WriteAllText(Path.Combine(data, "Settings_new.dat"), "{\"musicVolume\":");
        Settings.musicVolume = 0.4f;
        new Play(data: data);
        Assert.Equal(0.4f, Play.Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void ArrowsAndDragsMoveTheCarouselAndSnapIt()
    {
        var play = new Play().Do("click Play", "wait 1");
        // Back is disabled on the first pack, and after two Nexts Next is disabled on the last.
        Assert.False(Menu.back.interactable);
        play.Do("click Next", "wait 1");
        Assert.Equal(1, Menu.selectedPack);
        // The selected pack snaps to x = 0 and its pager takes the active sprite.
        Assert.Equal(0f, Menu.packs[1].AnchoredPositionX);
        Assert.Equal(Menu.pagerActive, Menu.pagers[1].sprite);
        Assert.Equal(Menu.pagerNoactive, Menu.pagers[0].sprite);
        Assert.True(Menu.back.interactable);

        play.Do("click Next", "wait 1");
        Assert.False(Menu.next.interactable);

        // A drag to the right past 150 goes back one pack, past 1050 two; a short one re-centres.
        play.Do("drag Packs Tokens/Player2", "wait 1");
        // The first drag leaves pack 2 selected and centred, and the second moves back to pack 1.
        Assert.Equal(2, Menu.selectedPack);
        Assert.Equal(0f, Menu.packs[2].AnchoredPositionX);
        play.Do("drag Packs Tokens/AI", "wait 1");
        Assert.Equal(1, Menu.selectedPack);
        Assert.Equal(0f, Menu.packs[1].AnchoredPositionX);
    }

    [Fact]
    public void TokensSetTheSidesMoveTheCoinsAndLightTheDecks()
    {
        var play = new Play().Do("click Play", "wait 1", "drag Player1 AzazellMerlinus/Wizards", "wait 1");
        Assert.Equal(PlayerSide.Wizards, Menu.tokenPlayer_1.chosenSide);
        Assert.Equal(PlayerSide.Wizards, Controller.instance.game.firstPlayerSide);
        Assert.Equal(Menu.packs[0].wizardSide.coinPositionPlayer_1.position.x, Menu.wizardCoin.transform.position.x);
        // Choosing a side lights it at full red and dims the other side to 0.4. Let's Play waits
        // for a second token.
        Assert.Equal(0.4f, Menu.packs[0].demonSide.GetComponent<Image>().color.r);
        Assert.Equal(1f, Menu.packs[0].wizardSide.GetComponent<Image>().color.r);
        Assert.False(Menu.letsPlayButton.interactable);

        play.Do("drag AI AzazellMerlinus/Wizards", "wait 1");
        Assert.Equal(GameType.PvE, Controller.instance.game.type);
        // The AI token on the same side still makes a PvE match, and the second coin moves to that
        // side's Player 2 spot.
        Assert.Equal(Menu.packs[0].wizardSide.coinPositionPlayer_2.position.x, Menu.demonCoin.transform.position.x);
        Assert.True(Menu.letsPlayButton.interactable);

        play.Do("drag Player2 AzazellMerlinus/Demons", "wait 1");
        // A Player 2 token makes the match PvP and clears the AI token's side.
        Assert.Equal(GameType.PvP, Controller.instance.game.type);
        Assert.Equal(PlayerSide.NoChosen, Menu.tokenAI.chosenSide);
        Assert.Equal(Menu.packs[0].demonSide.coinPositionPlayer_2.position.x, Menu.demonCoin.transform.position.x);

        // A drop away from any side clears the token's choice and disables Let's Play again.
        play.Do("drag Player1 Pagers", "wait 1");
        Assert.Equal(PlayerSide.NoChosen, Menu.tokenPlayer_1.chosenSide);
        Assert.False(Menu.letsPlayButton.interactable);
    }

    [Fact]
    public void RandomPicksASideWhenTheTokenDrops()
    {
        var play = new Play(seed: 5).Do("click Play", "wait 1", "drag Player1 AzazellMerlinus/Random", "wait 1");
        Assert.Equal(PlayerSide.Random, Menu.tokenPlayer_1.chosenSide);
        // The token keeps Random while the match gets a concrete side, fixed by seed 5.
        Assert.NotEqual(PlayerSide.Random, Controller.instance.game.firstPlayerSide);
        Assert.Equal(Menu.packs[0].randomSide.coinPositionPlayer_1.position.x, Menu.demonCoin.transform.position.x);
    }
}

static class TransformPath
{
    /// <summary>A child by a path of names, active or not.</summary>
    public static Transform Find_(this Transform parent, string path)
    {
        // Each name in the path moves one level down. A name with no match leaves null, which the
        // next level cannot enumerate.
        foreach (string name in path.Split('/'))
        {
            Transform next = null;
            // Enumerating a Transform also yields inactive children. When several children share a
            // name, the last one wins.
            foreach (Transform child in parent) if (child.name == name) next = child;
            parent = next;
        }
        return parent;
    }
}
