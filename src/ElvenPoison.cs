/*
 * Adds 4 bonus damage and makes the next damage ignore shield, both at once while Execute runs,
 * then queues the base card finish.
 */
using UnityEngine;

public class ElvenPoison : Card
{
    public override void Execute()
    {
        GameManager.instance.AddBonusDamage(4);
        GameManager.instance.NextDamageIgnoreShield();

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 4;
    }
}
