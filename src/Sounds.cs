/*
 * Plays sound effects as one-shot clips on a single AudioSource, reached through the static
 * instance. Awake sets both the instance and the source from this GameObject, so calls made before
 * Awake find them unset. Each public method plays one assigned clip, and only OnClick is
 * throttled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class Sounds : MonoBehaviour
{
    [HideInInspector]
    public AudioSource audioSource;
    /// <summary>
    /// Each Awake overwrites this, so with several Sounds objects the last one awakened is used.
    /// </summary>
    public static Sounds instance;

    [SerializeField]
    AudioClip onClick;
    [SerializeField]
    AudioClip dropToken;
    [SerializeField]
    AudioClip mainButton;
    [SerializeField]
    AudioClip cardDistributed;
    [SerializeField]
    AudioClip lightningAttack;
    [SerializeField]
    AudioClip fireAttack;
    [SerializeField]
    AudioClip poisonAttack;
    [SerializeField]
    AudioClip blasterAttack;
    [SerializeField]
    AudioClip selfAttack;
    [SerializeField]
    AudioClip failedAttack;
    [SerializeField]
    AudioClip wizardHurt;
    [SerializeField]
    AudioClip demonHurt;
    [SerializeField]
    AudioClip healSound;
    [SerializeField]
    AudioClip shieldRestoreSound;
    [SerializeField]
    AudioClip achivementSound;
    [SerializeField]
    AudioClip gameWonSound;
    [SerializeField]
    AudioClip gameLostSound;

    /// <summary>
    /// Minimum gap in seconds between click sounds. The flag is cleared when a click plays and set
    /// again by the coroutine after this delay.
    /// </summary>
    const float onClickSoundsDelay = 0.4f;
    bool canPlayOnClickSound = true;

    private void Awake()
    {
        instance = this.GetComponent<Sounds>();
        audioSource = this.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Clicks within 0.4 s of the last played click are dropped, not deferred, so a rapid double
    /// click plays one sound.
    /// </summary>
    public void OnClick()
    {
        if (canPlayOnClickSound)
        {
            audioSource.PlayOneShot(onClick);
            canPlayOnClickSound = false;
            StartCoroutine(WaitForOnClickDelay());
        }
    }

    public void DropToken()
    {
        audioSource.PlayOneShot(dropToken);
    }

    public void MainButton()
    {
        audioSource.PlayOneShot(mainButton);
    }

    public void CardSound()
    {
        audioSource.PlayOneShot(cardDistributed);
    }

    public void Lightning()
    {
        audioSource.PlayOneShot(lightningAttack);
    }

    public void Fire()
    {
        audioSource.PlayOneShot(fireAttack);
    }

    public void Poison()
    {
        audioSource.PlayOneShot(poisonAttack);
    }

    public void Blaster()
    {
        audioSource.PlayOneShot(blasterAttack);
    }

    public void SelfDamage()
    {
        audioSource.PlayOneShot(selfAttack);
    }

    public void AttackFailed()
    {
        audioSource.PlayOneShot(failedAttack);
    }

    /// <summary>
    /// Only the exact string "Demons" picks the demon clip; any other value, null included, plays
    /// the wizard clip.
    /// </summary>
    public void PlayerHurt(string side)
    {
        if (side == "Demons")
        {
            audioSource.PlayOneShot(demonHurt);
        }
        else
        {
            audioSource.PlayOneShot(wizardHurt);
        }
    }

    public void Heal()
    {
        audioSource.PlayOneShot(healSound);
    }

    public void ShieldRestoration()
    {
        audioSource.PlayOneShot(shieldRestoreSound);
    }

    public void Achievement()
    {
        audioSource.PlayOneShot(achivementSound);
    }

    public void GameWon()
    {
        audioSource.PlayOneShot(gameWonSound);
    }

    public void GameLost()
    {
        audioSource.PlayOneShot(gameLostSound);
    }

    IEnumerator WaitForOnClickDelay()
    {
        yield return new WaitForSeconds(onClickSoundsDelay);
        canPlayOnClickSound = true;
    }
}
