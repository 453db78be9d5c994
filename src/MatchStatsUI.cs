/*
 * Fills the post-match score board from two PlayerMatchStats records. SetPlayersStats clears the
 * stat texts and writes the per-category points through SetScores, which also stores the winner's
 * total in winnerPoints. It then lets PostMatchScreenImagesManager set names and images, and
 * writes the raw stats, drawing counts as repeated TextMeshPro sprite tags. OnEnable starts a
 * count-up of winnerPoints and plays a win or loss sound. For the animation to show the current
 * match, SetPlayersStats must run before the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Points for each scoring category for one player. TotalScore is recomputed from all nine fields
/// on every read.
/// </summary>
public struct MatchScores
{
    public int timeScore;
    public int damageScore;
    public int healScore;
    public int coinScore;
    public int d6Score;
    public int d20Score;
    public int achievementScore;
    public int outOfDeckScore;
    public int victoryScore;

    public int TotalScore { get { return timeScore + damageScore + healScore + coinScore + d6Score + d20Score +
                achievementScore + outOfDeckScore + victoryScore; } }
}

public class MatchStatsUI : MonoBehaviour
{
    /// <summary>
    /// Inline TextMeshPro sprite tags that pick a sprite by index from the sprite asset assigned to
    /// the text. They are appended once per counted event to draw the stat as a row of icons.
    /// </summary>
    const string plusSprite = "<sprite=0>";
    const string outOfDeckSprite = "<sprite=1>";
    const string achievementSprite = "<sprite=2>";
    const string aiSprite = "<sprite=3>";
    const string coinSprite = "<sprite=4>";
    const string d20Sprite = "<sprite=5>";
    const string d6Sprite = "<sprite=6>";
    const string p2Sprite = "<sprite=7>";
    const string p1Sprite = "<sprite=8>";

    [Header("Match stats")]
    public TextMeshProUGUI player1Time;
    public TextMeshProUGUI player2Time;
    public TextMeshProUGUI player1Damage;
    public TextMeshProUGUI player2Damage;
    public TextMeshProUGUI player1Heal;
    public TextMeshProUGUI player2Heal;
    public TextMeshProUGUI player1Coins;
    public TextMeshProUGUI player2Coins;
    public TextMeshProUGUI player1D6;
    public TextMeshProUGUI player2D6;
    public TextMeshProUGUI player1D20;
    public TextMeshProUGUI player2D20;
    public TextMeshProUGUI player1Achievements;
    public TextMeshProUGUI player2Achievements;
    public TextMeshProUGUI player1OutOfDeck;
    public TextMeshProUGUI player2OutOfDeck;
    public TextMeshProUGUI player1Victory;
    public TextMeshProUGUI player2Victory;

    [Header("Match scores")]
    public TextMeshProUGUI player1TimeScore;
    public TextMeshProUGUI player2TimeScore;
    public TextMeshProUGUI player1DamageScore;
    public TextMeshProUGUI player2DamageScore;
    public TextMeshProUGUI player1HealScore;
    public TextMeshProUGUI player2HealScore;
    public TextMeshProUGUI player1CoinScore;
    public TextMeshProUGUI player2CoinScore;
    public TextMeshProUGUI player1D6Score;
    public TextMeshProUGUI player2D6Score;
    public TextMeshProUGUI player1D20Score;
    public TextMeshProUGUI player2D20Score;
    public TextMeshProUGUI player1AchievementScore;
    public TextMeshProUGUI player2AchievementScore;
    public TextMeshProUGUI player1OutOfDeckScore;
    public TextMeshProUGUI player2OutOfDeckScore;
    public TextMeshProUGUI player1VictoryScore;
    public TextMeshProUGUI player2VictoryScore;
    public TextMeshProUGUI player1TotalScore;
    public TextMeshProUGUI player2TotalScore;

    public TextMeshProUGUI winnerScore;
    /// <summary>
    /// Set by SetScores and read by LeaderScoreAnimation as the value to count up to.
    /// </summary>
    int winnerPoints;

    // Show animation of winner's score
    void OnEnable()
    {
        // Resets the size because the animation adds 10 when it finishes. Without this reset, each
        // new enable would grow the text further (36, 46, 56…).
        winnerScore.fontSize = 36;

        StartCoroutine(LeaderScoreAnimation());

        // The loss sound plays only in PvE when Player2, the AI side, wins; every other game type
        // and outcome plays the win sound.
        if (Controller.instance.game.type == GameType.PvE && GameManager.instance.Winner == GameManager.instance.Player2) Sounds.instance.GameLost();
        else Sounds.instance.GameWon();
    }

    // Set stats for scores board
    public void SetPlayersStats(PlayerMatchStats player1Stats, PlayerMatchStats player2Stats)
    {
        // Must come first because the icon rows below are built with +=; without clearing, a
        // second call would double the icons. The score texts are assigned outright, so they need
        // no clearing.
        ResetAllStats();

        SetScores(player1Stats.score, player2Stats.score);

        GetComponent<PostMatchScreenImagesManager>().SetImagesAndTexts();

        // Only player one's time is read; MatchStatsController gives both players the same value.
        float playTime = player1Stats.PlayTime;

        // The cast comes before the division, so this is integer division. Example: 3725.8 s gives
        // hours 1, minutes (int)62.09 − 60 = 2, seconds 3725 − 3600 − 120 = 5, shown as "1h 2m
        // 5s".
        int hours = (int)playTime / 3600;
        int minutes = (int)(playTime / 60) - hours * 60;
        int seconds = (int)playTime - hours * 3600 - minutes * 60;

        player1Time.text = hours + "h " + minutes + "m " + seconds + "s";
        player2Time.text = hours + "h " + minutes + "m " + seconds + "s";

        player1Damage.text = player1Stats.MatchDamage.ToString();
        player2Damage.text = player2Stats.MatchDamage.ToString();

        // Healing and shield restoration are shown as one number, the same pair that feeds
        // healScore.
        player1Heal.text = (player1Stats.MatchHealing + player1Stats.MatchShieldRestoration).ToString();
        player2Heal.text = (player2Stats.MatchHealing + player2Stats.MatchShieldRestoration).ToString();

        // One coin icon per coin won, so three coins give three consecutive coin sprite tags and
        // zero coins leave the text empty.
        for (int i = 0; i < player1Stats.CoinsWon; i++) player1Coins.text += coinSprite;
        for (int i = 0; i < player2Stats.CoinsWon; i++) player2Coins.text += coinSprite;

        for (int i = 0; i < player1Stats.SixWithD6; i++) player1D6.text += d6Sprite;
        for (int i = 0; i < player2Stats.SixWithD6; i++) player2D6.text += d6Sprite;

        for (int i = 0; i < player1Stats.TwentyWithD20; i++) player1D20.text += d20Sprite;
        for (int i = 0; i < player2Stats.TwentyWithD20; i++) player2D20.text += d20Sprite;

        for (int i = 0; i < player1Stats.Achievements; i++) player1Achievements.text += achievementSprite;
        for (int i = 0; i < player2Stats.Achievements; i++) player2Achievements.text += achievementSprite;

        // OutOfDeck is a flag, so at most one icon is shown however often the deck ran out.
        if (player1Stats.OutOfDeck) player1OutOfDeck.text += outOfDeckSprite;
        if (player2Stats.OutOfDeck) player2OutOfDeck.text += outOfDeckSprite;

        // When player one did not win, the plus icon goes to player two without checking player
        // two's own Victory flag.
        if (player1Stats.Victory) player1Victory.text = plusSprite;
        else player2Victory.text = plusSprite;
    }

    // Set scores for scores board
    public void SetScores(MatchScores player1Scores, MatchScores player2Scores)
    {
        // The time score is shown only for the player whose Victory flag is set; the other player
        // sees "0". This reads the flags from GameManager's controller rather than from the scores
        // passed in.
        player1TimeScore.text = GameManager.instance.matchStatsController.player1Stats.Victory ? player1Scores.timeScore.ToString() : "0";
        player2TimeScore.text = GameManager.instance.matchStatsController.player2Stats.Victory ? player2Scores.timeScore.ToString() : "0";
        player1DamageScore.text = player1Scores.damageScore.ToString();
        player2DamageScore.text = player2Scores.damageScore.ToString();
        player1HealScore.text = player1Scores.healScore.ToString();
        player2HealScore.text = player2Scores.healScore.ToString();
        player1CoinScore.text = player1Scores.coinScore.ToString();
        player2CoinScore.text = player2Scores.coinScore.ToString();
        player1D6Score.text = player1Scores.d6Score.ToString();
        player2D6Score.text = player2Scores.d6Score.ToString();
        player1D20Score.text = player1Scores.d20Score.ToString();
        player2D20Score.text = player2Scores.d20Score.ToString();
        player1AchievementScore.text = player1Scores.achievementScore.ToString();
        player2AchievementScore.text = player2Scores.achievementScore.ToString();
        player1OutOfDeckScore.text = player1Scores.outOfDeckScore.ToString();
        player2OutOfDeckScore.text = player2Scores.outOfDeckScore.ToString();
        player1VictoryScore.text = player1Scores.victoryScore.ToString();
        player2VictoryScore.text = player2Scores.victoryScore.ToString();
        // TotalScore sums the struct's fields, so it does not take into account the "0" shown
        // above for the time score.
        player1TotalScore.text = player1Scores.TotalScore.ToString();
        player2TotalScore.text = player2Scores.TotalScore.ToString();

        // Stores the winner's total for the count-up animation; any winner other than Player1
        // takes player two's total.
        if (GameManager.instance.Winner == GameManager.instance.Player1) winnerPoints = player1Scores.TotalScore;
        else winnerPoints = player2Scores.TotalScore;
    }

    // Make all stats empty for next set
    void ResetAllStats()
    {
        // Clears only the raw stat texts; the score texts and winnerScore are overwritten
        // elsewhere.
        player1Time.text = player1Damage.text = player1Heal.text = player1Coins.text = player1D6.text = player1D20.text =
            player1Achievements.text = player1OutOfDeck.text = player1Victory.text = player2Time.text = player2Damage.text =
            player2Heal.text = player2Coins.text = player2D6.text = player2D20.text = player2Achievements.text = player2OutOfDeck.text =
            player2Victory.text = string.Empty;
    }

    /// <summary>
    /// Counts the shown number up in steps of 7 per frame and then snaps to the exact value.
    /// Example: with winnerPoints 20 it shows 0, 7, 14, stops at 21, and then sets 20. A total of
    /// 1400 takes about 200 frames.
    /// </summary>
    IEnumerator LeaderScoreAnimation()
    {
        // Animate leader's score so it will seem that he has collected points by himself
        for (int i = 0; i <= winnerPoints; i += 7)
        {
            winnerScore.text = i.ToString();
            yield return null;
        }
        winnerScore.text = winnerPoints.ToString();
        // Grows the final number by 10 to mark the end; OnEnable resets the size to 36.
        winnerScore.fontSize += 10;
    }
}
