/*
 * Asset describing one deck: its name, the card prefabs that DeckController instantiates, and its
 * presentation sprites.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NewDeck", menuName = "Deck")]
public class Deck : ScriptableObject
{
    public string deckName;
    public List<GameObject> cardList;
    public Sprite backgroundSprite;
    public Sprite portraitPlayer1Down;
    public Sprite portraitPlayer2Up;
    public Sprite portraitPlayer1Up;
    public Sprite portraitPlayer2Down;
    public Sprite deckShirt;
}
