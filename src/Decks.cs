/*
 * Asset holding six named Deck references, so a deck can be picked by field.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewDecks", menuName = "Decks")]
public class Decks : ScriptableObject
{
    public Deck azazellDeck;
    public Deck merlinusDeck;
    public Deck gorrahDeck;
    public Deck fibonaciusDeck;
    public Deck mordulukDeck;
    public Deck luciusDeck;
}
