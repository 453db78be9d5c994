/*
 * Holds the settings of the match being set up and turns them into decks: SetupGame reads both
 * players' sides from the shared Game object and fills in each player's deck and character name
 * from the pack chosen in the menu. Other scripts reach it through the static instance set in
 * Awake, and GameManager reads the Game object's type and sides.
 */
using UnityEngine;

public class Controller : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake to this component; if more than one Controller exists, the last to wake is the
	/// one other scripts see.
	/// </summary>
	public static Controller instance;

	public Game game = new Game();

	public Decks allDecks;

	private void Awake()
	{
		instance = GetComponent<Controller>();
	}

	/// <summary>
	/// Both sides must already be set on game, since the decks are chosen from them.
	/// </summary>
	public void SetupGame()
	{
		ChooseDecks(game.firstPlayerSide, game.secondPlayerSide);
	}

	/// <summary>
	/// The selected pack picks a pair of characters. The Demons side gets the first character of
	/// the pair and any other side gets the second. Each player is resolved on their own, so both
	/// may get the same deck.
	/// </summary>
	private void ChooseDecks(PlayerSide firstPlayerSide, PlayerSide secondPlayerSide)
	{
		// Only packs 0, 1 and 2 are handled; any other value leaves the previous decks and
		// characters in place. Example: pack 1 with the first player on Demons and the second on
		// another side gives Gorrah to the first player and Fibonacius to the second.
		if(ChooseMenu.instance.selectedPack == 0)
		{
			if (firstPlayerSide == PlayerSide.Demons)
			{
				game.firstPlayerDeck = allDecks.azazellDeck;
				game.firstPlayerCharacter = "Azazell";
			}
			else
			{
				game.firstPlayerDeck = allDecks.merlinusDeck;
				game.firstPlayerCharacter = "Merlinus";
			}

			if (secondPlayerSide == PlayerSide.Demons)
			{
				game.secondPlayerDeck = allDecks.azazellDeck;
				game.secondPlayerCharacter = "Azazell";
			}
			else
			{
				game.secondPlayerDeck = allDecks.merlinusDeck;
				game.secondPlayerCharacter = "Merlinus";
			}
		}

		if (ChooseMenu.instance.selectedPack == 1)
		{
			if (firstPlayerSide == PlayerSide.Demons)
			{
				game.firstPlayerDeck = allDecks.gorrahDeck;
				game.firstPlayerCharacter = "Gorrah";
			}
			else
			{
				game.firstPlayerDeck = allDecks.fibonaciusDeck;
				game.firstPlayerCharacter = "Fibonacius";
			}

			if (secondPlayerSide == PlayerSide.Demons)
			{
				game.secondPlayerDeck = allDecks.gorrahDeck;
				game.secondPlayerCharacter = "Gorrah";
			}
			else
			{
				game.secondPlayerDeck = allDecks.fibonaciusDeck;
				game.secondPlayerCharacter = "Fibonacius";
			}
		}

		if (ChooseMenu.instance.selectedPack == 2)
		{
			if (firstPlayerSide == PlayerSide.Demons)
			{
				game.firstPlayerDeck = allDecks.mordulukDeck;
				game.firstPlayerCharacter = "Morduluk";
			}
			else
			{
				game.firstPlayerDeck = allDecks.luciusDeck;
				game.firstPlayerCharacter = "Lucius";
			}

			if (secondPlayerSide == PlayerSide.Demons)
			{
				game.secondPlayerDeck = allDecks.mordulukDeck;
				game.secondPlayerCharacter = "Morduluk";
			}
			else
			{
				game.secondPlayerDeck = allDecks.luciusDeck;
				game.secondPlayerCharacter = "Lucius";
			}
		}
	}

}

/// <summary>
/// Plain data for one match, shared through Controller.instance.game: GameManager uses the type to
/// choose networking, AI and field rotation, and uses the sides to name each GamePlayer.
/// </summary>
public class Game
{
	public GameType type;

	public PlayerSide firstPlayerSide;
	public PlayerSide secondPlayerSide;

	public string firstPlayerCharacter;
	public string secondPlayerCharacter;

	public Deck firstPlayerDeck;
	public Deck secondPlayerDeck;
}
