/*
 * Calls DamageAndShieldConvertation on the game manager at once, then queues the base finish.
 */
using UnityEngine;

public class Translocation : Card
{
    public override void Execute()
    {
        GameManager.instance.DamageAndShieldConvertation();
        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        // With conversion already enabled the card predicts no effect.
        if(!GameManager.instance.DamageAndShieldConvertationEnabled)
        {
            // The threshold uses integer division of MaxShield, so an odd maximum rounds it down.
            // At or above the threshold the card predicts 7 damage; otherwise it predicts 3
            // shield.
            if (GameManager.instance.CurrentPlayer.ShieldPoints >= GameManager.instance.MaxShield / 2)
            {
                damage = 7;
            }
            else
            {
                shield = 3;
            }
        }
    }
}
