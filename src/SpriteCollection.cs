/*
 * A ScriptableObject asset, made from the Create menu, that holds an array of sprites for other
 * code to use.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Sprite Collection", fileName = "NewSpriteCollection")]
public class SpriteCollection : ScriptableObject
{
   public Sprite[] sprites;

}
