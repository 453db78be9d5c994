/*
 * Accumulates one player's counters for a single match while building that player's points in
 * score: each scoring method updates a counter and its category points together. Some values are
 * only counted and never scored: coins lost, rolls of one, damage split between shield and health,
 * per-turn maxima and the suicide flag. AddMatchStatsToOverallStats copies the match into
 * StatsManager's data. It overwrites last-match fields, adds to running totals and keeps the
 * larger of each stored and new per-turn record.
 */
using UnityEngine;

public class PlayerMatchStats
{
    /// <summary>
    /// A public struct field, so the methods here change its fields in place and readers get a copy
    /// of the current values.
    /// </summary>
    public MatchScores score;

    public float PlayTime { get; private set; }

    public int MatchDamage { get; private set; }
    public int MatchHealing { get; private set; }
    public int MatchShieldRestoration { get; private set; }
    public int CoinsWon { get; private set; }
    public int CoinsLost { get; private set; }
    public int SixWithD6 { get; private set; }
    public int OneWithD6 { get; private set; }
    public int TwentyWithD20 { get; private set; }
    public int OneWithD20 { get; private set; }
    public int Achievements { get; private set; }
    public bool OutOfDeck { get; private set; }
    public bool Victory { get; private set; }

    int maxDamageOneTurn;
    int maxHealOneTurn;
    int maxCardsUsedInOneTurn;

    bool suicide;

    int damageToShield;
    int damageToHealth;

    /// <summary>
    /// Time score starts at 300 and loses one point per whole second played. The other constants
    /// are points per unit of damage or healing, or per event.
    /// </summary>
    const int timeScoreDefault = 300;
    const int damageCoefficient = 5;
    const int healCoefficient = 3;
    const int coinCoefficient = 50;
    const int d6Coefficient = 100;
    const int d20Coefficient = 200;
    const int achievementCoefficient = 100;
    const int outOfDeckCoefficient = 300;
    const int victoryCoefficient = 500;

    public PlayerMatchStats()
    {
        score = new MatchScores();
        PlayTime = 0;
        MatchDamage = 0;
        MatchHealing = 0;
        CoinsWon = 0;
        SixWithD6 = 0;
        TwentyWithD20 = 0;
        Achievements = 0;
        OutOfDeck = false;
        Victory = false;

        damageToShield = 0;
        damageToHealth = 0;
    }

    public void AddPlayTime(float time)
    {
        PlayTime = time;
        // Assigns rather than adds, so the latest call wins. Example: 125.5 s gives 300 − 125 =
        // 175; 400 s gives −100, which is clamped to 0.
        score.timeScore = Mathf.Clamp(timeScoreDefault - (int)PlayTime, 0, timeScoreDefault);
    }

    public void AddMatchDamage(int damage)
    {
        MatchDamage += damage;
        // Example: 12 damage adds 12 to MatchDamage and 60 points.
        score.damageScore += damage * damageCoefficient;
    }

    public void AddDamageToShield(int _damageToShield)
    {
        damageToShield += _damageToShield;
    }

    public void AddDamageToHealth(int _damageToHealth)
    {
        damageToHealth += _damageToHealth;
    }

    public void AddMatchHealing(int heal)
    {
        MatchHealing += heal;
        score.healScore += heal * healCoefficient;
    }

    public void AddMatchShieldRestoration(int restoreAmount)
    {
        MatchShieldRestoration += restoreAmount;
        // Shield restoration scores into healScore at the same rate as healing, so both count
        // equally toward the heal points.
        score.healScore += restoreAmount * healCoefficient;
    }

    public void CoinWon()
    {
        CoinsWon++;
        score.coinScore += coinCoefficient;
    }

    public void CoinLost()
    {
        CoinsLost++;
    }

    public void SixD6()
    {
        SixWithD6++;
        score.d6Score += d6Coefficient;
    }

    public void OneD6()
    {
        OneWithD6++;
    }

    public void TwentyD20()
    {
        TwentyWithD20++;
        score.d20Score += d20Coefficient;
    }

    public void OneD20()
    {
        OneWithD20++;
    }

    public void NewAchievement()
    {
        Achievements++;
        score.achievementScore += achievementCoefficient;
    }

    public void DeckEnded()
    {
        OutOfDeck = true;
        // Assigned rather than added, so running out of deck more than once still scores 300 once;
        // Win likewise scores a flat 500.
        score.outOfDeckScore = outOfDeckCoefficient;
    }

    public void Win()
    {
        Victory = true;
        score.victoryScore = victoryCoefficient;
    }

    public void CheckForMaxDamageOneTurn(int damage)
    {
        // Running maximum that starts at 0, so zero or negative values never replace it.
        maxDamageOneTurn = damage > maxDamageOneTurn ? damage : maxDamageOneTurn;
    }

    public void CheckForMaxHealOneTurn(int heal)
    {
        maxHealOneTurn = heal > maxHealOneTurn ? heal : maxHealOneTurn;
    }

    public void CheckForMaxCardsUsedOneTurn(int cardsUsed)
    {
        maxCardsUsedInOneTurn = cardsUsed > maxCardsUsedInOneTurn ? cardsUsed : maxCardsUsedInOneTurn;
    }

    public void Suicide()
    {
        suicide = true;
    }

    // Add this match stats to overall player stats
    public void AddMatchStatsToOverallStats()
    {
        // The deck and victory fields are read from GameManager's Player1, not from this record.
        // Any side other than "Demons" is recorded as the wizards deck.
        StatsManager.instance.statsData.lastMatchDeck = GameManager.instance.Player1.side == "Demons" ? "Demons deck" : "Wizards deck";
        StatsManager.instance.statsData.lastMatchVictory = GameManager.instance.Winner == GameManager.instance.Player1 ? true : false;
        StatsManager.instance.statsData.lastMatchScore = score.TotalScore;
        // The cards-used count comes from Player1's card history, whichever record this method is
        // called on.
        StatsManager.instance.statsData.lastMatchCardsUsed = GameManager.instance.cardHistory.usedCardsPlayer1.Count;
        StatsManager.instance.statsData.lastMatchPlayTime = PlayTime;
        StatsManager.instance.statsData.lastMatchDamageToHealth = damageToHealth;
        StatsManager.instance.statsData.lastMatchDamageToShield = damageToShield;
        StatsManager.instance.statsData.lastMatchRestoreHealth = MatchHealing;
        StatsManager.instance.statsData.lastMatchRestoreShield = MatchShieldRestoration;
        StatsManager.instance.statsData.lastMatchCoinsWon = CoinsWon;
        // Fields named total are added across matches; lastMatch fields are replaced each time.
        StatsManager.instance.statsData.totalCoinsLost += CoinsLost;
        StatsManager.instance.statsData.lastMatch6WithD6 = SixWithD6;
        StatsManager.instance.statsData.total1RollsWithD6 += OneWithD6;
        StatsManager.instance.statsData.lastMatch20WithD20 = TwentyWithD20;
        StatsManager.instance.statsData.total1RollsWithD20 += OneWithD20;
        // Each per-turn record keeps the larger of the stored value and this match's value.
        StatsManager.instance.statsData.maxDamageOneTurn = maxDamageOneTurn > StatsManager.instance.statsData.maxDamageOneTurn ?
            maxDamageOneTurn : StatsManager.instance.statsData.maxDamageOneTurn;
        StatsManager.instance.statsData.maxHealOneTurn = maxHealOneTurn > StatsManager.instance.statsData.maxHealOneTurn ?
            maxHealOneTurn : StatsManager.instance.statsData.maxHealOneTurn;
        StatsManager.instance.statsData.maxAmountOfCardsUsedInOneTurn = maxCardsUsedInOneTurn >
            StatsManager.instance.statsData.maxAmountOfCardsUsedInOneTurn ? maxCardsUsedInOneTurn :
            StatsManager.instance.statsData.maxAmountOfCardsUsedInOneTurn;
        // Adds at most one per match, however often Suicide was called.
        if (suicide) StatsManager.instance.statsData.totalSuicides++;
    }
}
