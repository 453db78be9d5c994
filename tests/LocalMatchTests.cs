/*
 * Starts local matches through the choose menu, or through a script of the same commands, and
 * checks what Let's Play sets up. The tokens dragged onto a pack's sides pick the game type, the
 * decks, the characters and the sides, and the deal gives five cards to each hand. TurnStarted
 * serves as the wait condition, since a turn phase is only reached after the deal.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LocalMatchTests
{
    /// <summary>
    /// Requires both gameStarted and a turn phase, so setup and execution phases do not count as
    /// started.
    /// </summary>
    static bool TurnStarted { get { return Play.Game.gameStarted && (Play.Phase == GamePhaseController.GamePhase.Player1Turn || Play.Phase == GamePhaseController.GamePhase.Player2Turn); } }

    [Fact]
    public void LetsPlaySetsTheDecksFillsTheFieldStartsAndDealsFiveAndFive()
    {
        // The Player 1 token goes on the Demons side and the AI on the Wizards side of the first
        // pack.
        var play = new Play().Do("click Play", "wait 1", "drag Player1 AzazellMerlinus/Demons", "drag AI AzazellMerlinus/Wizards", "wait 1", "click LetsPlay");
        Assert.True(play.Until(() => TurnStarted, 20));

        Game game = Controller.instance.game;
        Assert.Equal(GameType.PvE, game.type);
        Assert.Same(Controller.instance.allDecks.azazellDeck, game.firstPlayerDeck);
        Assert.Same(Controller.instance.allDecks.merlinusDeck, game.secondPlayerDeck);
        Assert.Equal("AzazellPlayer1Down", Play.Game.playFieldSetup.bottomPortrait.sprite.name);
        Assert.Equal("MerlinusPlayer2Up", Play.Game.playFieldSetup.topPortrait.sprite.name);
        Assert.Equal(new[] { 20, 10, 20, 10 }, new[] { Play.Game.Player1.HealthPoints, Play.Game.Player1.ShieldPoints, Play.Game.Player2.HealthPoints, Play.Game.Player2.ShieldPoints });
        Assert.Equal("Demons", Play.Game.Player1.side);
        CardDistributor distributor = Play.Game.cardDistributor;
        Assert.Equal(5, distributor.player1Hand.childCount);
        Assert.Equal(5, distributor.player2Hand.childCount);
        // The deck counter drops by the five dealt cards, and its text shows the same number.
        Assert.Equal(game.firstPlayerDeck.cardList.Count - 5, distributor.player1deck.CardsLeft);
        Assert.Equal((distributor.player1deck.CardsLeft).ToString(), distributor.player1deck.countText.text);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheShownPackAndTheSidesPickTheCharacters()
    {
        // Next shows the second pack. A Player 2 token instead of the AI makes the match PvP.
        var play = new Play().Do("click Play", "wait 1", "click Next", "wait 1", "drag Player1 GorrahFibonacius/Wizards",
            "drag Player2 GorrahFibonacius/Demons", "wait 1", "click LetsPlay");
        Assert.True(play.Until(() => TurnStarted, 20));

        Assert.Equal(GameType.PvP, Controller.instance.game.type);
        // The side picks the character: Wizards gives Fibonacius to Player 1 and Demons gives
        // Gorrah to Player 2.
        Assert.Equal("Fibonacius", Controller.instance.game.firstPlayerCharacter);
        Assert.Equal("Gorrah", Controller.instance.game.secondPlayerCharacter);
        Assert.Equal("Wizards", Play.Game.Player1.side);
    }

    static string[] Script()
    {
        // Walks up from the working directory until a folder holds scripts/match-vs-ai.txt. If
        // none does, GetDirectoryName returns null at the root and Path.Combine throws.
        string dir = Directory.GetCurrentDirectory();
        while (!File.Exists(Path.Combine(dir, "scripts", "match-vs-ai.txt"))) dir = Path.GetDirectoryName(dir);
        return File.ReadAllLines(Path.Combine(dir, "scripts", "match-vs-ai.txt"));
    }

    [Fact]
    public void TheReadmeScriptPlaysAMatchAgainstTheAIToTheGameOverScreen()
    {
        // Seed 3 fixes the random draws so the scripted match ends the same way on each run.
        var play = new Play(seed: 3).Do(Script());

        Assert.True(Play.Find("GameOverScreen").activeInHierarchy);
        Assert.Contains("Canvas/PlayfieldScreen/BottomPortraitBackground/HealthTextBottom/Player1Health/Value: 20", play.Text);
        Assert.Contains("GameOverScreen/Board/Player1TotalScore: ", play.Text);
        Assert.NotEmpty(Play.Game.cardHistory.usedCardsPlayer2);
        // The match must end with one player at 0 health and the stats file written.
        Assert.True(Play.Game.Player1.HealthPoints == 0 || Play.Game.Player2.HealthPoints == 0);
        Assert.True(File.Exists(Path.Combine(play.Data, "Stats.dat")));
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
