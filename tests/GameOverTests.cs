/*
 * Plays matches to their end and checks the game over board, the buttons that leave it, and the
 * lifetime stats and achievements kept between runs. End reaches game over either by a Lightning
 * Bolt on an AI left with 1 health and no shield or by Player 1 conceding. It then waits three
 * more seconds so the board is filled before a test reads it. The persistence tests reuse
 * play.Data in a new Play so that saved files are read back on the next start.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    static GameManager Game { get { return Play.Game; } }

    static string Board(string name)
    {
        // Find_ is used because it also reaches children of inactive objects on the game over
        // screen.
        return Game.gamePhaseController.gameOverScreen.transform.Find_(name).GetComponent<TextMeshProUGUI>().text;
    }

    /// <summary>Player 1 finishes the AI with a Lightning Bolt, or the AI finishes Player 1 with a concession.</summary>
    static void End(Play play, bool player1Wins)
    {
        // Player1Turn comes first so the bolt can be played from Player 1's turn.
        play.Player1Turn();
        if (player1Wins)
        {
            Game.Player2.HealthPoints = 1;
            Game.Player2.ShieldPoints = 0;
            play.Give("LightningBolt").Use();
        }
        else
        {
            Game.Concede(Game.Player1);
        }
        // The game over screen has to be active and the queue idle within 10 before the
        // three-second wait.
        Assert.True(play.Until(() => Game.gamePhaseController.gameOverScreen.activeSelf && Play.QueueIdle, 10));
        play.Host.Wait(3);
    }

    [Fact]
    public void TheBoardShowsTheMatchAndAgainAndMenuLeaveIt()
    {
        var play = Play.Match();
        End(play, true);

        PostMatchScreenImagesManager images = Game.gamePhaseController.gameOverScreen.GetComponent<PostMatchScreenImagesManager>();
        // Only the winner's victory field gets the sprite tag, and the loser's is empty.
        Assert.Equal("<sprite=0>", Board("Board/Player1Victory"));
        Assert.Equal("", Board("Board/Player2Victory"));
        // The winner's score repeats Player 1's total, in font size 46.
        Assert.Equal(Board("Board/Player1TotalScore"), Board("Board/WinnerScore"));
        Assert.Equal(46, Game.matchStatsController.GetComponent<MatchStatsUI>().winnerScore.fontSize);
        Assert.Equal(("StatsWin", "StatsLose", "AIPortrait"), (images.player1Frame.sprite.name, images.player2Frame.sprite.name, images.player2PortraitImage.sprite.name));
        Assert.Equal(("Demons deck", "Wizard side", "Player 2"), (images.player1DeckText.text, images.player2CoinSide.text, images.player2Name.text));
        // The finishing card fills slot 0, and slot 1 stays hidden when only one card ended the
        // match.
        Assert.Equal("Lightning Bolt", Board("FinishingMove/Card0/Name"));
        Assert.False(Game.gamePhaseController.gameOverScreen.transform.Find_("FinishingMove/Card1").gameObject.activeSelf);
        Assert.Contains("[sound] Sounds: gameWonSound", play.Output);

        // Again starts a new match against a fresh AI, back to 20 health, 10 shield and a
        // five-card hand.
        play.Do("click Again");
        Assert.False(Game.gamePhaseController.gameOverScreen.activeSelf);
        play.Player1Turn();
        Assert.Equal("20", Game.player2HealthBar.linkedText.text);
        Assert.Equal(5, Game.cardDistributor.player1Hand.childCount);
        Assert.Equal(new[] { 20, 10 }, new[] { Game.Player2.HealthPoints, Game.Player2.ShieldPoints });

        End(play, false);
        Assert.Contains("[sound] Sounds: gameLostSound", play.Output);
        // Menu, after two seconds, returns to the main screen, hides the play field, clears
        // gameStarted, empties Player 1's hand and raises no exception.
        play.Do("click Menu", "wait 2");
        Assert.True(Play.Find("MainScreen").activeInHierarchy);
        Assert.False(Game.playField.activeInHierarchy);
        Assert.False(Game.gameStarted);
        Assert.Equal(0, Game.cardDistributor.player1Hand.childCount);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void MenuInTheAIsTurnLeavesTheNextMatchWorking()
    {
        var play = Play.Match();
        play.Player1Turn();
        play.Give("LightningBolt").Use();
        Assert.True(play.Until(() => Play.Phase == GamePhaseController.GamePhase.Player2Turn));
        // Leaving during the AI's turn and setting up a new match through the menu must still deal
        // five cards to each hand.
        play.Do("click ExitMatch", "wait 2", "click Play", "wait 1", "drag Player1 AzazellMerlinus/Demons", "drag AI AzazellMerlinus/Wizards",
            "wait 1", "click LetsPlay", "wait 12");
        Assert.True(Game.gameStarted);
        Assert.Equal((5, 5), (Game.cardDistributor.player1Hand.childCount, Game.cardDistributor.player2Hand.childCount));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void LifetimeStatsAreSavedAfterEachMatchAndShownOnTheTokens()
    {
        var play = Play.Match();
        End(play, true);
        play.Do("click Again");
        End(play, false);

        // Stats.dat is JSON after one win and one loss. The last match was the concession, so it
        // counts no victory and no cards used.
        string json = File.ReadAllText(Path.Combine(play.Data, "Stats.dat"));
        Assert.Contains("\"matchesWon\":1", json);
        Assert.Contains("\"matchesWonAI\":1", json);
        Assert.Contains("\"lastMatchVictory\":false", json);
        Assert.Contains("\"lastMatchCardsUsed\":0", json);

        // A new start on the same data shows the saved wins on the tokens: 1 for Player 1, 0 for
        // Player 2 and 1 for the AI.
        new Play(data: play.Data).Do("click Play");
        Assert.Equal(("1", "0", "1"), (Play.Find("Player1").transform.Find_("Victories").GetComponent<UnityEngine.UI.Text>().text,
            Play.Find("Player2").transform.Find_("Victories").GetComponent<UnityEngine.UI.Text>().text,
            Play.Find("AI").transform.Find_("Victories").GetComponent<UnityEngine.UI.Text>().text));
    }

    [Fact]
    public void MatchScoresAndTheLifetimeMergeKeepBestsAndAddTotals()
    {
        var play = Play.Match();
        play.Player1Turn();
        // The lifetime values are set first so the merge can be checked: a best above the match's
        // stays, and totals add.
        StatsManager.instance.statsData.maxDamageOneTurn = 50;
        StatsManager.instance.statsData.totalCoinsLost = 3;
        var stats = new PlayerMatchStats();
        stats.AddPlayTime(120.7f);
        stats.AddMatchDamage(40);
        stats.Win();
        stats.Win();
        stats.DeckEnded();
        stats.DeckEnded();
        stats.CoinLost();
        stats.CoinLost();
        stats.CheckForMaxDamageOneTurn(10);
        stats.CheckForMaxHealOneTurn(7);
        stats.AddMatchStatsToOverallStats();

        // These scores come from 120.7 seconds, 40 damage, two wins and two deck-outs, and they
        // sum to 1180.
        Assert.Equal((180, 200, 500, 300), (stats.score.timeScore, stats.score.damageScore, stats.score.victoryScore, stats.score.outOfDeckScore));
        Assert.Equal(1180, stats.score.TotalScore);
        // The lifetime best damage stays 50 over the match's 10, the heal best takes the match's
        // 7, and coins lost add to 3 + 2 = 5.
        Assert.Equal((50, 7, 5), (StatsManager.instance.statsData.maxDamageOneTurn, StatsManager.instance.statsData.maxHealOneTurn, StatsManager.instance.statsData.totalCoinsLost));

        stats.AddPlayTime(3725);
        Game.matchStatsController.GetComponent<MatchStatsUI>().SetPlayersStats(stats, new PlayerMatchStats());
        // The board formats the play time in hours, minutes and seconds and shows a time score of
        // 0.
        Assert.Equal("1h 2m 5s", Board("Board/Player1Time"));
        Assert.Equal("0", Board("Board/Player1TimeScore"));
    }

    [Fact]
    public void AchievementsUnlockOnceWithAPopupAndAreKept()
    {
        var play = Play.Match();
        End(play, true);

        AchievementsData achievements = AchievementsManager.instance.achievements;
        // The first win unlocks Beginner's Luck, stored at index 1, plays the achievement sound
        // and shows the popup's title and description.
        Assert.True(achievements.beginnersLuck);
        Assert.Contains(1, achievements.unlockedAchievementsIndexes);
        Assert.Contains("[sound] Sounds: achivementSound", play.Output);
        Assert.True(Game.matchStatsController.player1Stats.Achievements >= 1);
        play.Do("show AchievementPopup");
        Assert.Contains(play.Output, line => line.StartsWith("Canvas/AchievementPopup/Title: "));
        Assert.Contains("Canvas/AchievementPopup/Description: ", play.Text);

        Game.gamePhaseController.nextPlayerTurn = GamePhaseController.GamePhase.Player1Turn;
        Game.HitPlayer(Game.Player1, 40, true);
        // A 40-point hit to Player 1 with the extra flag set, while Player 1's turn is next, must
        // not unlock Berserk.
        Assert.False(achievements.berserk);

        int count = achievements.unlockedAchievementsCount, score = achievements.achievementScore;
        AchievementsManager.instance.BeginnersLuck();
        // Calling the unlock again changes neither the count nor the score, so an achievement
        // counts once.
        Assert.Equal((count, score), (achievements.unlockedAchievementsCount, achievements.achievementScore));

        play.Do("click Again");
        End(play, false);
        Assert.True(AchievementsManager.instance.achievements.onceBitten);

        // A new start on the same data must restore both unlocks, with the count equal to the
        // stored index list.
        new Play(data: play.Data);
        Assert.True(AchievementsManager.instance.achievements.beginnersLuck && AchievementsManager.instance.achievements.onceBitten);
        Assert.Equal(AchievementsManager.instance.achievements.unlockedAchievementsCount, AchievementsManager.instance.achievements.unlockedAchievementsIndexes.Count);
    }

    [Fact]
    public void AddictedPerfectionistNeedsTheOther37()
    {
        Play.Match().Player1Turn();
        AchievementsManager manager = AchievementsManager.instance;
        // At 36 other unlocks the achievement stays locked, and at 37 it unlocks and lifts the
        // count to 38.
        manager.achievements.unlockedAchievementsCount = 36;
        manager.AddictedPerfectionist();
        Assert.False(manager.achievements.addictedPerfectionist);
        manager.achievements.unlockedAchievementsCount = 37;
        manager.AddictedPerfectionist();
        Assert.True(manager.achievements.addictedPerfectionist);
        Assert.Equal(38, manager.achievements.unlockedAchievementsCount);
    }
}
