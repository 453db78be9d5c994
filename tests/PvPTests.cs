/*
 * Plays a two-person match in this process, with both hands driven through the host, and checks
 * how the board turns each turn. In each of four turns it waits for either side's turn with an
 * empty queue and checks the field rotation, portrait sprite and gradients. A drag from the hand
 * not on turn must hit the covering gradient, while the face-up card of the side on turn is
 * played. After a concession, drags from both hands must be covered by the game-over screen and
 * add no used cards. The engine must report no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PvPTests
{
    static GameManager Game { get { return Play.Game; } }

    [Fact]
    public void BothHandsPlayAndTheFieldTurnsForPlayer2()
    {
        var play = Play.Match("Player2", seed: 2);
        for (int turn = 0; turn < 4; turn++)
        {
            Assert.True(play.Until(() => (Play.Phase == GamePhaseController.GamePhase.Player1Turn || Play.Phase == GamePhaseController.GamePhase.Player2Turn) && Play.QueueIdle));
            bool second = Play.Phase == GamePhaseController.GamePhase.Player2Turn;
            // The centre is turned 180 degrees on Player2's turn and 0 on Player1's.
            Assert.Equal(second ? 180 : 0, Game.fieldPvPRotator.playFieldcentre.rotation.eulerAngles.z);
            Assert.Equal(second ? "AzazellPlayer1Up" : "AzazellPlayer1Down", Game.fieldPvPRotator.player1PortraitImage.sprite.name);
            Assert.Equal(second, Game.bottomGradient.activeSelf);
            Assert.Equal(!second, Game.topGradient.activeSelf);

            // Drags from the side not on turn; the last output line must say the gradient covered
            // it.
            play.Do("drag " + (second ? "Player1Hand" : "Player2Hand") + "/#0/#0 Centre");
            Assert.EndsWith("is covered by " + (second ? "BottomGradient" : "TopGradient"), play.Output.Last());

            Transform hand = second ? Game.cardDistributor.player2Hand : Game.cardDistributor.player1Hand;
            Card card = hand.GetChild(0).GetComponentInChildren<Card>();
            // The hand on turn must show card faces, not the deck back.
            Assert.NotEqual("DeckBack", card.GetComponent<UnityEngine.UI.Image>().sprite.name);
            play.Do("drag " + (second ? "Player2Hand" : "Player1Hand") + "/#0/#0 Centre");
            Assert.Contains(card, second ? Game.cardHistory.usedCardsPlayer2 : Game.cardHistory.usedCardsPlayer1);
        }

        Assert.True(play.Until(() => Play.QueueIdle));
        Game.Concede(Game.Player1);
        Assert.True(play.Until(() => Game.gamePhaseController.gameOverScreen.activeSelf && Play.QueueIdle, 10));
        // Counts used cards before the drags, so the check below proves nothing more was played.
        int used = Game.cardHistory.usedCardsPlayer1.Count + Game.cardHistory.usedCardsPlayer2.Count;
        play.Do("drag Player1Hand/#0/#0 Centre", "drag Player2Hand/#0/#0 Centre", "wait 3");
        Assert.Contains(play.Output, line => line.EndsWith("is covered by GameOverScreen"));
        Assert.Equal(used, Game.cardHistory.usedCardsPlayer1.Count + Game.cardHistory.usedCardsPlayer2.Count);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
