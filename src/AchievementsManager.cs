/*
 * Keeps a player's record of 38 achievements, stored as JSON in a fixed file under the app's
 * persistent data folder. Awake publishes the component through the static instance, builds an
 * empty record and then overlays whatever the saved file holds. Each unlock method follows the
 * same steps: check its flag, set it, bump the count, append its index, add its points, fire
 * newAchievement, queue a popup and save the whole record at once. Listeners reach newAchievement
 * only through CreateEventForNewAchievements, and ClearListenersFromNewAchievementEvet removes
 * them. The last achievement unlocks only once the unlock count has reached 37.
 */
using System;
using UnityEngine;
using System.IO;
using UnityEngine.Events;

public class AchievementsManager : MonoBehaviour
{
    /// <summary>
    /// The whole persisted record. Awake replaces it, a successful load replaces it again, and
    /// every save writes it out whole, so any field added to its type is saved too.
    /// </summary>
    [HideInInspector]
    public AchievementsData achievements;

    /// <summary>
    /// Receives the title, description and sprite of each unlock, but only when the queued action
    /// runs, not at the moment of the unlock.
    /// </summary>
    [Header("Achievement Message Animator")]
    public AchievementsAnimationController achievementsAnimationController;

    /// <summary>
    /// Indexed by the same number each unlock appends to unlockedAchievementsIndexes, 0 through 37.
    /// It therefore needs at least 38 sprites, or the lookup fails inside the queued action rather
    /// than in the unlock method.
    /// </summary>
    [Header("Icons for achievements")]
    public SpriteCollection achievementsSprites;

    /// <summary>
    /// Has no initializer and is private, so it exists only after Awake and can only be subscribed
    /// through CreateEventForNewAchievements. Each successful unlock invokes it once, with no
    /// arguments.
    /// </summary>
    private UnityEvent newAchievement;

    /// <summary>
    /// Assigned in Awake, so any code reading it earlier, such as another object's Awake that runs
    /// first, sees null.
    /// </summary>
    public static AchievementsManager instance;

    private void Awake()
    {
        // GetComponent looks on this GameObject, so with a single AchievementsManager attached,
        // instance refers to this component.
        instance = GetComponent<AchievementsManager>();
        // The empty record is created before loading so that a missing file, malformed JSON or a
        // null parse result still leaves a usable record instead of null.
        achievements = new AchievementsData();
        // Created before any listener can be added. CreateEventForNewAchievements, the clear
        // method and every unlock dereference it, so calling any of them before Awake would fail.
        newAchievement = new UnityEvent();
        // Runs last so that saved progress overwrites the defaults just built. Any unlocks later
        // in the session start from the loaded count, index list and score.
        LoadAchievements();
    }

    /// <summary>
    /// Subscribes the match stats controller so it hears about every later unlock. It needs
    /// GameManager.instance and its matchStatsController to be set, and this object's Awake to have
    /// run.
    /// </summary>
    public void CreateEventForNewAchievements()
    {
        newAchievement.AddListener(GameManager.instance.matchStatsController.MadeAchievement);
    }

    /// <summary>
    /// Removes every runtime listener, including the one added above. Unlocks after this still save
    /// and queue their popup but notify no one until CreateEventForNewAchievements is called again.
    /// </summary>
    public void ClearListenersFromNewAchievementEvet()
    {
        newAchievement.RemoveAllListeners();
    }

    /// <summary>
    /// Reads from the same path SaveAchievements writes to, the persistent data folder plus
    /// "/Achievements.dat".
    /// </summary>
    public void LoadAchievements()
    {
        // With no file, the record built in Awake stays, which is a fresh player with nothing
        // unlocked.
        if (File.Exists(Application.persistentDataPath + "/Achievements.dat"))
        {
            // The read happens outside the try, so I/O errors from ReadAllText are not caught here
            // and reach the caller.
            string json = File.ReadAllText(Application.persistentDataPath + "/Achievements.dat");
            // Only ArgumentException, which JsonUtility raises for malformed JSON, is swallowed;
            // the current record is then kept unchanged.
            try
            {
                AchievementsData loaded = JsonUtility.FromJson<AchievementsData>(json);
                // A null result also keeps the current record, so the achievements field never
                // becomes null through loading.
                if (loaded != null)
                {
                    achievements = loaded;
                }
            }
            catch (ArgumentException)
            {
            }
        }
    }
    /// <summary>
    /// Overwrites the file with the full record every time rather than appending. Because every
    /// unlock calls this, each unlock is written to disk immediately.
    /// </summary>
    public void SaveAchievements()
    {
        File.WriteAllText(Application.persistentDataPath + "/Achievements.dat", JsonUtility.ToJson(achievements));
    }

    // All Achievements

    public void Wonderer()
    {
        // The flag guard makes repeat calls no-ops, so callers can call this on every qualifying
        // event without double counting. The same sequence is used by every unlock method below.
        if (!achievements.wonderer)
        {
            // The flag is set before the event fires, so a listener that calls this method again
            // finds it already unlocked.
            achievements.wonderer = true;
            // The count is what AddictedPerfectionist compares against 37, so every unlock except
            // the last must raise it exactly once.
            achievements.unlockedAchievementsCount++;
            // The appended number is both this achievement's position in the unlock-order list and
            // its sprite index; here both are 0.
            achievements.unlockedAchievementsIndexes.Add(0);
            // Indexes 0 through 13 are each worth 5 points, so unlocking all of them gives a score
            // of 70.
            achievements.achievementScore += 5;
            // Listeners are notified before the popup is queued and before the record is saved.
            newAchievement.Invoke();
            // The lambda defers the localization lookups and the sprite fetch until ActionsQueue
            // runs it, so the text uses the language active at display time.
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("wonderer"),
                    LocalizationManager.instance.GetLocalizedValue("wonderer_description"), achievementsSprites.sprites[0])
            );
            // Saving is the last step, so the file already holds the new flag, count, index and
            // score before the next unlock can happen.
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 1, worth 5 points, sprite 1; same steps as Wonderer.
    /// </summary>
    public void BeginnersLuck()
    {
        // A second call after the first unlock changes nothing and queues no second popup.
        if (!achievements.beginnersLuck)
        {
            achievements.beginnersLuck = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(1);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("beginners_luck"),
                                                                     LocalizationManager.instance.GetLocalizedValue("beginners_luck_description"),
                                                                     achievementsSprites.sprites[1])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 2, worth 5 points, sprite 2.
    /// </summary>
    public void OnceBitten()
    {
        if (!achievements.onceBitten)
        {
            achievements.onceBitten = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(2);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("once_bitten"),
                                                                     LocalizationManager.instance.GetLocalizedValue("once_bitten_description"),
                                                                     achievementsSprites.sprites[2])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 3, worth 5 points, sprite 3. The localization keys passed here need not match the
    /// method name; the popup shows whatever text they resolve to.
    /// </summary>
    public void DeadMansLuck()
    {
        if (!achievements.deadMansLuck)
        {
            achievements.deadMansLuck = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(3);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("dead_mans"),
                                                                     LocalizationManager.instance.GetLocalizedValue("dead_mans_description"),
                                                                     achievementsSprites.sprites[3])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 4, worth 5 points, sprite 4.
    /// </summary>
    public void EasierSaid()
    {
        if (!achievements.easierSaid)
        {
            achievements.easierSaid = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(4);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("easier_said"),
                                                                     LocalizationManager.instance.GetLocalizedValue("easier_said_description"),
                                                                     achievementsSprites.sprites[4])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 5, worth 5 points, sprite 5.
    /// </summary>
    public void WithYourShield()
    {
        if (!achievements.withYourShield)
        {
            achievements.withYourShield = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(5);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("with_your_shield"),
                                                                     LocalizationManager.instance.GetLocalizedValue("with_your_shield_description"),
                                                                     achievementsSprites.sprites[5])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 6, worth 5 points, sprite 6.
    /// </summary>
    public void HaveReadRules()
    {
        if (!achievements.haveReadRules)
        {
            achievements.haveReadRules = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(6);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("have_read"),
                                                                     LocalizationManager.instance.GetLocalizedValue("have_read_description"),
                                                                     achievementsSprites.sprites[6])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 7, worth 5 points, sprite 7.
    /// </summary>
    public void NoLeafClover()
    {
        if (!achievements.noLeafClover)
        {
            achievements.noLeafClover = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(7);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("no_leaf"),
                                                                     LocalizationManager.instance.GetLocalizedValue("no_leaf_description"),
                                                                     achievementsSprites.sprites[7])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 8, worth 5 points, sprite 8.
    /// </summary>
    public void ThimbleRigger()
    {
        if (!achievements.thimbleRigger)
        {
            achievements.thimbleRigger = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(8);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("thimblerigger"),
                                                                     LocalizationManager.instance.GetLocalizedValue("thimblerigger_description"),
                                                                     achievementsSprites.sprites[8])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 9, worth 5 points, sprite 9.
    /// </summary>
    public void WhatWaste()
    {
        if (!achievements.whatWaste)
        {
            achievements.whatWaste = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(9);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("what_a_waste"),
                                                                     LocalizationManager.instance.GetLocalizedValue("what_a_waste_description"),
                                                                     achievementsSprites.sprites[9])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 10, worth 5 points, sprite 10.
    /// </summary>
    public void HasteMakesWaste()
    {
        if (!achievements.hasteMakesWaste)
        {
            achievements.hasteMakesWaste = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(10);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("haste_makes_waste"),
                                                                     LocalizationManager.instance.GetLocalizedValue("haste_makes_waste_description"),
                                                                     achievementsSprites.sprites[10])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 11, worth 5 points, sprite 11.
    /// </summary>
    public void CheatingAreWe()
    {
        if (!achievements.cheatingAreWe)
        {
            achievements.cheatingAreWe = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(11);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("cheating_are_we"),
                                                                     LocalizationManager.instance.GetLocalizedValue("cheating_are_we_description"),
                                                                     achievementsSprites.sprites[11])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 12, worth 5 points, sprite 12.
    /// </summary>
    public void FingerHappy()
    {
        if (!achievements.fingerHappy)
        {
            achievements.fingerHappy = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(12);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("finger_happy"),
                                                                     LocalizationManager.instance.GetLocalizedValue("finger_happy_description"),
                                                                     achievementsSprites.sprites[12])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 13, the last of the 5-point tier, using sprite 13.
    /// </summary>
    public void WhoPlaysWithFire()
    {
        if (!achievements.whoPlaysWithFire)
        {
            achievements.whoPlaysWithFire = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(13);
            achievements.achievementScore += 5;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("who_plays_with_fire"),
                                                                     LocalizationManager.instance.GetLocalizedValue("who_plays_with_fire_description"),
                                                                     achievementsSprites.sprites[13])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 14 opens the 10-point tier, which runs through index 27.
    /// </summary>
    public void WhoLaughingNow()
    {
        if (!achievements.whoLaughingNow)
        {
            achievements.whoLaughingNow = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(14);
            // Indexes 14 through 27 add 140 points, so with every earlier achievement unlocked the
            // score reaches 210 after index 27.
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("who_laughing"),
                                                                     LocalizationManager.instance.GetLocalizedValue("who_laughing_description"),
                                                                     achievementsSprites.sprites[14])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 15, worth 10 points, sprite 15.
    /// </summary>
    public void WhereLifeHope()
    {
        if (!achievements.whereLifeHope)
        {
            achievements.whereLifeHope = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(15);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("life_hope"),
                                                                     LocalizationManager.instance.GetLocalizedValue("life_hope_description"),
                                                                     achievementsSprites.sprites[15])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 16, worth 10 points, sprite 16.
    /// </summary>
    public void GoneIn60()
    {
        if (!achievements.goneIn60)
        {
            achievements.goneIn60 = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(16);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("gone_in_60"),
                                                                     LocalizationManager.instance.GetLocalizedValue("gone_in_60_description"),
                                                                     achievementsSprites.sprites[16])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 17, worth 10 points, sprite 17.
    /// </summary>
    public void InBlinkOfAnEye()
    {
        if (!achievements.inBlinkOfAnEye)
        {
            achievements.inBlinkOfAnEye = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(17);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("blink_of_eye"),
                                                                     LocalizationManager.instance.GetLocalizedValue("blink_of_eye_description"),
                                                                     achievementsSprites.sprites[17])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 18, worth 10 points, sprite 18.
    /// </summary>
    public void FlawlessVictory()
    {
        if (!achievements.flawlessVictory)
        {
            achievements.flawlessVictory = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(18);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("flawless"),
                                                                     LocalizationManager.instance.GetLocalizedValue("flawless_description"),
                                                                     achievementsSprites.sprites[18])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 19, worth 10 points, sprite 19.
    /// </summary>
    public void OnTheNose()
    {
        if (!achievements.onTheNose)
        {
            achievements.onTheNose = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(19);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("on_the_nose"),
                                                                     LocalizationManager.instance.GetLocalizedValue("on_the_nose_description"),
                                                                     achievementsSprites.sprites[19])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 20, worth 10 points, sprite 20.
    /// </summary>
    public void MasterCombinator()
    {
        if (!achievements.masterCombinator)
        {
            achievements.masterCombinator = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(20);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("master_combinator"),
                                                                     LocalizationManager.instance.GetLocalizedValue("master_combinator_description"),
                                                                     achievementsSprites.sprites[20])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 21, worth 10 points, sprite 21.
    /// </summary>
    public void HealthBetterWealth()
    {
        if (!achievements.healthBetterWealth)
        {
            achievements.healthBetterWealth = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(21);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("health_better_wealth"),
                                                                     LocalizationManager.instance.GetLocalizedValue("health_better_wealth_description"),
                                                                     achievementsSprites.sprites[21])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 22, worth 10 points, sprite 22.
    /// </summary>
    public void NeverRainsButPours()
    {
        if (!achievements.neverRainsButPours)
        {
            achievements.neverRainsButPours = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(22);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("it_never_rains"),
                                                                     LocalizationManager.instance.GetLocalizedValue("it_never_rains_description"),
                                                                     achievementsSprites.sprites[22])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 23, worth 10 points, sprite 23.
    /// </summary>
    public void TimeToQuitGambling()
    {
        if (!achievements.timeToQuitGambling)
        {
            achievements.timeToQuitGambling = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(23);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("time_to_quit"),
                                                                     LocalizationManager.instance.GetLocalizedValue("time_to_quit_description"),
                                                                     achievementsSprites.sprites[23])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 24, worth 10 points, sprite 24.
    /// </summary>
    public void HardestCheese()
    {
        if (!achievements.hardestCheese)
        {
            achievements.hardestCheese = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(24);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("hardest_cheese"),
                                                                     LocalizationManager.instance.GetLocalizedValue("hardest_cheese_description"),
                                                                     achievementsSprites.sprites[24])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 25, worth 10 points, sprite 25.
    /// </summary>
    public void Demonologist()
    {
        if (!achievements.demonologist)
        {
            achievements.demonologist = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(25);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("ach_demonologist"),
                                                                     LocalizationManager.instance.GetLocalizedValue("ach_demonologist_description"),
                                                                     achievementsSprites.sprites[25])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 26, worth 10 points, sprite 26.
    /// </summary>
    public void HeadOfTheOrder()
    {
        if (!achievements.headOfTheOrder)
        {
            achievements.headOfTheOrder = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(26);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("head_of_order"),
                                                                     LocalizationManager.instance.GetLocalizedValue("head_of_order_description"),
                                                                     achievementsSprites.sprites[26])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 27, the last of the 10-point tier, using sprite 27.
    /// </summary>
    public void ThatWasEasy()
    {
        if (!achievements.thatWasEasy)
        {
            achievements.thatWasEasy = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(27);
            achievements.achievementScore += 10;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("that_was_easy"),
                                                                     LocalizationManager.instance.GetLocalizedValue("that_was_easy_description"),
                                                                     achievementsSprites.sprites[27])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 28 opens the 15-point tier, which covers indexes 28 through 30.
    /// </summary>
    public void SixLeafClover()
    {
        if (!achievements.sixLeafClover)
        {
            achievements.sixLeafClover = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(28);
            // Three unlocks at 15 points add 45, so the full score after index 30 is 255.
            achievements.achievementScore += 15;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("six_leaf"),
                                                                     LocalizationManager.instance.GetLocalizedValue("six_leaf_description"),
                                                                     achievementsSprites.sprites[28])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 29, worth 15 points, sprite 29.
    /// </summary>
    public void LuckyIsYourMiddleName()
    {
        if (!achievements.luckyIsYourMiddleName)
        {
            achievements.luckyIsYourMiddleName = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(29);
            achievements.achievementScore += 15;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("lucky_middle"),
                                                                     LocalizationManager.instance.GetLocalizedValue("lucky_middle_description"),
                                                                     achievementsSprites.sprites[29])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 30, the last 15-point achievement, using sprite 30.
    /// </summary>
    public void BladeRunner()
    {
        if (!achievements.bladeRunner)
        {
            achievements.bladeRunner = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(30);
            achievements.achievementScore += 15;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("bladerunner"),
                                                                     LocalizationManager.instance.GetLocalizedValue("bladerunner_description"),
                                                                     achievementsSprites.sprites[30])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 31 opens the 20-point tier, which runs through index 35.
    /// </summary>
    public void Berserk()
    {
        if (!achievements.berserk)
        {
            achievements.berserk = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(31);
            // Five unlocks at 20 points add 100, so the full score after index 35 is 355.
            achievements.achievementScore += 20;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("berserk"),
                                                                     LocalizationManager.instance.GetLocalizedValue("berserk_description"),
                                                                     achievementsSprites.sprites[31])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 32, worth 20 points, sprite 32.
    /// </summary>
    public void TrueDemonsLuck()
    {
        if (!achievements.trueDemonsLuck)
        {
            achievements.trueDemonsLuck = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(32);
            achievements.achievementScore += 20;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("true_demons_luck"),
                                                                     LocalizationManager.instance.GetLocalizedValue("true_demons_luck_description"),
                                                                     achievementsSprites.sprites[32])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 33, worth 20 points, sprite 33.
    /// </summary>
    public void PleaseEatSomething()
    {
        if (!achievements.pleaseEatSomething)
        {
            achievements.pleaseEatSomething = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(33);
            achievements.achievementScore += 20;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("please_eat"),
                                                                     LocalizationManager.instance.GetLocalizedValue("please_eat_description"),
                                                                     achievementsSprites.sprites[33])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 34, worth 20 points, sprite 34.
    /// </summary>
    public void DeusFatalus()
    {
        if (!achievements.deusFatalus)
        {
            achievements.deusFatalus = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(34);
            achievements.achievementScore += 20;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("deus_fatalus"),
                                                                     LocalizationManager.instance.GetLocalizedValue("deus_fatalus_description"),
                                                                     achievementsSprites.sprites[34])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 35, the last 20-point achievement, using sprite 35.
    /// </summary>
    public void Intriguant()
    {
        if (!achievements.intriguant)
        {
            achievements.intriguant = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(35);
            achievements.achievementScore += 20;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("intruguant"),
                                                                     LocalizationManager.instance.GetLocalizedValue("intruguant_description"),
                                                                     achievementsSprites.sprites[35])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 36 stands alone at 30 points, so with everything before it unlocked the score reaches
    /// 385. Unlocking it may also make the count reach 37, which is what AddictedPerfectionist
    /// requires.
    /// </summary>
    public void FaithIsStrong()
    {
        if (!achievements.faithIsStrong)
        {
            achievements.faithIsStrong = true;
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(36);
            achievements.achievementScore += 30;
            newAchievement.Invoke();
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("your_faith"),
                                                                     LocalizationManager.instance.GetLocalizedValue("your_faith_description"),
                                                                     achievementsSprites.sprites[36])
            );
            SaveAchievements();
        }
    }
    /// <summary>
    /// Index 37 and the only unlock with a second condition. None of the methods here call it, so a
    /// caller must invoke it after the other unlocks for it to ever fire.
    /// </summary>
    public void AddictedPerfectionist()
    {
        // Both conditions must hold. Starting from zero, with the count raised only by these
        // methods and once per flag, a count of 37 means indexes 0 through 36 are all unlocked.
        // For example, at 36 unlocks the call does nothing, and calling it again after the 37th
        // unlocks it.
        if (!achievements.addictedPerfectionist && achievements.unlockedAchievementsCount == 37)
        {
            achievements.addictedPerfectionist = true;
            // This raises the count to 38, so even without the flag check the count condition
            // would no longer hold afterwards.
            achievements.unlockedAchievementsCount++;
            achievements.unlockedAchievementsIndexes.Add(37);
            // The 50 points bring a record holding all 38 achievements to the full score of 435.
            achievements.achievementScore += 50;
            newAchievement.Invoke();
            // This popup uses sprite 37, the highest index this class reads, which is why the
            // sprite collection must hold at least 38 entries.
            ActionsQueue.instance.AddLongerAction(
                () => achievementsAnimationController.NewAchievement(LocalizationManager.instance.GetLocalizedValue("addicted_perfectionist"),
                                                                     LocalizationManager.instance.GetLocalizedValue("addicted_perfectionist_description"),
                                                                     achievementsSprites.sprites[37])
            );
            SaveAchievements();
        }
    }
}
