/*
 * Runs a single match: it owns both players' health and shield, applies damage, heal and shield
 * effects, tracks short-lived modifiers and decides the winner. StartNewGame resets the players,
 * decks and stats, picks who goes first and hands control to GamePhaseController, which calls back
 * into NewTurn, CheckWinCondition and TryAITurn as phases change. Effects go through HitPlayer,
 * HealPlayer and RestorePlayersShield, which read the modifier flags set by DoubleNextEffect,
 * AddBonusDamage, NextDamageIgnoreShield and the convertation methods.
 * ResetNextCardAdditionalEffects and NewTurn clear those flags. Field changes and the AI turn are
 * queued on ActionsQueue, so they run after actions already waiting there.
 */
using TMPro;
using UnityEngine;
using Photon.Pun;

[RequireComponent(typeof(GamePhaseController))]
[RequireComponent(typeof(CardHistory))]
public class GameManager : MonoBehaviourPun
{
    /// <summary>
    /// Set in Awake; GamePhaseController and other scripts reach the match only through this.
    /// </summary>
    public static GameManager instance;

    public GameObject playField;

    public CardDistributor cardDistributor;

    [HideInInspector]
    public GamePhaseController gamePhaseController;
    [HideInInspector]
    public CardHistory cardHistory;

	[Header("Area")]
	public Transform dragArea;

	[Header("PlayFieldSetup")]
	public PlayFieldSetup playFieldSetup;

	[Header("FieldPvPRotator")]
	public FieldPvPRotator fieldPvPRotator;

	[Header("Playfield Centre")]
	public Transform centre;

    [Header("Players Health and Shield bars")]
    public Bar player1HealthBar;
    public Bar player2HealthBar;

    public Bar player1ShieldBar;
    public Bar player2ShieldBar;

    [Header("Gradients for players hands")]
    public GameObject bottomGradient;
    public GameObject topGradient;

    [Header("Flipable objects")]
    public CoinFlipper coinFlipper;
    public D6Flipper d6Flipper;
    public D20Flipper d20Flipper;

    [Header("AnimationsManager")]
    public AnimationsManager animationsManager;

    [Header("Artificial Intelligence")]
    public AI ai;

    [Header("Stats")]
    public MatchStatsController matchStatsController;

	[Header("ShowCard Window")]
	public ShowCardWindow showCardWindow;

	/// <summary>
	/// True from StartNewGame until GamePhaseController.GameOver; CallbacksSupport skips the room
	/// screen while it is set.
	/// </summary>
	[HideInInspector]
    public bool gameStarted;

    /// <summary>
    /// Snapshots taken in NewTurn; WasAnyEffectSinceTurnStart and the Intriguant check compare the
    /// live values against them.
    /// </summary>
    private int player1StartTurnShield;
    private int player1StartTurnHealth;

    private int player2StartTurnShield;
    private int player2StartTurnHealth;

    /// <summary>
    /// Set only when Player1 takes fatigue damage; checked for BladeRunner when Player1 wins.
    /// </summary>
    private bool receivedFatigue;

    /// <summary>
    /// Counts StartNewGame calls and is not reset in this class; GamePhaseController grants
    /// PleaseEatSomething when it is exactly 50.
    /// </summary>
    [HideInInspector]
    public int gamesInARaw;

    #region Variables

    /// <summary>
    /// Starts at 0.5 and grows by 0.5 per NewTurn, so Mathf.FloorToInt gives the same value for two
    /// turns in a row: after one NewTurn it is 1.0 and after two it is 1.5, and both floor to 1.
    /// </summary>
    private float currentTurn = 0.5f;

    /// <summary>
    /// Modifiers set by effects. bonusDamage and nextDamageIgnoresShield are used up by the next
    /// HitPlayer; doubling and both convertations are dropped by ResetNextCardAdditionalEffects;
    /// all of them, including doubleExecution, are cleared at each NewTurn.
    /// </summary>
    private bool nextEffectDoubled;
    private bool nextDamageIgnoresShield;
    private bool doubleExecution;
    private int bonusDamage;
    private bool damageAndHealthConvertation;
    private bool damageAndShieldConvertation;

    /// <summary>
    /// Makes the next ResetNextCardAdditionalEffects call keep the modifiers and clear only this
    /// flag, so they are dropped one call later.
    /// </summary>
    private bool lastCardEnabledNextCardEffect;

    /// <summary>
    /// Starting values and caps. HealPlayer and RestorePlayersShield clamp to the first two unless
    /// asked to ignore the limit, and fatigue takes 5 health straight past the shield.
    /// </summary>
    private const int defaultHealthPoints = 20;
    private const int defaultShieldPoints = 10;
    private const int fatigueDamage = 5;

    public int MaxHealth
    {
        get { return defaultHealthPoints; }
    }

    public int MaxShield
    {
        get { return defaultShieldPoints; }
    }

    /// <summary>
    /// Totals of the amounts passed through HitPlayer and HealPlayer after bonus and doubling. Only
    /// AddAditionalStats resets them; NewTurn does not.
    /// </summary>
    public int DamageThisTurn { get; private set; }
    public int HealThisTurn { get; private set; }

    /// <summary>
    /// True once any of the four values differs from the snapshot taken in the last NewTurn. A hit
    /// that changes nothing, such as zero damage, keeps it false.
    /// </summary>
    public bool WasAnyEffectSinceTurnStart
    {
        get
        {
            if(player1StartTurnHealth != Player1.HealthPoints ||
                player1StartTurnShield != Player1.ShieldPoints ||
                 player2StartTurnHealth != Player2.HealthPoints ||
                 player2StartTurnShield != Player2.ShieldPoints)
            {
                return true;
            }
            return false;
        }
    }

    public GamePlayer Player1 { get; private set; }
	public GamePlayer Player2 { get; private set; }

    /// <summary>
    /// nextPlayerTurn names who plays after the current turn, so the current player is the other
    /// one: when it is Player2Turn, Player1 is playing.
    /// </summary>
    public GamePlayer CurrentPlayer
    {
        get
        {
            if (gamePhaseController.nextPlayerTurn == GamePhaseController.GamePhase.Player2Turn)
                return Player1;

            return Player2;
        }
    }
    /// <summary>
    /// Mirror of CurrentPlayer, which gives the other GamePlayer.
    /// </summary>
    public GamePlayer CurrentOpponent
    {
        get
        {
            if (gamePhaseController.nextPlayerTurn == GamePhaseController.GamePhase.Player2Turn)
            {
                return Player2;
            }
            else
            {
                return Player1;
            }
        }
    }
    /// <summary>
    /// Set by CheckWinCondition and not cleared in StartNewGame, so it keeps the last match's
    /// winner until another match ends.
    /// </summary>
    public GamePlayer Winner { get; private set; }

    public bool NextEffectDoubled
    {
        get
        {
            return nextEffectDoubled;
        }
    }

    public bool DamageAndHealthConvertationEnabled
    {
        get { return damageAndHealthConvertation; }
    }
    public bool DamageAndShieldConvertationEnabled
    {
        get { return damageAndShieldConvertation; }
    }

    #endregion

    /// <summary>
    /// The RequireComponent attributes make sure both lookups find a component on this object.
    /// </summary>
    private void Awake()
    {
        instance = GetComponent<GameManager>();

        gamePhaseController = GetComponent<GamePhaseController>();
        cardHistory = GetComponent<CardHistory>();
    }

    /// <summary>
    /// CreateNewPlayers reads both sides from Controller.instance.game, so those must be set before
    /// this call. gameStarted is set just before DistributionPhase starts dealing.
    /// </summary>
    public void StartNewGame()
    {
        CreateNewPlayers();

        gamesInARaw++;

        // Puts the turn counter back so the first NewTurn moves it to 1.0.
        currentTurn = 0.5f;

        receivedFatigue = false;

        cardHistory.usedCardsPlayer1.Clear();
        cardHistory.usedCardsPlayer2.Clear();

        topGradient.SetActive(true);
        bottomGradient.SetActive(true);

        cardDistributor.player1deck.PrepairDeck();
        cardDistributor.player2deck.PrepairDeck();

        fieldPvPRotator.SetPlayer1Orientation();

        matchStatsController.CreateNewStats();

        AchievementsManager.instance.CreateEventForNewAchievements();

        // In multiplayer only the master client picks and sends the choice.
        ChooseFirstTurn();

        gameStarted = true;

        gamePhaseController.DistributionPhase();

    }

    /// <summary>
    /// Ends the match as a quit: GameOver(true) skips the game-over screen and its achievement
    /// steps in GamePhaseController.
    /// </summary>
    public void FinishGame()
    {
        gamePhaseController.GameOver(true);

        // Drops what the match still had queued, such as the AI's turn, before the hands are cleared.
        ActionsQueue.instance.Clear();
        // Queued after Clear so that it is not dropped with the rest.
        ActionsQueue.instance.AddAction(()=>cardDistributor.ClearHands());

        // Passing true also finds cards on inactive objects, so the centre is fully emptied.
        foreach (Card card in centre.GetComponentsInChildren<Card>(true))
        {
            Destroy(card.gameObject);
        }

        if(Controller.instance.game.type == GameType.PvPMultiplayer)
        {
            // Buffered, so Photon also delivers it to a player who joins the room later. The
            // receiver concedes Player2 through RPC_OtherPlayerLeftGame.
            photonView.RPC("RPC_OtherPlayerLeftGame", RpcTarget.OthersBuffered);

            Photon.Pun.PhotonNetwork.LeaveRoom();

            FindObjectOfType<UI_NavigationController>().OpenMainScreen();
        }
    }

    #region RPC

    /// <summary>
    /// Receives the master client's first-turn choice and stores the opposite phase: a byte of 0
    /// (Player1Turn) becomes Player2Turn, and any other value becomes Player1Turn.
    /// </summary>
    [PunRPC]
    private void RPC_SetNextPlayerTurn(byte gamePhase)
    {
        if(gamePhase == 0)
        {
            gamePhaseController.nextPlayerTurn = GamePhaseController.GamePhase.Player2Turn;
        }
        else
        {
            gamePhaseController.nextPlayerTurn = GamePhaseController.GamePhase.Player1Turn;
        }
    }

    /// <summary>
    /// Conceding Player2 sets its health to 0, so CheckWinCondition makes Player1 the winner on
    /// this client.
    /// </summary>
    [PunRPC]
    private void RPC_OtherPlayerLeftGame()
    {
        PhotonNotification.instance.Print("Other player left the game");

        Concede(Player2);
    }

    #endregion

    #region HitPlayer

    /// <summary>
    /// Deals damage to player. While a convertation flag is on, the damage heals or shields the
    /// opposite player instead. Those calls pass ignoresConvertation as true so they do not turn
    /// back into a hit. Otherwise any bonus damage is added and used up, and doubling then applies
    /// to the total: 3 damage with 2 bonus while doubled deals (3 + 2) * 2 = 10.
    /// </summary>
    public void HitPlayer(GamePlayer player, int damage, bool ignoresShield = false, bool ignoresConvertation = false)
    {
        if (damageAndHealthConvertation && !ignoresConvertation)
        {
            HealPlayer(OppositePlayer(player), damage, false, true);
            return;
        } else if (damageAndShieldConvertation && !ignoresConvertation)
        {
            // ignoresLimit is true here, so converted damage can lift the shield above MaxShield.
            RestorePlayersShield(OppositePlayer(player), damage, true, true);
            return;
        }

        int oldPlayerHealth = player.HealthPoints;
        int oldPlayerShield = player.ShieldPoints;

        if(bonusDamage > 0)
        {
            damage += bonusDamage;

            bonusDamage = 0;
        }

        if(nextDamageIgnoresShield)
        {
            ignoresShield = true;
        }

        if (nextEffectDoubled)
        {
            damage *= 2;
        }

        // The shield absorbs first and the rest goes to health. Example: shield 3, health 20 and
        // damage 5 give health 18, and GamePlayer clamps the shield from 3 - 5 to 0. With
        // ignoresShield, all damage goes to health.
        if (player.ShieldPoints > 0 && !ignoresShield)
        {
            if(player.ShieldPoints < damage)
            {
                player.HealthPoints -= damage - player.ShieldPoints;
                player.ShieldPoints -= damage;
            } else
            {
                player.ShieldPoints -= damage;
            }
        } else
        {
            player.HealthPoints -= damage;
        }

        // A player hit on their own turn gets the self-damage animation; otherwise the opposite
        // player is shown attacking.
        if (player == CurrentPlayer && damage != 0)
        {
            animationsManager.AnimateSelfDamage(player);

            Sounds.instance.PlayerHurt(player.side);
        }
        else if (damage != 0)
        {
            animationsManager.AnimateAttack(OppositePlayer(player));

            Sounds.instance.PlayerHurt(player.side);
        }

        // The shield-piercing modifier covers only one hit, so it is cleared here.
        if (nextDamageIgnoresShield)
        {
            ignoresShield = false;
            nextDamageIgnoresShield = false;
        }

        // DamageThisTurn and AddDamage count the full amount. The two calls below record what
        // health and shield actually lost, which can be less because of the clamp at 0.
        DamageThisTurn += damage;
        matchStatsController.AddDamage(damage);
        matchStatsController.AddDamageToHealth(oldPlayerHealth - player.HealthPoints);
        matchStatsController.AddDamageToShield(oldPlayerShield - player.ShieldPoints);

        // Achievements are tracked for Player1 only; the total keeps growing until
        // AddAditionalStats resets it.
        if(DamageThisTurn >= 40 && CurrentPlayer == Player1)
        {
            AchievementsManager.instance.Berserk();
        }
    }
    #endregion

    #region HealPlayer

    /// <summary>
    /// Heals player up to MaxHealth unless ignoresLimit is set. Under health convertation a
    /// non-negative heal becomes a hit on the opposite player, while negative amounts are not
    /// converted. A player already at or above the cap gains nothing, and the call returns before
    /// doubling or stats.
    /// </summary>
    public void HealPlayer(GamePlayer player, int healAmount, bool ignoresLimit = false, bool ignoresConvertation = false)
    {
        if (damageAndHealthConvertation && !ignoresConvertation && healAmount >= 0)
        {
            HitPlayer(OppositePlayer(player), healAmount, false, true);
            return;
        }

        if (player.HealthPoints >= MaxHealth && !ignoresLimit)
        {
            if(CurrentPlayer == Player1)
            {
                AchievementsManager.instance.HasteMakesWaste();
            }

            return;
        }

        if (nextEffectDoubled)
        {
            healAmount *= 2;
        }

        // Clamps to the cap: health 18 healed by 5 ends at 20, yet HealThisTurn and AddHealing
        // below still add the full 5.
        if (player.HealthPoints + healAmount > defaultHealthPoints && !ignoresLimit)
        {
            player.HealthPoints = defaultHealthPoints;
        }
        else
        {
            player.HealthPoints += healAmount;
        }

        HealThisTurn += healAmount;
        matchStatsController.AddHealing(healAmount);

        if (HealThisTurn >= 40 && CurrentPlayer == Player1)
        {
            AchievementsManager.instance.HealthBetterWealth();
        }

        if (healAmount != 0)
            animationsManager.AnimateHeal(player);
    }

    #endregion

    #region RestoreShield

    /// <summary>
    /// Works like HealPlayer for the shield. Shield convertation turns a non-negative restore into
    /// a hit on the opposite player, a full shield stops the call, doubling applies, and the result
    /// is clamped to MaxShield unless ignoresLimit is set. It keeps no per-turn total.
    /// </summary>
    public void RestorePlayersShield(GamePlayer player, int restoreAmount, bool ignoresLimit = false, bool ignoresConvertation = false)
    {
        if (damageAndShieldConvertation && !ignoresConvertation && restoreAmount >= 0)
        {
            HitPlayer(OppositePlayer(player), restoreAmount, false, true);

            return;
        }

        if (player.ShieldPoints >= MaxShield && !ignoresLimit)
        {
            return;
        }

        if (nextEffectDoubled)
        {
            restoreAmount *= 2;
        }

        if (player.ShieldPoints + restoreAmount > defaultShieldPoints && !ignoresLimit)
        {
            player.ShieldPoints = defaultShieldPoints;
        }
        else
        {
            player.ShieldPoints += restoreAmount;
        }

        matchStatsController.AddRestoreShield(restoreAmount);

        if (restoreAmount != 0)
            animationsManager.AnimateShield(player);
    }
    #endregion

    #region Fatigue
    /// <summary>
    /// Takes 5 health from the player directly, past shield and modifiers, then checks for a win.
    /// If the match goes on, that player's deck is prepared again and dealing restarts. Once the
    /// game is over, nothing happens.
    /// </summary>
    public void Fatigue(GamePlayer player)
	{
        if(gamePhaseController.currentGamePhase != GamePhaseController.GamePhase.GameOverPhase)
        {
            if(player == Player1)
            {
                Player1.HealthPoints -= fatigueDamage;
                animationsManager.AnimateSelfDamage(Player1);

                receivedFatigue = true;
            } else
            {
                Player2.HealthPoints -= fatigueDamage;
                animationsManager.AnimateSelfDamage(Player2);
            }

            matchStatsController.OutOfDeck();

            CheckWinCondition();

            // CheckWinCondition may have just ended the game, so the phase is read again before
            // the deck is refilled.
            if (gamePhaseController.currentGamePhase != GamePhaseController.GamePhase.GameOverPhase)
            {
                if(player == Player1)
                {
                    cardDistributor.player1deck.PrepairDeck();
                } else
                {
                    cardDistributor.player2deck.PrepairDeck();
                }

                cardDistributor.StartDistribution();
            }
        }
	}
	#endregion

	/// <summary>
	/// Doubles later hits, heals and shield restores until reset, and marks the modifier so the
	/// next ResetNextCardAdditionalEffects keeps it.
	/// </summary>
	public void DoubleNextEffect()
    {
        nextEffectDoubled = true;

        lastCardEnabledNextCardEffect = true;
    }

    /// <summary>
    /// The bonus is doubled at the moment it is added if doubling is on; HitPlayer then adds it to
    /// the next hit and sets it back to 0.
    /// </summary>
    public void AddBonusDamage(int damage)
    {
        if (nextEffectDoubled)
        {
            bonusDamage += damage * 2;
        }
        else
        {
            bonusDamage += damage;
        }
    }

    public void NextDamageIgnoreShield()
    {
        nextDamageIgnoresShield = true;
    }

    /// <summary>
    /// Only stored here; NewTurn clears it.
    /// </summary>
    public bool ExecutionDoubled
    {
        get { return doubleExecution; }
        set { doubleExecution = value; }
    }

    /// <summary>
    /// Hits become heals for the opposite player and heals become hits, until
    /// ResetNextCardAdditionalEffects or NewTurn clears the flag.
    /// </summary>
    public void DamageAndHealthConvertation()
    {
        damageAndHealthConvertation = true;

        lastCardEnabledNextCardEffect = true;
    }

    /// <summary>
    /// The same for the shield: hits restore the opposite player's shield, and shield restores
    /// become hits.
    /// </summary>
    public void DamageAndShieldConvertation()
    {
        damageAndShieldConvertation = true;

        lastCardEnabledNextCardEffect = true;
    }

    #region NewTurn

    /// <summary>
    /// Starts the turn of the player GamePhaseController has just made current. It clears this
    /// turn's card list, advances the counter, takes the health and shield snapshots and drops all
    /// modifiers. It then queues the field change and, in PvE on Player2's turn, the AI turn behind
    /// actions already waiting.
    /// </summary>
    public void NewTurn()
    {
        cardHistory.ClearThisTurnCards();

        currentTurn += 0.5f;

        player1StartTurnHealth = Player1.HealthPoints;
        player1StartTurnShield = Player1.ShieldPoints;

        player2StartTurnHealth = Player2.HealthPoints;
        player2StartTurnShield = Player2.ShieldPoints;

		ResetAllAdditionalEffects();

		ActionsQueue.instance.AddAction(()=>ChangeFieldForNextPlayerTurn());

		TryAITurn();
    }

    /// <summary>
    /// The AI plays only Player2 and only in PvE; GamePhaseController also calls this after a
    /// combo.
    /// </summary>
    public void TryAITurn()
    {
        if (Controller.instance.game.type == GameType.PvE && gamePhaseController.currentGamePhase == GamePhaseController.GamePhase.Player2Turn)
        {
			ActionsQueue.instance.AddAction(()=>ai.StartTurn());
		}
    }

    /// <summary>
    /// Reports this turn's damage, healing and card count to the stats, then sets the damage and
    /// heal totals back to 0.
    /// </summary>
    public void AddAditionalStats()
    {
        matchStatsController.CheckForMaxDamageOneTurn(DamageThisTurn);
        matchStatsController.CheckForMaxHealOneTurn(HealThisTurn);
        matchStatsController.MaxCardsOneTurn(cardHistory.usedCardsThisTurn.Count);

        DamageThisTurn = HealThisTurn = 0;
    }

    /// <summary>
    /// When Player1 is current, the bottom gradient is hidden and the top one shown, and the
    /// reverse for Player2. Only local PvP rotates the field.
    /// </summary>
    public void ChangeFieldForNextPlayerTurn()
    {
        Debug.Log(CurrentPlayer == Player1);
        Debug.Log(CurrentPlayer == Player2);

        if (CurrentPlayer == Player1)
        {
            bottomGradient.SetActive(false);
            topGradient.SetActive(true);

            if (Controller.instance.game.type == GameType.PvP)
            {
                fieldPvPRotator.SetPlayer1Orientation();
            }
        }
        else 
        {
            bottomGradient.SetActive(true);
            topGradient.SetActive(false);

            if (Controller.instance.game.type == GameType.PvP)
            {
                fieldPvPRotator.SetPlayer2Orientation();
            }
        }
    }
    #endregion

    /// <summary>
    /// Reads the TextMeshProUGUI text of the card's first two children, so both must carry one, and
    /// passes the parent's sibling index and the grandparent to the window.
    /// </summary>
    public void ShowCard(Card card)
    {
        showCardWindow.gameObject.SetActive(true);
		showCardWindow.ChangeShownCard(card.cardImage, card.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text, card.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text, card.transform.parent.GetSiblingIndex(), card.transform.parent.parent);
    }  


    #region Service

    /// <summary>
    /// Any value that is not Player1, including null, gives Player1.
    /// </summary>
    GamePlayer OppositePlayer(GamePlayer player)
    {
        if (player == Player1)
        {
            return Player2;
        }
        return Player1;
    }

	/// <summary>
	/// Clears every modifier, including ones lastCardEnabledNextCardEffect was keeping, and resets
	/// the coin and dice helpers.
	/// </summary>
	private void ResetAllAdditionalEffects()
	{
        nextEffectDoubled = false;
        bonusDamage = 0;
        nextDamageIgnoresShield = false;

        damageAndHealthConvertation = false;
        damageAndShieldConvertation = false;

        doubleExecution = false;

        coinFlipper.ResetSecondChance();
        coinFlipper.ResetWinNextFlip();

        d6Flipper.ResetMaxNextRoll();
        d20Flipper.ResetMaxNextRoll();
	}

    /// <summary>
    /// Drops doubling and both convertations unless one was just turned on; bonus damage is left
    /// alone. Example: after DoubleNextEffect, the first call only clears
    /// lastCardEnabledNextCardEffect, and the second call clears the doubling.
    /// </summary>
    public void ResetNextCardAdditionalEffects()
    {
        if(!lastCardEnabledNextCardEffect)
        {
            nextEffectDoubled = false;

            damageAndHealthConvertation = false;
            damageAndShieldConvertation = false;
        } else
        {
            lastCardEnabledNextCardEffect = false;
        }
    }

    /// <summary>
    /// With zero health, CheckWinCondition ends the match against the given player.
    /// </summary>
    public void Concede(GamePlayer player)
    {
        player.HealthPoints = 0;

        CheckWinCondition();
    }

    #endregion

    #region GameRuls
    /// <summary>
    /// Player1 is checked first, so if both are at 0, Player2 wins. A loss on the loser's own turn
    /// counts as a suicide in the stats. Achievement checks run from Player1's side:
    /// AchievementsCheckLose when Player1 dies and AchievementsCheckWin when Player2 does.
    /// </summary>
    public void CheckWinCondition()
    {
        if (Player1.HealthPoints <= 0)
        {
            Winner = Player2;

            if(CurrentPlayer == Player1)
            {
                matchStatsController.Suicide();

                AchievementsManager.instance.WhoPlaysWithFire();
            }

            matchStatsController.AddPlayTime();

            AchievementsCheckLose();

            matchStatsController.Victory();

            gamePhaseController.GameOver();
        }
        else if (Player2.HealthPoints <= 0)
        {
            Winner = Player1;

            if(CurrentPlayer == Player2)
            {
                matchStatsController.Suicide();
            }

            matchStatsController.AddPlayTime();

            AchievementsCheckWin();

            matchStatsController.Victory();

            gamePhaseController.GameOver();
        }
    }

    /// <summary>
    /// In multiplayer the other client waits for RPC_SetNextPlayerTurn. Random.Range with ints
    /// excludes the upper bound, so turn is 0 or 1.
    /// </summary>
    void ChooseFirstTurn()
    {
        if(Controller.instance.game.type == GameType.PvPMultiplayer &&!Photon.Pun.PhotonNetwork.IsMasterClient)
        {
            return;
        }

        int turn = Random.Range(0, 2);

        if (turn == 0)
        {
            gamePhaseController.nextPlayerTurn = GamePhaseController.GamePhase.Player1Turn;
        }
        else if (turn == 1)
        {
            gamePhaseController.nextPlayerTurn = GamePhaseController.GamePhase.Player2Turn;
        }

        if (Controller.instance.game.type == GameType.PvPMultiplayer)
        {
            // GamePhase is a byte enum, so the cast sends its raw value, which the receiver flips.
            photonView.RPC("RPC_SetNextPlayerTurn", RpcTarget.OthersBuffered, (byte)gamePhaseController.nextPlayerTurn);
        }
    }


    /// <summary>
    /// Runs when Player1 loses and reads the state at that moment; EasierSaid needs Player2 left on
    /// exactly 1 health.
    /// </summary>
    void AchievementsCheckLose()
    {
        AchievementsManager.instance.OnceBitten();

        if(Mathf.FloorToInt(currentTurn) == 1)
        {
            AchievementsManager.instance.DeadMansLuck();
        }

        if(Player2.HealthPoints == 1)
        {
            AchievementsManager.instance.EasierSaid();
        }

        if(Player1.ShieldPoints >= MaxShield)
        {
            AchievementsManager.instance.WithYourShield();
        }

        if(Player2.ShieldPoints >= MaxShield && Player2.HealthPoints >= MaxHealth)
        {
            AchievementsManager.instance.HaveReadRules();
        }
    }

    /// <summary>
    /// Runs when Player1 wins. Each check reads the state at the moment of victory, and Intriguant
    /// compares Player2's shield with the snapshot from the start of this turn.
    /// </summary>
    void AchievementsCheckWin()
    {
        AchievementsManager.instance.BeginnersLuck();

        if (Player1.HealthPoints == 1)
        {
            AchievementsManager.instance.WhoLaughingNow();
        }

        if(Player1.HealthPoints == 1 && Player1.ShieldPoints == 1)
        {
            AchievementsManager.instance.WhereLifeHope();
        }

        if(matchStatsController.player1Stats.PlayTime < 60)
        {
            AchievementsManager.instance.GoneIn60();
        }

        if(Mathf.FloorToInt(currentTurn) == 1)
        {
            AchievementsManager.instance.InBlinkOfAnEye();
        }

        if(cardHistory.usedCardsThisTurn.Count == 5)
        {
            AchievementsManager.instance.FlawlessVictory();
        }

        if(cardDistributor.player1deck.CardsLeft == 0 && cardDistributor.player1Hand.childCount == 0)
        {
            AchievementsManager.instance.OnTheNose();
        }

        if(Player1.HealthPoints >= MaxHealth && Player1.ShieldPoints >= MaxShield)
        {
            AchievementsManager.instance.ThatWasEasy();
        }

        if(receivedFatigue)
        {
            AchievementsManager.instance.BladeRunner();
        }

        if(player2StartTurnShield < Player2.ShieldPoints)
        {
            AchievementsManager.instance.Intriguant();
        }
    }

    #endregion

    /// <summary>
    /// Both players start at 20 health and 10 shield, with the side name taken from the Game
    /// settings.
    /// </summary>
    void CreateNewPlayers()
	{
        Player1 = new GamePlayer(defaultHealthPoints, defaultShieldPoints, player1HealthBar, player1ShieldBar, Controller.instance.game.firstPlayerSide.ToString());
        Player2 = new GamePlayer(defaultHealthPoints, defaultShieldPoints, player2HealthBar, player2ShieldBar, Controller.instance.game.secondPlayerSide.ToString());
    }

}


/// <summary>
/// Health and shield of one player. The setters clamp negatives to 0 and refresh the linked bar but
/// apply no upper cap, which GameManager handles.
/// </summary>
public class GamePlayer
{
    #region Variables

    public string side;

    int healthPoints;
    int shieldPoints;

    Bar healthBar;
    Bar shieldBar;

    /// <summary>
    /// Writes the fields directly, so the bars are not refreshed until a value is set through a
    /// property.
    /// </summary>
    public GamePlayer(int _health, int _shield, Bar _healthBar, Bar _shieldBar, string _side)
    {
        healthPoints = _health;
        shieldPoints = _shield;

        healthBar = _healthBar;
        shieldBar = _shieldBar;

        side = _side;
    }

    public int HealthPoints
    {
        get
        {
            return healthPoints;
        }
        set
        {
            healthPoints = value;

            if(healthPoints < 0)
            {
                healthPoints = 0;
            }

            UpdateHealthBar();
        }
    }

    public int ShieldPoints
    {
        get
        {
            return shieldPoints;
        }
        set
        {
            shieldPoints = value;

            if (shieldPoints < 0)
            {
                shieldPoints = 0;
            }

            UpdateShieldBar();
        }
    }

    #endregion

    void UpdateHealthBar()
    {
        healthBar.SetNewValue(healthPoints);
    }

    void UpdateShieldBar()
    {
        shieldBar.SetNewValue(shieldPoints);
    }
}
