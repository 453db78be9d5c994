/*
 * Base component for playable cards. A subclass Execute queues its effects and then base.Execute,
 * which applies pending bonus stats, clears next-card modifiers and ends the execution phase with
 * the combo flag. CalculateEfficiency scores a card from the stats that GetPotentialCardStats
 * fills in.
 */
using UnityEngine;

public class Card : MonoBehaviour
{
    public Sprite cardImage;
    [HideInInspector]
    public int damage;
    [HideInInspector]
    public int heal;
    [HideInInspector]
    public int shield;
    
    public bool combo;
    public int baseCardEfficiency;

    protected GamePlayer cardOwner { get; private set; }

    public virtual void Execute()
    {
        // When ExecutionDoubled is set, the flag is cleared and Execute is called again. The call
        // is virtual, so a subclass queues its effects a second time, and clearing the flag first
        // limits this to one repeat. Cards with a MagicMirror component skip this doubling.
        if (GameManager.instance.ExecutionDoubled && GetComponent<MagicMirror>() == null)
        {
            GameManager.instance.ExecutionDoubled = false;
            Execute();
        }
        else
        {
            GameManager.instance.AddAditionalStats();
            GameManager.instance.ResetNextCardAdditionalEffects();
            GameManager.instance.gamePhaseController.EndExecutionPhase(combo);
        }
    }
    public virtual void BaseExecute()
    {

    }
    public bool Available
    { 
        get
        {
            // Player1 cards are playable only during Player1Turn in non-PvP games, every card is
            // playable in PvP, and all other cases return false.
            if (cardOwner == GameManager.instance.Player1 && Controller.instance.game.type != GameType.PvP && GameManager.instance.gamePhaseController.currentGamePhase == GamePhaseController.GamePhase.Player1Turn) return true;
            else if (Controller.instance.game.type == GameType.PvP) return true;
            else return false;
        }
    }

    public void SetCardOwner (GamePlayer player)
    {
        cardOwner = player;
    }
    /// <summary>
    /// Overwrites damage, heal and shield as a side effect. Example: damage 4, base 2 and damage
    /// coefficient 1.5 give 2 + 6 = 8; with NextEffectDoubled, damage becomes 8 and the result is
    /// 14. The swap comes after doubling.
    /// </summary>
    public float CalculateEfficiency(float damageOpponentCoef, float healCoef, float restoreShieldCoef)
    {
        GetPotentialCardStats();
        if (GameManager.instance.NextEffectDoubled)
        {
            damage = damage * 2;
            heal = heal * 2;
            shield = shield * 2;
        }
        if (GameManager.instance.DamageAndHealthConvertationEnabled)
        {
            int temp = damage;
            damage = heal;
            heal = temp;
        }
        float efficiency = baseCardEfficiency + damage * damageOpponentCoef + healCoef * heal + restoreShieldCoef * shield;
        return efficiency;
    }
    public virtual void GetPotentialCardStats()
    {
        damage = 0;
        heal = 0;
        shield = 0;
    }
}
