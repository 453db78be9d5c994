/*
 * Keeps one per-match stats record for each player and credits each in-game event to the record of
 * the player GameManager reports as current. Any current player other than Player1 counts as
 * player two. CreateNewStats must run first, since both records start null, and it also stamps the
 * start time that AddPlayTime measures from. Victory is the closing step: it marks the winner,
 * hands both records to the MatchStatsUI on the same GameObject, and then asks StatsManager to
 * update. AddPlayTime should run before Victory, because the board reads PlayTime and the time
 * score as they stand at that moment.
 */
using System.Collections;
using UnityEngine;
using Photon;
using Photon.Realtime;
using Photon.Pun;
using Hashtable = ExitGames.Client.Photon.Hashtable;

[RequireComponent(typeof(MatchStatsUI))]
public class MatchStatsController : MonoBehaviour
{
    /// <summary>
    /// Replaced by CreateNewStats at the start of each match; MatchStatsUI.SetScores also reads
    /// these through GameManager to decide which time score to show.
    /// </summary>
    [HideInInspector] public PlayerMatchStats player1Stats;
    [HideInInspector] public PlayerMatchStats player2Stats;

    /// <summary>
    /// Time.time when CreateNewStats ran; AddPlayTime subtracts it to get the match length in
    /// seconds.
    /// </summary>
    private float matchStartedTime;

    // Create new stats for players
    public void CreateNewStats()
    {
        player1Stats = new PlayerMatchStats();
        player2Stats = new PlayerMatchStats();
        // Example: the match starts at Time.time 120.0 and AddPlayTime runs at 245.5, so both
        // players get 125.5 seconds.
        matchStartedTime = Time.time;
    }

    // Add damage for current player
    public void AddDamage(int damage)
    {
        // The comparison is by reference against Player1, so a null or unexpected CurrentPlayer
        // falls to the else branch and is credited to player two.
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.AddMatchDamage(damage);
        else player2Stats.AddMatchDamage(damage);
    }

    public void AddDamageToHealth(int damageToHealth)
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.AddDamageToHealth(damageToHealth);
        else player2Stats.AddDamageToHealth(damageToHealth);
    }

    public void AddDamageToShield(int damageToShield)
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.AddDamageToShield(damageToShield);
        else player2Stats.AddDamageToShield(damageToShield);
    }

    // Add heal for current player
    public void AddHealing(int healing)
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.AddMatchHealing(healing);
        else player2Stats.AddMatchHealing(healing);
    }

    // Add restore shield amount for current player
    public void AddRestoreShield(int restoreAmount)
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.AddMatchShieldRestoration(restoreAmount);
        else player2Stats.AddMatchShieldRestoration(restoreAmount);
    }

    // Add coin won for current player
    public void AddWonCoin()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.CoinWon();
        else player2Stats.CoinWon();
    }

    public void AddLostCoin()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.CoinLost();
        else player2Stats.CoinLost();
    }

    // Add 6 with D6 for current player
    public void AddSixD6()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.SixD6();
        else player2Stats.SixD6();
    }

    public void AddOneD6()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.OneD6();
        else player2Stats.OneD6();
    }

    // Add 20 with D20 for current player
    public void AddTwentyD20()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.TwentyD20();
        else player2Stats.TwentyD20();
    }

    public void AddOneD20()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.OneD20();
        else player2Stats.OneD20();
    }

    // Someone made achievement
    public void MadeAchievement()
    {
        // Always credits player one, whoever the current player is.
        player1Stats.NewAchievement();
    }
    
    public void OutOfDeck()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.DeckEnded();
        else player2Stats.DeckEnded();
    }

    public void Victory()
    {
        // Chooses by Winner rather than CurrentPlayer, so a win is credited correctly even when
        // the turn has passed; any winner other than Player1 is treated as player two.
        if (GameManager.instance.Winner == GameManager.instance.Player1) player1Stats.Win();
        else player2Stats.Win();

        // The board is filled from whatever the records hold at this point, so events recorded
        // after Victory will not appear on it.
        GetComponent<MatchStatsUI>().SetPlayersStats(player1Stats, player2Stats);

        StatsManager.instance.UpdateStats();
    }

    public void AddPlayTime()
    {
        // Both players get the same elapsed time, which is why MatchStatsUI reads only player
        // one's PlayTime.
        float time = Time.time - matchStartedTime;
        player1Stats.AddPlayTime(time);
        player2Stats.AddPlayTime(time);
    }

    /// <summary>
    /// Each player keeps a running maximum, so calling this with a lower value leaves the stored
    /// record unchanged.
    /// </summary>
    public void CheckForMaxDamageOneTurn(int damage)
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.CheckForMaxDamageOneTurn(damage);
        else player2Stats.CheckForMaxDamageOneTurn(damage);
    }

    public void CheckForMaxHealOneTurn(int heal)
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.CheckForMaxHealOneTurn(heal);
        else player2Stats.CheckForMaxHealOneTurn(heal);
    }

    public void MaxCardsOneTurn(int cardsUsed)
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.CheckForMaxCardsUsedOneTurn(cardsUsed);
        else player2Stats.CheckForMaxCardsUsedOneTurn(cardsUsed);
    }

    public void Suicide()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1) player1Stats.Suicide();
        else player2Stats.Suicide();
    }
}
