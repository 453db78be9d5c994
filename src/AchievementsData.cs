/*
 * A serializable record of achievement progress: an unlocked count, a score, a list of unlocked
 * indexes and one bool flag per achievement. It holds no logic. Any code that saves or loads it
 * must keep the count, the index list and the flags in agreement.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AchievementsData 
{
    public int unlockedAchievementsCount;
    public int achievementScore;
    /// <summary>
    /// It starts as an empty list rather than null, so a new instance can be added to at once.
    /// </summary>
    public List<int> unlockedAchievementsIndexes = new List<int>();
    
    public bool wonderer;

    public bool beginnersLuck;
    public bool onceBitten;
    public bool deadMansLuck;
    public bool easierSaid;
    public bool withYourShield;
    public bool haveReadRules;
    public bool noLeafClover;
    public bool thimbleRigger;

    public bool whatWaste;
    public bool hasteMakesWaste;
    public bool cheatingAreWe;
    public bool fingerHappy;
    public bool whoPlaysWithFire;
    public bool whoLaughingNow;

    public bool whereLifeHope;
       
    public bool goneIn60;
    public bool inBlinkOfAnEye;
    public bool flawlessVictory;
    
    public bool onTheNose;

    public bool masterCombinator;

    public bool healthBetterWealth;
    public bool neverRainsButPours;

    public bool timeToQuitGambling;
    public bool hardestCheese;
   
    public bool demonologist;
    public bool headOfTheOrder;
    public bool thatWasEasy;


    public bool sixLeafClover;
    public bool luckyIsYourMiddleName;
    public bool bladeRunner;
    public bool berserk;
    public bool trueDemonsLuck;

    public bool pleaseEatSomething;
    public bool deusFatalus;
    public bool intriguant;
    public bool faithIsStrong;
    public bool addictedPerfectionist;


}
