/*
 * Plays the animation and sound for card effects. Each public method takes the acting GamePlayer
 * and treats it as player one only when it is the same object as GameManager.instance.Player1; any
 * other player is treated as player two. It then sets a per-side trigger on an Animator and plays
 * a matching sound through Sounds.instance. Attacks, self-damage and failures share
 * attackAnimator, while heals and shields go to one of the two per-player animators.
 */
using UnityEngine;

public class AnimationsManager : MonoBehaviour
{
    /// <summary>
    /// Shared by attack, self-damage and failure effects; the player suffix in the trigger name
    /// decides which side the effect plays on.
    /// </summary>
    public Animator attackAnimator;
    public Animator healAnimatorPlayer1;
    public Animator healAnimatorPlayer2;

    /// <summary>
    /// Each trigger name below must match a parameter in the relevant Animator controller, or
    /// setting it plays nothing.
    /// </summary>
    private const string fireTriggerPlayer1 = "FirePlayer1";
    private const string fireTriggerPlayer2 = "FirePlayer2";

    private const string fireGorrahPlayer1 = "FireGorrahPlayer1";
    private const string fireGorrahPlayer2 = "FireGorrahPlayer2";

    private const string fireMordulukPlayer1 = "FireMordulukPlayer1";
    private const string fireMordulukPlayer2 = "FireMordulukPlayer2";

    private const string lightningTriggerPlayer1 = "LightningPlayer1";
    private const string lightningTriggerPlayer2 = "LightningPlayer2";

    private const string failTriggerPlayer1 = "FailPlayer1";
    private const string failTriggerPlayer2 = "FailPlayer2";

    private const string poisonTriggerPlayer1 = "PoisonPlayer1";
    private const string poisonTriggerPlayer2 = "PoisonPlayer2";

    private const string selfDamageTriggerPlayer1 = "SelfDamagePlayer1";
    private const string selfDamageTriggerPlayer2 = "SelfDamagePlayer2";

    private const string blasteringTriggerPlayer1 = "BlasteringPlayer1";
    private const string blasteringTriggerPlayer2 = "BlasteringPlayer2";

    /// <summary>
    /// Heal and shield use one name for both players because each player has its own animator.
    /// </summary>
    private const string healTrigger = "Heal";
    private const string shieldTrigger = "Shield";

    /// <summary>
    /// Picks the trigger and sound from the attacker's character name in Controller.instance.game.
    /// The checks are separate ifs, but the names are distinct, so at most one matches; a name
    /// outside these six plays nothing. Three characters share the fire sound with different
    /// triggers. For example, "Gorrah" as player one sets FireGorrahPlayer1 and calls
    /// Sounds.instance.Fire().
    /// </summary>
    public void AnimateAttack(GamePlayer player)
    {
        if(player == GameManager.instance.Player1)
        {
            if (Controller.instance.game.firstPlayerCharacter == "Azazell")
            {
                attackAnimator.SetTrigger(fireTriggerPlayer1);
                Sounds.instance.Fire();
            }    
            if (Controller.instance.game.firstPlayerCharacter == "Gorrah")
            {
                attackAnimator.SetTrigger(fireGorrahPlayer1);
                Sounds.instance.Fire();
            }
            if (Controller.instance.game.firstPlayerCharacter == "Morduluk")
            {
                attackAnimator.SetTrigger(fireMordulukPlayer1);
                Sounds.instance.Fire();
            }    
            if (Controller.instance.game.firstPlayerCharacter == "Merlinus")
            {
                attackAnimator.SetTrigger(lightningTriggerPlayer1);
                Sounds.instance.Lightning();
            }   
            if (Controller.instance.game.firstPlayerCharacter == "Fibonacius")
            {
                attackAnimator.SetTrigger(blasteringTriggerPlayer1);
                Sounds.instance.Blaster();
            }
            if (Controller.instance.game.firstPlayerCharacter == "Lucius")
            {
                attackAnimator.SetTrigger(poisonTriggerPlayer1);
                Sounds.instance.Poison();
            }
        }
        else
        {
            // Any player that is not Player1 reaches this branch and is matched against
            // secondPlayerCharacter.
            if (Controller.instance.game.secondPlayerCharacter == "Azazell")
            {
                attackAnimator.SetTrigger(fireTriggerPlayer2);
                Sounds.instance.Fire();
            }
            if (Controller.instance.game.secondPlayerCharacter == "Gorrah")
            {
                attackAnimator.SetTrigger(fireGorrahPlayer2);
                Sounds.instance.Fire();
            }
            if (Controller.instance.game.secondPlayerCharacter == "Morduluk")
            {
                attackAnimator.SetTrigger(fireMordulukPlayer2);
                Sounds.instance.Fire();
            }
            if (Controller.instance.game.secondPlayerCharacter == "Merlinus")
            {
                attackAnimator.SetTrigger(lightningTriggerPlayer2);
                Sounds.instance.Lightning();
            }
            if (Controller.instance.game.secondPlayerCharacter == "Fibonacius")
            {
                attackAnimator.SetTrigger(blasteringTriggerPlayer2);
                Sounds.instance.Blaster();
            }
            if (Controller.instance.game.secondPlayerCharacter == "Lucius")
            {
                attackAnimator.SetTrigger(poisonTriggerPlayer2);
                Sounds.instance.Poison();
            }

        }
    } 

    /// <summary>
    /// The sound is the same for both sides; only the trigger differs.
    /// </summary>
    public void AnimateSelfDamage(GamePlayer player)
    {
        if (player == GameManager.instance.Player1)
        {
            attackAnimator.SetTrigger(selfDamageTriggerPlayer1);
        }
        else
        {
            attackAnimator.SetTrigger(selfDamageTriggerPlayer2);
        }
        Sounds.instance.SelfDamage();
    }

    public void AnimateHeal(GamePlayer player)
    {
        if (player == GameManager.instance.Player1)
        {
            healAnimatorPlayer1.SetTrigger(healTrigger);
        }
        else
        {
            healAnimatorPlayer2.SetTrigger(healTrigger);
        }
        Sounds.instance.Heal();
    }

    /// <summary>
    /// Shield reuses each player's heal animator with a different trigger, so both effects run on
    /// the same Animator.
    /// </summary>
    public void AnimateShield(GamePlayer player)
    {
        if (player == GameManager.instance.Player1)
        {
            healAnimatorPlayer1.SetTrigger(shieldTrigger);
        }
        else
        {
            healAnimatorPlayer2.SetTrigger(shieldTrigger);
        }
        Sounds.instance.ShieldRestoration();
    }

    /// <summary>
    /// CoinFlipper queues this through ActionsQueue after a lost instant coin flip.
    /// </summary>
    public void AnimateFailure(GamePlayer player)
    {
        if(player == GameManager.instance.Player1)
        {
            attackAnimator.SetTrigger(failTriggerPlayer1);
        }
        else
        {
            attackAnimator.SetTrigger(failTriggerPlayer2);
        }

        Sounds.instance.AttackFailed();
    }
       
}
