using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Lifetime stats of this device, read at start and written after every finished match.
/// </summary>
public class StatsManager : MonoBehaviour
{
    public static StatsManager instance;

    [HideInInspector]
    public StatsData statsData;

    private void Awake()
    {
        instance = this;
        statsData = new StatsData();
        LoadStats();
    }

    /// <summary>
    /// A missing or broken file leaves the fresh record from Awake, as AchievementsManager does.
    /// </summary>
    public void LoadStats()
    {
        if (File.Exists(Application.persistentDataPath + "/Stats.dat"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/Stats.dat");
            try
            {
                StatsData loaded = JsonUtility.FromJson<StatsData>(json);
                if (loaded != null)
                {
                    statsData = loaded;
                }
            }
            catch (ArgumentException)
            {
            }
        }
    }

    public void SaveStats()
    {
        File.WriteAllText(Application.persistentDataPath + "/Stats.dat", JsonUtility.ToJson(statsData));
    }

    /// <summary>
    /// Adds the finished match from player 1's record and counts the victory for its winner.
    /// </summary>
    public void UpdateStats()
    {
        GameManager.instance.matchStatsController.player1Stats.AddMatchStatsToOverallStats();

        if (GameManager.instance.Winner == GameManager.instance.Player1)
        {
            statsData.matchesWon++;
        }
        else if (Controller.instance.game.type == GameType.PvP)
        {
            statsData.matchesWonPlayer2++;
        }
        else if (Controller.instance.game.type == GameType.PvE)
        {
            statsData.matchesWonAI++;
        }

        SaveStats();
    }
}

[Serializable]
public class StatsData
{
    public int matchesWon;
    public int matchesWonPlayer2;
    public int matchesWonAI;

    public string lastMatchDeck;
    public bool lastMatchVictory;
    public int lastMatchScore;
    public int lastMatchCardsUsed;
    public float lastMatchPlayTime;
    public int lastMatchDamageToHealth;
    public int lastMatchDamageToShield;
    public int lastMatchRestoreHealth;
    public int lastMatchRestoreShield;
    public int lastMatchCoinsWon;
    public int lastMatch6WithD6;
    public int lastMatch20WithD20;

    public int totalCoinsLost;
    public int total1RollsWithD6;
    public int total1RollsWithD20;
    public int totalSuicides;

    public int maxDamageOneTurn;
    public int maxHealOneTurn;
    public int maxAmountOfCardsUsedInOneTurn;
}
