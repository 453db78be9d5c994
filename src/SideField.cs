/*
 * Marks a drop zone for one side of a pack, with slots for each player's token and coin.
 */
using UnityEngine;

public class SideField : MonoBehaviour
{
    public Transform tokenPositionPlayer_1;
    public Transform coinPositionPlayer_1;
    public Transform tokenPositionPlayer_2;
    public Transform coinPositionPlayer_2;

    [Header("PlayerSide")]
    [SerializeField]
    private PlayerSide side;

    /// <summary>
    /// For a Random field each read picks Demons or Wizards with even odds, since the int
    /// Random.Range(0, 2) returns 0 or 1. RealSide returns the stored value, Random included.
    /// </summary>
    public PlayerSide Side
    {
        get
        {
            if (side == PlayerSide.Random)
            {
                int rnd = Random.Range(0, 2);
                if (rnd == 0) return PlayerSide.Demons;
                else return PlayerSide.Wizards;
            }
            else
            {
                return side;
            }
        }
    }

    public PlayerSide RealSide
    {
        get
        {
            return side;
        }
    }
}
