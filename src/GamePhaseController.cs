/*
 * Tracks which phase a match is in and which player plays next, and moves between dealing, playing
 * and game over. GameManager starts it with DistributionPhase. NextPlayerTurn hands the turn over,
 * while EndExecutionPhase decides after cards resolve whether the same player goes on or dealing
 * starts again. GameOver stops the match and, unless the player quit, queues the end screen.
 */
using UnityEngine;
using TMPro;

public class GamePhaseController : MonoBehaviour
{
    /// <summary>
    /// Backed by a byte so a phase can be sent over the network; Player1Turn is 0, which the == 0
    /// checks below rely on.
    /// </summary>
    public enum GamePhase : byte
    {
        Player1Turn,
        Player2Turn,
        ExecutionPhase,
        DistributionPhase,
        GameOverPhase
    }

    public GameObject gameOverScreen;

    public GamePhase currentGamePhase;

    public GamePhase nextPlayerTurn;

    public void DistributionPhase()
    {
        currentGamePhase = GamePhase.DistributionPhase;

        GameManager.instance.cardDistributor.StartDistribution();
    }

    public void ExecutionPhase()
    {
        currentGamePhase = GamePhase.ExecutionPhase;
    }

	/// <summary>
	/// With combo, the player who just played keeps the turn: the phase becomes the opposite of
	/// nextPlayerTurn, and an empty hand starts dealing instead.
	/// </summary>
	public void EndExecutionPhase(bool combo)
    {
        GameManager.instance.CheckWinCondition();

        if (currentGamePhase == GamePhase.GameOverPhase)
        {
            return;
        }

        if (combo)
        {
            currentGamePhase = nextPlayerTurn == 0 ? GamePhase.Player2Turn : GamePhase.Player1Turn;

            if(currentGamePhase != GamePhase.GameOverPhase)
            {
                if(GameManager.instance.CurrentPlayer == GameManager.instance.Player1 && GameManager.instance.cardDistributor.player1Hand.childCount == 0 ||
                   GameManager.instance.CurrentPlayer == GameManager.instance.Player2 && GameManager.instance.cardDistributor.player2Hand.childCount == 0)
                {
                    DistributionPhase();

                    return;
                }
            }

            GameManager.instance.TryAITurn();
        } else
        {
            if(currentGamePhase != GamePhase.GameOverPhase)
                DistributionPhase();
		}
	}

	/// <summary>
	/// Example: with nextPlayerTurn at Player2Turn, the phase becomes Player2Turn and
	/// nextPlayerTurn flips to Player1Turn; Player2 then gets a new turn, or dealing if their hand
	/// is empty.
	/// </summary>
	public void NextPlayerTurn()
	{
        if (currentGamePhase != GamePhase.GameOverPhase)
        {
			currentGamePhase = nextPlayerTurn;

			if (nextPlayerTurn == 0)
			{
				nextPlayerTurn = GamePhase.Player2Turn;
			}
			else
			{
				nextPlayerTurn = GamePhase.Player1Turn;
			}

			if ((currentGamePhase == GamePhase.Player1Turn && GameManager.instance.cardDistributor.player1Hand.childCount == 0) ||
					  (currentGamePhase == GamePhase.Player2Turn && GameManager.instance.cardDistributor.player2Hand.childCount == 0))
			{
				DistributionPhase();
			}
			else
			{
				GameManager.instance.NewTurn();
			}
		}
	}

	/// <summary>
	/// gameStarted is cleared whether or not the player quit.
	/// </summary>
	public void GameOver(bool quit = false)
    {
        currentGamePhase = GamePhase.GameOverPhase;

        if (!quit)
        {

            if(GameManager.instance.gamesInARaw == 50)
            {
                AchievementsManager.instance.PleaseEatSomething();
            }

            ActionsQueue.instance.AddAction(()=>gameOverScreen.SetActive(true));

            AchievementsManager.instance.ClearListenersFromNewAchievementEvet();
        }

        GameManager.instance.gameStarted = false;

    }



}
