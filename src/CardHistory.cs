/*
 * Records each played card in the current player's list and in a per-turn list, then checks
 * Player1's per-turn achievements. LastUsedCard reads the per-turn list, and ClearThisTurnCards
 * empties it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardHistory : MonoBehaviour
{
    [HideInInspector]
    public List<Card> usedCardsPlayer1;
    [HideInInspector]
    public List<Card> usedCardsPlayer2;
    [HideInInspector]
    public List<Card> usedCardsThisTurn;
    // Start is called before the first frame update
    void Start()
    {
        usedCardsPlayer1 = new List<Card>();
        usedCardsPlayer2 = new List<Card>();
        usedCardsThisTurn = new List<Card>();
    }

    public void CardUsed(Card usedCard)
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
        {
            usedCardsPlayer1.Add(usedCard);
        }
        else
        {
            usedCardsPlayer2.Add(usedCard);
        }
        usedCardsThisTurn.Add(usedCard);

        CheckThisTurnCardsAchievements();
    }
    public Card LastUsedCard()
    {
        // Throws if no card was used this turn, since the index becomes -1.
        return usedCardsThisTurn[usedCardsThisTurn.Count - 1];
    }
    public void ClearThisTurnCards()
    {
        usedCardsThisTurn.Clear();
    }
    
    private void CheckThisTurnCardsAchievements()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
        {
            int cunningCloakCount = 0;

            foreach (Card card in usedCardsThisTurn)
            {
                if (card.GetComponent<CunningCloak>() != null)
                {
                    cunningCloakCount++;
                }
                // This check sits inside the loop, so ThimbleRigger is called for each scanned
                // card while the running CunningCloak count equals 2.
                if (cunningCloakCount == 2)
                {
                    AchievementsManager.instance.ThimbleRigger();
                }
            }

            // WhatWaste also needs no effect since the turn started, while MasterCombinator needs
            // only the count of five.
            if (usedCardsThisTurn.Count == 5 && !GameManager.instance.WasAnyEffectSinceTurnStart)
            {
                AchievementsManager.instance.WhatWaste();
            }
            if (usedCardsThisTurn.Count == 5)//use all cards this turn
            {
                AchievementsManager.instance.MasterCombinator();
            }
        }
    }

}
