/*
 * Shows the stored win counts for player one, player two and the AI, refreshing them each time the
 * object is enabled or UpdateVictories is called.
 */
using UnityEngine.UI;
using UnityEngine;

public class TokenVictoriesController : MonoBehaviour
{
    public Text player1Victories, player2Victories, AIVictories;

    private void OnEnable()
    {
        UpdateVictories();
    }

    public void UpdateVictories()
    {
        player1Victories.text = StatsManager.instance.statsData.matchesWon.ToString();

        player2Victories.text = StatsManager.instance.statsData.matchesWonPlayer2.ToString();

        AIVictories.text = StatsManager.instance.statsData.matchesWonAI.ToString();
    }
}
