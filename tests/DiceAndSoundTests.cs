/*
 * Checks dice and coin flips, the notification queue, the lobby's chat helpers and the sound
 * calls, mostly through lines that Play.Output collects. Flip results are steered by seeding
 * Random.InitState with SeedFor, which searches System.Random seeds for a chosen pair of first two
 * coin draws. Two tests compare a flip with and without Second Chance, or read the board after a
 * lost instant flip. The sound test clears Output before timing its click calls so that earlier
 * lines do not count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DiceAndSoundTests
{
    static GameManager Game { get { return Play.Game; } }

    /// <summary>The first seed whose first two coin flips give these faces.</summary>
    static int SeedFor(int first, int second)
    {
        // Seeds are tried from 0 to 999, and each is tested with two Next(0, 2) draws in order. If
        // none gives the pair, First throws InvalidOperationException.
        return Enumerable.Range(0, 1000).First(s => { var r = new System.Random(s); return r.Next(0, 2) == first && r.Next(0, 2) == second; });
    }

    [Fact]
    public void TapsFlipForShowAndFiveInARowUnlockTheAchievement()
    {
        var play = Play.Match();
        play.Player1Turn();
        // Tapping a die or coin outside a card only animates it: the summed health is compared
        // after the taps to show no damage or healing.
        int board = Game.Player1.HealthPoints + Game.Player2.HealthPoints;
        play.Do("click Coin", "click D20");
        Assert.Contains(play.Output, l => l.StartsWith("[animation] Coin: "));
        Assert.Contains(play.Output, l => l.StartsWith("[animation] D20: "));
        Assert.Equal(board, Game.Player1.HealthPoints + Game.Player2.HealthPoints);
        Assert.False(AchievementsManager.instance.achievements.cheatingAreWe);

        // Four D6 taps in a row leave the achievement locked, and the fifth unlocks it.
        play.Do("click D6", "click D6", "click D6", "click D6");
        Assert.False(AchievementsManager.instance.achievements.cheatingAreWe);
        play.Do("click D6");
        Assert.True(AchievementsManager.instance.achievements.cheatingAreWe);
    }

    [Fact]
    public void SecondChanceRerollsALostFlip()
    {
        var play = Play.Match();
        play.Player1Turn();
        Decks decks = Controller.instance.allDecks;
        // Exactly one of the three decks must hold Second Chance, and that deck must also carry at
        // least one of the listed luck cards.
        Deck deck = new[] { decks.merlinusDeck, decks.fibonaciusDeck, decks.luciusDeck }.Single(d => d.cardList.Any(c => c.name == "SecondChance"));
        Assert.Contains(deck.cardList, c => new[] { "FibonaciusChain", "HealingWave", "LadyFortuna", "LuckBringer" }.Contains(c.name));

        int wizards = 1;
        play.Give("SecondChance").Use();
        play.Player1Turn();
        // The seed's draws are 1 and then 0. Under Second Chance the first flip's 1 counts as lost
        // and is rerolled, so 0 is read.
        Random.InitState(SeedFor(wizards, 0));
        Game.coinFlipper.Flip();
        Assert.Equal(0, Game.coinFlipper.LastFlipIndex);

        // The same seed again, with the card spent, keeps the 1, and the match stats count one
        // lost coin.
        Random.InitState(SeedFor(wizards, 0));
        Game.coinFlipper.Flip();
        Assert.Equal(wizards, Game.coinFlipper.LastFlipIndex);
        Assert.Equal(1, Game.matchStatsController.player1Stats.CoinsLost);
    }

    [Fact]
    public void ALostInstantFlipDropsTheRestOfTheCard()
    {
        var play = Play.Match();
        play.Player1Turn();
        Game.Player2.ShieldPoints = 10;
        // A first draw of 1 loses Wall of Fire's flip: the fail animation plays and Player 2's 10
        // shield stays untouched.
        Random.InitState(SeedFor(1, 0));
        play.Give("WallOfFire").Use();
        Assert.True(play.Until(() => Play.Phase != GamePhaseController.GamePhase.ExecutionPhase, 10));
        Assert.Contains("[animation] AttackEffects: FailPlayer1", play.Output);
        Assert.Equal(10, Game.Player2.ShieldPoints);
    }

    [Fact]
    public void NotificationsShowOneMessageEachTwoAndAHalfSeconds()
    {
        var play = new Play();
        Text text = PhotonNotification.instance.notificationText;
        PhotonNotification.instance.Print("one");
        PhotonNotification.instance.Print("two");
        // Messages queue: the second replaces the first only between 2.4 and 2.6 seconds, and each
        // one plays its show animation once.
        Assert.Equal("one", text.text);
        play.Do("wait 2.4");
        Assert.Equal("one", text.text);
        play.Do("wait 0.2");
        Assert.Equal("two", text.text);
        Assert.Equal(2, play.Output.Count(l => l == "[animation] Notification: Show"));

        // Choosing Online queues a connection message of its own, read after three seconds.
        play.Do("click Online", "wait 3", "show Notification");
        Assert.Contains("Canvas/Notification/Text: Connection to server...", play.Text);
    }

    [Fact]
    public void TheChatUtilityScriptsDoTheirPartInTheLobby()
    {
        var play = new Play();
        Assert.NotNull(Object.FindObjectOfType<EventSystem>());
        Assert.NotNull(Object.FindObjectOfType<StandaloneInputModule>());

        play.Do("click Online", "wait 0.1");
        // Play.Find throws InvalidOperationException when no object has the name, so this asserts
        // that no EditorHint exists in the lobby.
        Assert.Throws<System.InvalidOperationException>(() => Play.Find("EditorHint"));
        Text label = Play.Find("Channel").GetComponentInChildren<Text>();
        play.Do("click Channel/Label");
        // Pressing the label darkens it to black, and typing in Search returns it to white.
        Assert.Equal(Color.black, label.color);
        play.Do("type Search ");
        Assert.Equal(Color.white, label.color);

        Play.Find("Channel").GetComponent<ChannelSelector>().SetChannel("Wizards");
        play.Do("click Channel");
        Assert.Equal("Wizards", label.text);
        Assert.Equal("Wizards", Play.Find("CurrentChannel").GetComponent<Text>().text);

        // With the button made non-interactable, a press no longer darkens the label.
        Play.Find("Channel").GetComponent<Button>().interactable = false;
        play.Do("click Channel/Label");
        Assert.Equal(Color.white, label.color);

        IgnoreUiRaycastWhenInactive waiting = Resources.FindObjectsOfTypeAll<IgnoreUiRaycastWhenInactive>().First();
        // While the object is inactive the raycast is rejected, and once activated the result
        // follows activeInHierarchy.
        Assert.False(waiting.IsRaycastLocationValid(new Vector2(0, 0), Camera.main));
        waiting.gameObject.SetActive(true);
        Assert.Equal(waiting.gameObject.activeInHierarchy, waiting.IsRaycastLocationValid(new Vector2(0, 0), Camera.main));
    }

    [Fact]
    public void EffectsPlayTheirClipsCardsOnlyWithVoiceAndClicksAreThrottled()
    {
        var play = Play.Match();
        play.Player1Turn();
        // Hitting, healing and restoring a zeroed shield each play their own clip, even a heal of
        // 0.
        Game.HitPlayer(Game.Player2, 1);
        Game.HealPlayer(Game.Player1, 0);
        Game.Player1.ShieldPoints = 0;
        Game.RestorePlayersShield(Game.Player1, 1);
        Assert.Contains("[sound] Sounds: fireAttack", play.Output);
        Assert.Contains("[sound] Sounds: wizardHurt", play.Output);
        Assert.Contains("[sound] Sounds: shieldRestoreSound", play.Output);

        // A card's voice clip plays only while Settings.voiceOn is true. Player1Turn is called
        // again so the second IronSkin can be played.
        Settings.voiceOn = false;
        play.Give("IronSkin").Use();
        Assert.DoesNotContain("[sound] Sounds: IronSkinVoice", play.Output);
        play.Player1Turn();
        Settings.voiceOn = true;
        play.Give("IronSkin").Use();
        Assert.Contains("[sound] Sounds: IronSkinVoice", play.Output);

        play.Output.Clear();
        Sounds.instance.OnClick();
        Sounds.instance.OnClick();
        play.Do("wait 0.3");
        Sounds.instance.OnClick();
        play.Do("wait 0.2");
        Sounds.instance.OnClick();
        // Of four clicks at 0, 0, 0.3 and 0.5 seconds, only the first and third play, so a repeat
        // within 0.2 seconds is dropped and one after 0.3 is not.
        Assert.Equal(2, play.Output.Count(l => l == "[sound] Sounds: onClick"));
    }
}
