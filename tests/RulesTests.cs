/*
 * Checks game rules against the AI in this process by calling the game manager directly and
 * comparing numbers. `Started` deals a match, waits for Player1's turn with an empty queue, and
 * sets both players to 20 health and 10 shield. The worked values below come from that start.
 * One-shot modifiers, such as ignoring the shield, bonus damage, doubling and the conversions,
 * last only until used or until `NewTurn`. Stats counters persist across `Started` calls within
 * one test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    static GameManager Game { get { return Play.Game; } }

    static Play Started()
    {
        var play = Play.Match();
        play.Player1Turn();
        Game.Player1.HealthPoints = Game.Player2.HealthPoints = 20;
        Game.Player1.ShieldPoints = Game.Player2.ShieldPoints = 10;
        return play;
    }

    [Fact]
    public void DamageGoesThroughTheShieldUnlessItIsBypassed()
    {
        Started();
        // 5 damage against 3 shield: the shield takes 3 and is emptied, and health goes 20 to 18.
        Game.Player2.ShieldPoints = 3;
        Game.HitPlayer(Game.Player2, 5);
        Assert.Equal((18, 0), (Game.Player2.HealthPoints, Game.Player2.ShieldPoints));

        Game.Player2.ShieldPoints = 10;
        // The `true` argument skips the shield: 4 damage takes health 18 to 14 and leaves shield
        // at 10.
        Game.HitPlayer(Game.Player2, 4, true);
        Assert.Equal((14, 10), (Game.Player2.HealthPoints, Game.Player2.ShieldPoints));

        // This holds for one hit only: the first 4 takes health 14 to 10, and the second lands on
        // the shield, 10 to 6.
        Game.NextDamageIgnoreShield();
        Game.HitPlayer(Game.Player2, 4);
        Game.HitPlayer(Game.Player2, 4);
        Assert.Equal((10, 6), (Game.Player2.HealthPoints, Game.Player2.ShieldPoints));
    }

    [Fact]
    public void BonusDamageIsUsedOnceAndDoublingDoublesTheWhole()
    {
        Started();
        // Bonus and doubling together give (3 + 2) × 2 = 10, all taken by the 10 shield, so health
        // stays 20.
        Game.AddBonusDamage(2);
        Game.DoubleNextEffect();
        Game.HitPlayer(Game.Player2, 3);
        Assert.Equal((20, 0), (Game.Player2.HealthPoints, Game.Player2.ShieldPoints));

        // After `NewTurn` neither modifier is left: 3 damage against an empty shield takes health
        // 20 to 17.
        Game.NewTurn();
        Game.HitPlayer(Game.Player2, 3);
        Assert.Equal(17, Game.Player2.HealthPoints);
    }

    [Fact]
    public void ConversionsTurnDamageIntoHealingAndShieldIntoDamage()
    {
        Started();
        Game.Player1.HealthPoints = 10;
        // The next damage heals the attacker instead: Player1 goes 10 + 4 = 14, and Player2 keeps
        // 20 health and 10 shield.
        Game.DamageAndHealthConvertation();
        Game.HitPlayer(Game.Player2, 4);
        Assert.Equal((14, 20, 10), (Game.Player1.HealthPoints, Game.Player2.HealthPoints, Game.Player2.ShieldPoints));

        Game.NewTurn();
        Game.Player2.ShieldPoints = 0;
        // Restoring 3 shield to Player1 instead deals 3 damage; Player2 has no shield, so health
        // goes 20 to 17.
        Game.DamageAndShieldConvertation();
        Game.RestorePlayersShield(Game.Player1, 3);
        Assert.Equal((17, 0), (Game.Player2.HealthPoints, Game.Player2.ShieldPoints));
    }

    [Fact]
    public void HealingAndShieldStopAtTheirMaximum()
    {
        Started();
        Game.Player1.HealthPoints = 18;
        // 18 + 5 stops at the maximum of 20; healing again at full sets the `hasteMakesWaste`
        // achievement.
        Game.HealPlayer(Game.Player1, 5);
        Assert.Equal(20, Game.Player1.HealthPoints);
        Game.HealPlayer(Game.Player1, 5);
        Assert.Equal(20, Game.Player1.HealthPoints);
        Assert.True(AchievementsManager.instance.achievements.hasteMakesWaste);

        Game.Player1.ShieldPoints = 8;
        Game.RestorePlayersShield(Game.Player1, 4);
        Assert.Equal(10, Game.Player1.ShieldPoints);
        // The `true` argument lets shield pass its maximum: 10 + 4 = 14.
        Game.RestorePlayersShield(Game.Player1, 4, true);
        Assert.Equal(14, Game.Player1.ShieldPoints);
    }

    [Fact]
    public void ABarChangedAgainMidWaySettlesAtTheLastValue()
    {
        var play = Started();
        // Health is changed again while the bar is still moving; 3 s later the bar must show 20 of
        // 20, a fill of 1.
        Game.Player1.HealthPoints = 2;
        play.Host.Wait(0.5f);
        Game.Player1.HealthPoints = 20;
        play.Host.Wait(3);
        Assert.Equal(1f, Game.player1HealthBar.linkedBar.fillAmount);
    }

    [Fact]
    public void FatigueCostsFiveAndRefillsTheDeck()
    {
        var play = Started();
        while (Game.cardDistributor.player1deck.CardsLeft > 0) Game.cardDistributor.player1deck.TakeTopCard();

        Game.Fatigue(Game.Player1);

        // Fatigue takes 5 health, 20 to 15, and refills the deck to the full deck list count.
        Assert.Equal(15, Game.Player1.HealthPoints);
        Assert.Equal(Controller.instance.game.firstPlayerDeck.cardList.Count, Game.cardDistributor.player1deck.CardsLeft);
        // Play then goes on, with more health lost or Player2's turn reached.
        Assert.True(play.Until(() => Game.Player1.HealthPoints < 15 || Play.Phase == GamePhaseController.GamePhase.Player2Turn));
    }

    [Fact]
    public void TheWinCheckAndConcessionEndTheMatchForTheOtherPlayer()
    {
        var play = Started();
        // Player2 conceding makes Player1 the winner, ends the phase and counts one win.
        Game.Concede(Game.Player2);
        Assert.Same(Game.Player1, Game.Winner);
        Assert.Equal(GamePhaseController.GamePhase.GameOverPhase, Play.Phase);
        Assert.Equal(1, StatsManager.instance.statsData.matchesWon);
        Assert.True(play.Until(() => Game.gamePhaseController.gameOverScreen.activeSelf, 5));

        // A second match in the same process, so counters kept from the first still count.
        var both = Started();
        Game.Player1.HealthPoints = 0;
        Game.Player2.HealthPoints = 0;
        // With both at 0 health, Player2, the AI, is the winner.
        Game.CheckWinCondition();
        Assert.Same(Game.Player2, Game.Winner);
        Assert.Equal(1, StatsManager.instance.statsData.matchesWonAI);
    }

    [Fact]
    public void AComboKeepsTheTurnAndAnyOtherCardEndsIt()
    {
        var play = Started();
        // `true` ends execution with Player1 still on turn; `false` passes through distribution to
        // Player2.
        Game.gamePhaseController.ExecutionPhase();
        Game.gamePhaseController.EndExecutionPhase(true);
        Assert.Equal(GamePhaseController.GamePhase.Player1Turn, Play.Phase);

        Game.gamePhaseController.ExecutionPhase();
        Game.gamePhaseController.EndExecutionPhase(false);
        Assert.Equal(GamePhaseController.GamePhase.DistributionPhase, Play.Phase);
        Assert.True(play.Until(() => Play.Phase == GamePhaseController.GamePhase.Player2Turn, 10));
    }

    [Fact]
    public void TheAIHealsWhenLowAndFinishesWhenItCan()
    {
        var play = Started();
        Transform hand = Game.cardDistributor.player2Hand;
        // `Destroy` takes effect at the end of a frame, so a frame runs before new cards are
        // given.
        foreach (Transform slot in hand) Object.Destroy(slot.gameObject);
        play.Host.Frame();
        CardController heal = play.Give("HealingHand", hand, Game.Player2);
        CardController bolt = play.Give("LightningBolt", hand, Game.Player2);
        play.Give("IronSkin", hand, Game.Player2);
        // Sends the turn back to Player1 once each AI turn ends.
        Game.gamePhaseController.nextPlayerTurn = GamePhaseController.GamePhase.Player1Turn;

        // At 5 health the AI plays the healing card; then, with Player1 at 3 health and no shield,
        // it plays the bolt.
        Game.Player2.HealthPoints = 5;
        Game.ai.StartTurn();
        Assert.Contains(heal.GetComponent<Card>(), Game.cardHistory.usedCardsThisTurn);

        Game.Player1.HealthPoints = 3;
        Game.Player1.ShieldPoints = 0;
        Game.ai.StartTurn();
        Assert.Contains(bolt.GetComponent<Card>(), Game.cardHistory.usedCardsThisTurn);
    }

    [Fact]
    public void BlessOfOddsRatesTheCastersRiseToTheMeanAsHealForTheAI()
    {
        var play = Started();
        // With caster health 4 and opponent health 20, the mean is (4 + 20) / 2 = 12, a rise of 8
        // rated as both damage and heal.
        Game.Player1.HealthPoints = 4;
        Card bless = play.Give("BlessOfOdds").GetComponent<Card>();
        bless.GetPotentialCardStats();
        Assert.Equal((8, 8), (bless.damage, bless.heal));
    }

    [Fact]
    public void DoubleEdgeChoosesForTheAIByItsHealth()
    {
        var play = Started();
        Game.gamePhaseController.nextPlayerTurn = GamePhaseController.GamePhase.Player1Turn;
        // The AI at 15 health must make its choice alone, hitting Player1's shield and leaving the
        // choice buttons hidden.
        Game.Player2.HealthPoints = 15;
        CardController card = play.Give("DoubleEdge", Game.cardDistributor.player2Hand, Game.Player2);
        card.Use();
        Assert.True(play.Until(() => Game.Player1.ShieldPoints < 10, 5));
        Assert.False(card.GetComponent<DoubleEdge>().buttons.activeSelf);
    }

    [Fact]
    public void TheDeckIsShuffledFromTheSeedAndDealtFromTheTop()
    {
        Started();
        DeckController deck = Game.cardDistributor.player1deck;
        // After preparing, the deck holds the whole deck list; taking every card leaves the count
        // text at 0, and all names differ.
        deck.PrepairDeck();
        int count = deck.CardsLeft;
        Assert.Equal(Controller.instance.game.firstPlayerDeck.cardList.Count, count);
        string[] first = Enumerable.Range(0, count).Select(i => deck.TakeTopCard().name).ToArray();
        Assert.Equal("0", deck.countText.text);
        Assert.Equal(count, first.Distinct().Count());

        // Preparing again must give a different order, since the shuffle draws new random values.
        deck.PrepairDeck();
        string[] second = Enumerable.Range(0, count).Select(i => deck.TakeTopCard().name).ToArray();
        Assert.NotEqual(first, second);
    }
}
