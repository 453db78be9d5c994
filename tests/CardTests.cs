/*
 * Drives full matches through the Play harness to check how cards leave the hand and what they do
 * to the board. Each test starts a match with Play.Match, gives Player 1 the turn, then plays
 * cards by simulated taps, holds and drags, or by calling CardController.Use on a card from
 * play.Give. Board writes four health and shield values and State reads them back in the same
 * order, so expected arrays compare directly. Use waits for the execution phase to end and the
 * effect queue to go idle before a test reads the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CardTests
{
    /// <summary>
    /// Shorthand for the harness's GameManager, shared by every helper and test here.
    /// </summary>
    static GameManager Game { get { return Play.Game; } }

    /// <summary>
    /// Writes the order that State reads back, Player 1 health and shield then Player 2 health and
    /// shield, so an InlineData row and its expected values line up position by position.
    /// </summary>
    static void Board(int health1, int shield1, int health2, int shield2)
    {
        Game.Player1.HealthPoints = health1;
        Game.Player1.ShieldPoints = shield1;
        Game.Player2.HealthPoints = health2;
        Game.Player2.ShieldPoints = shield2;
    }

    static int[] State { get { return new[] { Game.Player1.HealthPoints, Game.Player1.ShieldPoints, Game.Player2.HealthPoints, Game.Player2.ShieldPoints }; } }

    /// <summary>Plays the card from Player 1's hand and runs until its execution has ended.</summary>
    static void Use(Play play, CardController card)
    {
        card.Use();
        // A card with a DoubleEdge component does not finish until its D6 button is clicked, so
        // the helper clicks it for such cards.
        DoubleEdge doubleEdge = card.GetComponent<DoubleEdge>();
        if (doubleEdge != null) play.Do("click DoubleEdge/Buttons/D6");
        // Until returns false if the condition is still unmet at the limit, and the card's name
        // then becomes the failure message.
        Assert.True(play.Until(() => Play.Phase != GamePhaseController.GamePhase.ExecutionPhase && Play.QueueIdle, 30), card.name);
    }

    [Fact]
    public void TapShowsTheCardWindowWhichBrowsesAndUsesTheHand()
    {
        var play = Play.Match();
        play.Player1Turn();
        string second = Game.cardDistributor.player1Hand.GetChild(1).GetChild(0).name;

        // Tapping the first card opens the window on it, and Right moves it to the second card,
        // whose name was saved above.
        play.Do("click Player1Hand/#0/#0", "click ShowCardWindow/Right");
        // The window's title must match the label text inside the second card, and the left arrow
        // appears once there is a card before it.
        Assert.Equal(Game.cardDistributor.player1Hand.GetChild(1).GetChild(0).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text, Game.showCardWindow.cardName.text);
        Assert.True(Game.showCardWindow.leftArrow.activeSelf);

        play.Do("click ShowCardWindow/Use");
        Assert.False(Game.showCardWindow.gameObject.activeSelf);
        // Use in the window plays the shown card, the second one, not the card that was tapped.
        Assert.Equal(second, Game.cardHistory.usedCardsPlayer1.Last().name);
    }

    [Fact]
    public void HoldEnlargesAndADropAwayFromTheCentreReturnsTheCard()
    {
        var play = Play.Match();
        play.Player1Turn();
        Transform card = Game.cardDistributor.player1Hand.GetChild(0).GetChild(0);

        float largest = 0;
        // Clamp with the running value as its floor keeps the largest scale seen so far, capped at
        // 10.
        Engine.AfterFrame += () => largest = Mathf.Clamp(card.localScale.x, largest, 10);
        play.Do("hold Player1Hand/#0/#0 0.6");
        // A 0.6 hold peaks at exactly 1.8 and, unlike a tap, does not open the card window.
        Assert.Equal(1.8f, largest);
        Assert.False(Game.showCardWindow.gameObject.activeSelf);
        // A drop on the deck instead of the centre puts the card back in its original hand slot
        // and records no use.
        play.Do("wait 1", "drag Player1Hand/#0/#0 Player1Deck", "wait 1");
        Assert.Same(Game.cardDistributor.player1Hand.GetChild(0), card.parent);
        Assert.Empty(Game.cardHistory.usedCardsPlayer1);
    }

    [Fact]
    public void ADropOnTheCentrePlaysAndCardsAreUnavailableOutOfTurn()
    {
        var play = Play.Match();
        play.Player1Turn();
        Card card = Game.cardDistributor.player1Hand.GetChild(0).GetComponentInChildren<Card>();

        play.Do("drag Player1Hand/#0/#0 Centre");
        Assert.Same(Game.centre, card.transform.parent);
        Assert.Contains(card, Game.cardHistory.usedCardsPlayer1);

        // Once the turn passes to the AI, Player 1's cards report Available as false and a drag to
        // the centre no longer plays them.
        Assert.True(play.Until(() => Play.Phase == GamePhaseController.GamePhase.Player2Turn));
        Card waiting = Game.cardDistributor.player1Hand.GetChild(0).GetComponentInChildren<Card>();
        Assert.False(waiting.Available);
        play.Do("drag Player1Hand/#0/#0 Centre");
        Assert.NotSame(Game.centre, waiting.transform.parent);
    }

    [Fact]
    public void EveryCardRunsItsEffectThroughTheQueueAndEndsItsExecution()
    {
        var play = Play.Match();
        string last = "";
        foreach (string cardClass in Scenes.AllCards)
        {
            // A match that the last card or the AI ended gives way to a new one.
            play.Until(() => Play.Phase == GamePhaseController.GamePhase.Player1Turn && Play.QueueIdle || Play.Phase == GamePhaseController.GamePhase.GameOverPhase);
            if (Play.Phase == GamePhaseController.GamePhase.GameOverPhase) play = Play.Match();
            // On a timeout the message names the card played on the previous pass, since that is
            // the card that left the match stuck.
            Assert.True(play.Until(() => Play.Phase == GamePhaseController.GamePhase.Player1Turn && Play.QueueIdle), last);
            last = cardClass;
            // Every card starts from the same 12/5 board on both sides, so each effect runs with
            // room to hit, heal and shield.
            Board(12, 5, 12, 5);
            // The AI's used-card count from before the play tells the two branches below apart.
            int before = Game.cardHistory.usedCardsPlayer2.Count;
            CardController card = play.Give(cardClass);
            Use(play, card);

            Assert.Contains(card.GetComponent<Card>(), Game.cardHistory.usedCardsPlayer1);
            Assert.Same(Game.centre, card.transform.parent);
            // A combo card leaves the turn with Player 1 and the AI plays nothing. Any other card
            // must hand over until the AI uses a card or the match ends.
            if (card.GetComponent<Card>().combo)
            {
                Assert.Equal(GamePhaseController.GamePhase.Player1Turn, Play.Phase);
                Assert.Equal(before, Game.cardHistory.usedCardsPlayer2.Count);
            }
            else
            {
                Assert.True(play.Until(() => Game.cardHistory.usedCardsPlayer2.Count > before || Play.Phase == GamePhaseController.GamePhase.GameOverPhase), cardClass);
            }
            Assert.Equal(0, Engine.ExceptionCount);
        }
        // The list must hold 73 distinct names, so a duplicate or a missing entry fails the test.
        Assert.Equal(73, Scenes.AllCards.Distinct().Count());
    }

    [Theory]
    [InlineData("LightningBolt", 20, 10, 20, 10, 20, 10, 20, 6)]
    [InlineData("Disarm", 20, 10, 20, 10, 20, 10, 20, 0)]
    [InlineData("EvilTwist", 20, 10, 20, 10, 20, 10, 15, 10)]
    [InlineData("Demonologist", 20, 10, 20, 10, 20, 10, 20, 6)]
    [InlineData("GroundShake", 20, 10, 20, 4, 20, 10, 14, 0)]
    [InlineData("HealingHand", 15, 10, 20, 10, 17, 10, 20, 10)]
    [InlineData("IronSkin", 20, 3, 20, 10, 20, 7, 20, 10)]
    [InlineData("MassiveHeal", 10, 2, 20, 10, 14, 6, 20, 10)]
    [InlineData("Adamiantine", 20, 3, 20, 10, 20, 10, 20, 10)]
    [InlineData("StreamOfLife", 10, 6, 20, 10, 16, 6, 20, 10)]
    [InlineData("DaaanasGift", 20, 10, 20, 2, 20, 10, 20, 7)]
    public void FixedEffectsChangeTheBoardByTheirAmounts(string cardClass, int h1, int s1, int h2, int s2, int eh1, int es1, int eh2, int es2)
    {
        var play = Play.Match();
        play.Player1Turn();
        // Example: GroundShake from 20/10 against 20/4 expects 20/10 and 14/0, so the opponent's 4
        // shield goes first and 6 health follows.
        Board(h1, s1, h2, s2);
        CardController card = play.Give(cardClass);
        card.Use();
        Assert.True(play.Until(() => Play.Phase != GamePhaseController.GamePhase.ExecutionPhase, 10));
        Assert.Equal(new[] { eh1, es1, eh2, es2 }, State);
    }

    [Fact]
    public void ArmingCardsChangeTheNextCard()
    {
        var play = Play.Match();
        play.Player1Turn();
        Board(20, 10, 20, 10);
        Use(play, play.Give("ElvenPoison"));
        Use(play, play.Give("LightningBolt"));
        // ElvenPoison turns the next Lightning Bolt onto health: 20 drops to 12 and the 10 shield
        // is left untouched.
        Assert.Equal(new[] { 20, 10, 12, 10 }, State);

        play.Player1Turn();
        Board(20, 10, 20, 10);
        Use(play, play.Give("EvilProdigy"));
        Use(play, play.Give("LightningBolt"));
        // With EvilProdigy the same bolt takes the shield from 10 to 2, where the plain bolt in
        // the theory takes it only to 6.
        Assert.Equal(new[] { 20, 10, 20, 2 }, State);

        play.Player1Turn();
        Board(10, 3, 20, 10);
        Use(play, play.Give("Transmutation"));
        Use(play, play.Give("LightningBolt"));
        // Transmutation turns the bolt into healing for Player 1: 10 health becomes 14.
        Assert.Equal(new[] { 14, 3, 20, 10 }, State);

        play.Player1Turn();
        Board(20, 3, 20, 10);
        Use(play, play.Give("Translocation"));
        Use(play, play.Give("IronSkin"));
        // IronSkin alone raises Player 1's shield from 3 to 7. After Translocation, the opponent's
        // shield drops from 10 to 6 and Player 1's stays at 3.
        Assert.Equal(new[] { 20, 3, 20, 6 }, State);

        play.Player1Turn();
        Use(play, play.Give("ManInBlack"));
        Use(play, play.Give("LadyInRed"));
        Use(play, play.Give("LadyFortuna"));
        Game.d6Flipper.Flip();
        Game.d20Flipper.Flip();
        Game.coinFlipper.Flip();
        // The three cards fix the next results: 6 on the D6, 20 on the D20 and 0 on the coin.
        Assert.Equal(new[] { 6, 20, 0 }, new[] { Game.d6Flipper.LastFlipIndex, Game.d20Flipper.LastFlipIndex, Game.coinFlipper.LastFlipIndex });
    }
}
