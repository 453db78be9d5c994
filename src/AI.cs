/*
 * Picks and plays one card per turn for the computer-controlled side. StartTurn rebuilds the hand
 * from the Card components under the hand transform and has each card refresh its estimated
 * damage, heal and shield. It then sorts combo cards into three lists and sets weights for damage,
 * healing and shielding from current health and shield levels. Last, it plays one card through its
 * CardController. The steps share fields, so the damage totals must be set before the weights are
 * computed, and the lists and weights before a card is chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI : MonoBehaviour
{
    public Transform hand;
    List<Card> cardsInHand;
    List<Card> allComboDamageCards;
    List<Card> allComboHealCards;
    List<Card> allComboShieldCards;
    Card cardToUse;

    float damageOpponentCoef = 0f;
    float restoreHealthCoef = 0f;
    float restoreShieldCoef = 0f;

    /// <summary>
    /// Largest single damage among non-combo cards, and the summed damage of all combo cards; both
    /// are reset at the start of each scan.
    /// </summary>
    int potentialNoComboDamage = 0;
    int potentialComboDamage = 0;

    public void StartTurn()
    {
        CheckCardsInHand();
        FindPotentialMaxDamageInHand();
        FindAllComboHealInHand();
        FindAllComboShieldInHand();
        CalculateActionsPriority();
        UseMaxEfficientCard();
    }

    void CheckCardsInHand()
    {
        cardsInHand = new List<Card>();
        foreach(var card in hand.GetComponentsInChildren<Card>())
        {
            cardsInHand.Add(card);
        }
    }

    /// <summary>
    /// Each turn starts with damage at 1 and healing and shielding at 0. The checks run in order,
    /// so a deeper threshold overwrites the milder one: health 30 of 100 first gets 1.2, then 1.4.
    /// If the combo total plus the best single hit exceeds the opponent's health plus shield,
    /// damage is set to 100 so nothing outranks it.
    /// </summary>
    void CalculateActionsPriority()
    {
        damageOpponentCoef = 1f;
        restoreHealthCoef = restoreShieldCoef = 0;
        if (GameManager.instance.CurrentPlayer.HealthPoints < GameManager.instance.MaxHealth / 2)
        {
            restoreHealthCoef = 1.2f;
        }

        if (GameManager.instance.CurrentPlayer.HealthPoints < GameManager.instance.MaxHealth / 3)
        {
            restoreHealthCoef = 1.4f;
        }

        if (GameManager.instance.CurrentPlayer.ShieldPoints < GameManager.instance.MaxShield / 2)
        {
            restoreShieldCoef = 1.1f;
        }

        if (GameManager.instance.CurrentPlayer.ShieldPoints < GameManager.instance.MaxShield / 3)
        {
            restoreShieldCoef = 1.2f;
        }

        if (GameManager.instance.CurrentOpponent.ShieldPoints + GameManager.instance.CurrentOpponent.HealthPoints < (GameManager.instance.MaxHealth + GameManager.instance.MaxShield) / 2)
        {
            damageOpponentCoef = 1.3f;
        }

        if (GameManager.instance.CurrentOpponent.ShieldPoints + GameManager.instance.CurrentOpponent.HealthPoints < (GameManager.instance.MaxHealth + GameManager.instance.MaxShield) / 3)
        {
            damageOpponentCoef = 1.65f;
        }

        if (potentialComboDamage + potentialNoComboDamage > GameManager.instance.CurrentOpponent.HealthPoints + GameManager.instance.CurrentOpponent.ShieldPoints)
        {
            damageOpponentCoef = 100;
        }
    }

    /// <summary>
    /// Combo damage cards add to a running total, while non-combo cards keep only the largest
    /// single value. Combo 2 and 3 with non-combo 4 and 10 gives 5 and 10.
    /// </summary>
    void FindPotentialMaxDamageInHand()
    {
        allComboDamageCards = new List<Card>();
        potentialNoComboDamage = 0;
        potentialComboDamage = 0;
        foreach (var card in cardsInHand)
        {
            card.GetPotentialCardStats();
            if (card.damage > 0 && card.combo)
            {
                potentialComboDamage += card.damage;
                allComboDamageCards.Add(card);
            }
            else if (card.damage > 0 && card.damage > potentialNoComboDamage)
            {
                potentialNoComboDamage = card.damage;
                cardToUse = card;
            }
        }
    }

    void FindAllComboHealInHand()
    {
        allComboHealCards = new List<Card>();
        foreach (var card in cardsInHand)
        {
            card.GetPotentialCardStats();
            if (card.heal > 0 && card.combo)
            {
                allComboHealCards.Add(card);
            }
        }
    }

    void FindAllComboShieldInHand()
    {
        allComboShieldCards = new List<Card>();
        foreach (var card in cardsInHand)
        {
            card.GetPotentialCardStats();
            if (card.shield > 0 && card.combo)
            {
                allComboShieldCards.Add(card);
            }
        }
    }

    /// <summary>
    /// A heal or shield combo card is played only when its weight is strictly above both others;
    /// then any combo damage card is played. Each list plays its last card. Otherwise the first
    /// card with the highest positive score wins, defaulting to the first card, which needs a
    /// non-empty hand.
    /// </summary>
    void UseMaxEfficientCard()
    {
        if (allComboHealCards.Count > 0 && restoreHealthCoef > restoreShieldCoef && restoreHealthCoef > damageOpponentCoef)
        {
            allComboHealCards[allComboHealCards.Count - 1].GetComponent<CardController>().Use(); 
            return;
        }

        if (allComboShieldCards.Count > 0 && restoreShieldCoef > restoreHealthCoef && restoreShieldCoef > damageOpponentCoef)
        {
            allComboShieldCards[allComboShieldCards.Count - 1].GetComponent<CardController>().Use(); 
            return;
        }

        if (allComboDamageCards.Count > 0)
        {
            allComboDamageCards[allComboDamageCards.Count - 1].GetComponent<CardController>().Use(); 
            return;
        }

        float maxEfficiency = 0;
        cardToUse = cardsInHand[0];
        foreach (var card in cardsInHand)
        {
            float efficiency = card.CalculateEfficiency(damageOpponentCoef, restoreHealthCoef, restoreShieldCoef);
            if (efficiency > maxEfficiency)
            {
                maxEfficiency = efficiency;
                cardToUse = card;
            }
        }

        cardToUse.GetComponent<CardController>().Use();
    }
}
