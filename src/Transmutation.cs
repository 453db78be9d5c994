/*
 * Calls GameManager's damage/health conversion at once and queues the base action. While
 * conversion is not enabled, the preview shows 7 damage when health is at least half of max,
 * otherwise 3 heal.
 */
using UnityEngine;

public class Transmutation : Card
{
    public override void Execute()
    {
        GameManager.instance.DamageAndHealthConvertation();

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        if (!GameManager.instance.DamageAndHealthConvertationEnabled)
        {
            // e.g. with MaxHealth 20, health 10 shows damage 7 and health 9 shows heal 3.
            if (GameManager.instance.CurrentPlayer.HealthPoints >= GameManager.instance.MaxHealth / 2)
            {
                damage = 7;
            }
            else
            {
                heal = 3;
            }
        }
    }
}
