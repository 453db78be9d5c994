/*
 * Shows an achievement popup: NewAchievement puts the sprite, title and description into the UI
 * fields, fires the Animator's NewAchievement trigger and plays the achievement sound.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AchievementsAnimationController : MonoBehaviour
{
    public Image achievementImage;
    public TextMeshProUGUI achievementTitle;
    public TextMeshProUGUI achievementDescription;
    private Animator achievementMessageAnimator;

    
    void Start()
    {
        // The Animator is fetched here, so NewAchievement must not be called before Start has run.
        achievementMessageAnimator = GetComponent<Animator>();
    }

    public void NewAchievement(string _achivementTitle, string _achievementDescription, Sprite achievementSprite)
    {
        achievementImage.sprite = achievementSprite; 
        achievementTitle.text = _achivementTitle;
        achievementDescription.text = _achievementDescription;
        achievementMessageAnimator.SetTrigger("NewAchievement");
        Sounds.instance.Achievement();
    }
}
