using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The game's two scenes, built in code as the editor would have saved them.
/// </summary>
static class Scenes
{
    public static void LoadingScene()
    {
        // The loading scene holds only the loader, which brings in MainScene.
        Make<MainSceneLoader>("MainSceneLoader", null);
    }

    /// <summary>
    /// Photon matches a PhotonView across clients by ViewID. The fixed ids used here (1 to 11) must
    /// stay distinct and the same on every client, and a new view needs an unused one.
    /// </summary>
    static PhotonView View(GameObject go, int id)
    {
        PhotonView view = go.AddComponent<PhotonView>();
        view.ViewID = id;
        return view;
    }

    public static void MainScene()
    {
        // Audio first: SettingsStartUp loads the settings before LocalizationManager reads the language.
        GameObject audio = Obj("Sounds", null);
        AudioSource soundsSource = audio.AddComponent<AudioSource>();
        Sounds sounds = audio.AddComponent<Sounds>();
        // Each string is used both as the name given to Set and as the clip name, so a clip added
        // here needs both to exist under the same name.
        foreach (string clip in new[] { "onClick", "dropToken", "mainButton", "cardDistributed", "lightningAttack", "fireAttack", "poisonAttack",
            "blasterAttack", "selfAttack", "failedAttack", "wizardHurt", "demonHurt", "healSound", "shieldRestoreSound", "achivementSound",
            "gameWonSound", "gameLostSound" })
        {
            Set(sounds, clip, Clip(clip));
        }
        SettingsStartUp settingsStartUp = audio.AddComponent<SettingsStartUp>();
        settingsStartUp.musicAudioSource = Make<AudioSource>("Music", audio.transform);
        settingsStartUp.soundsAudioSource = soundsSource;

        Obj("LocalizationManager", null).AddComponent<LocalizationManager>();

        GameObject managers = Obj("Managers", null);
        Controller controller = managers.AddComponent<Controller>();
        StatsManager statsManager = managers.AddComponent<StatsManager>();
        AchievementsManager achievementsManager = managers.AddComponent<AchievementsManager>();
        var achievementSprites = ScriptableObject.CreateInstance<SpriteCollection>();
        // One sprite per achievement index, named "Achievement0" through "Achievement37".
        achievementSprites.sprites = Enumerable.Range(0, 38).Select(i => new Sprite("Achievement" + i)).ToArray();
        achievementsManager.achievementsSprites = achievementSprites;
        GameObject queue = Obj("ActionsQueue", managers.transform);
        View(queue, 2);
        queue.AddComponent<ActionsQueue>();
        GameObject cardUser = Obj("MultiplayerCardUser", managers.transform);
        View(cardUser, 3);
        cardUser.AddComponent<MultiplayerCardUser>();
        GameObject playerNetwork = Obj("PlayerNetwork", managers.transform);
        View(playerNetwork, 11);
        playerNetwork.AddComponent<PlayerNetwork>();
        GameObject gameManagerObject = Obj("GameManager", managers.transform);
        View(gameManagerObject, 1);
        GameManager gameManager = gameManagerObject.AddComponent<GameManager>();

        GameObject canvas = Obj("Canvas", null);
        UI_NavigationController navigation = canvas.AddComponent<UI_NavigationController>();

        // Only MainScreen starts active; every other screen is opened through the navigation
        // controller.
        GameObject mainScreen = Obj("MainScreen", canvas.transform);
        navigation.mainScreen = mainScreen;
        GameObject chooseScreen = Obj("ChooseMenuScreen", canvas.transform, active: false);
        GameObject playfield = Obj("PlayfieldScreen", canvas.transform, active: false);
        playfield.AddComponent<CanvasGroup>();
        GameObject settingsScreen = Obj("SettingsScreen", canvas.transform, active: false);
        GameObject lobbyScreen = Obj("LobbyScreen", canvas.transform, active: false);
        GameObject roomScreen = Obj("RoomScreen", canvas.transform, active: false);

        Tmp("Title", mainScreen.transform, "title", "title");
        Btn("Play", mainScreen.transform, "play", sounds, "MainButton", null, navigation, "OpenScreen", chooseScreen);
        Btn("Online", mainScreen.transform, "online", sounds, "MainButton", null, navigation, "OpenScreen", lobbyScreen);
        Btn("Settings", mainScreen.transform, "settings", sounds, "MainButton", null, navigation, "OpenScreen", settingsScreen);

        // The playfield is built before the room screen because it adds the CurrentRoomCanvas that
        // BuildRoom fetches with GetComponent.
        PlayFieldSetup playFieldSetup = BuildPlayfield(playfield, gameManager, navigation, sounds, roomScreen);
        // The lobby is built before the room screen because BuildRoom looks up the lobby's
        // CallbacksSupport from the canvas.
        BuildLobby(lobbyScreen, roomScreen, navigation, sounds);
        BuildRoom(roomScreen, playfield, navigation, sounds);
        canvas.AddComponent<Photon.Chat.UtilityScripts.EventSystemSpawner>();
        // The choose menu needs the PlayFieldSetup returned by BuildPlayfield.
        BuildChooseMenu(chooseScreen, controller, playFieldSetup, navigation, playfield, sounds);
        BuildSettings(settingsScreen, navigation, sounds);

        controller.allDecks = BuildDecks();

        GameObject popup = Obj("AchievementPopup", canvas.transform);
        popup.AddComponent<Animator>();
        AchievementsAnimationController popupController = popup.AddComponent<AchievementsAnimationController>();
        popupController.achievementImage = Img("Icon", popup.transform);
        popupController.achievementTitle = Tmp("Title", popup.transform, "");
        popupController.achievementDescription = Tmp("Description", popup.transform, "");
        achievementsManager.achievementsAnimationController = popupController;

        GameObject notification = Obj("Notification", canvas.transform);
        notification.AddComponent<Animator>();
        notification.AddComponent<PhotonNotification>().notificationText = Txt("Text", notification.transform, "");
    }

    static PlayFieldSetup BuildPlayfield(GameObject playfield, GameManager gameManager, UI_NavigationController navigation, Sounds sounds, GameObject roomScreen)
    {
        Transform field = playfield.transform;
        gameManager.playField = playfield;

        PlayFieldSetup setup = playfield.AddComponent<PlayFieldSetup>();
        gameManager.playFieldSetup = setup;
        setup.bottomPortraitBackground = Img("BottomPortraitBackground", field, null, 0, -5);
        setup.bottomPortrait = Img("BottomPortrait", setup.bottomPortraitBackground.transform);
        setup.healthTextBottom = (RectTransform)Obj("HealthTextBottom", setup.bottomPortraitBackground.transform).transform;
        setup.shieldTextBottom = (RectTransform)Obj("ShieldTextBottom", setup.bottomPortraitBackground.transform).transform;
        setup.topPortraitBackground = Img("TopPortraitBackground", field, null, 0, 5);
        setup.topPortrait = Img("TopPortrait", setup.topPortraitBackground.transform);
        setup.healthTextTop = (RectTransform)Obj("HealthTextTop", setup.topPortraitBackground.transform).transform;
        setup.shieldTextTop = (RectTransform)Obj("ShieldTextTop", setup.topPortraitBackground.transform).transform;

        // Health bars max at 20 and shield bars at 10. Each value text starts at its max.
        gameManager.player1HealthBar = Bar("Player1Health", setup.healthTextBottom, 20);
        gameManager.player1ShieldBar = Bar("Player1Shield", setup.shieldTextBottom, 10);
        gameManager.player2HealthBar = Bar("Player2Health", setup.healthTextTop, 20);
        gameManager.player2ShieldBar = Bar("Player2Shield", setup.shieldTextTop, 10);

        CardDistributor distributor = Make<CardDistributor>("CardDistributor", field);
        gameManager.cardDistributor = distributor;
        // The field and the distributor share the same deck objects. Player 1's deck sits at the
        // bottom (y -3, view 4) and player 2's at the top (y 3, view 5).
        distributor.player1deck = setup.firstPlayerDeck = Deck("Player1Deck", field, 6, -3, 4);
        distributor.player2deck = setup.secondPlayerDeck = Deck("Player2Deck", field, 6, 3, 5);
        setup.firstPlayerDeckShirt = distributor.player1deck.GetComponent<Image>();
        setup.secondPlayerDeckShirt = distributor.player2deck.GetComponent<Image>();
        // Player 1's hand is at the bottom, matching the bottom portrait.
        distributor.player1Hand = Obj("Player1Hand", field, 0, -4).transform;
        distributor.player2Hand = Obj("Player2Hand", field, 0, 4).transform;
        distributor.cardSlot = Prefab("CardSlot");

        gameManager.bottomGradient = Obj("BottomGradient", field);
        // While the bottom gradient is active, player 1's cards can't be clicked or dragged. The
        // top gradient does the same for player 2's hand.
        gameManager.bottomGradient.AddComponent<RaycastCover>().covered = distributor.player1Hand;
        gameManager.topGradient = Obj("TopGradient", field);
        gameManager.topGradient.AddComponent<RaycastCover>().covered = distributor.player2Hand;
        gameManager.dragArea = Obj("DragArea", field).transform;
        GameObject centre = Obj("Centre", field);
        gameManager.centre = centre.transform;
        CardHolder holder = Make<CardHolder>("CardHolder", field);
        holder.dropZone = Obj("DropZone", holder.transform, active: false);

        // The coin, d6 and d20 take views 6, 7 and 8. Each flipper's sound is stored by Set under
        // the member name "flipSound".
        gameManager.coinFlipper = Flipper<CoinFlipper>("Coin", field, 6, "coinFlip");
        gameManager.d6Flipper = Flipper<D6Flipper>("D6", field, 7, "d6Roll");
        gameManager.d20Flipper = Flipper<D20Flipper>("D20", field, 8, "d20Roll");

        AnimationsManager animations = Make<AnimationsManager>("Animations", field);
        gameManager.animationsManager = animations;
        animations.attackAnimator = Make<Animator>("AttackEffects", animations.transform);
        animations.healAnimatorPlayer1 = Make<Animator>("Player1Effects", animations.transform);
        animations.healAnimatorPlayer2 = Make<Animator>("Player2Effects", animations.transform);

        gameManager.ai = Make<AI>("AI", field);
        gameManager.ai.hand = distributor.player2Hand;

        ShowCardWindow window = Make<ShowCardWindow>("ShowCardWindow", field);
        gameManager.showCardWindow = window;
        window.cardImage = Img("CardImage", window.transform);
        window.cardName = Tmp("Name", window.transform, "");
        window.cardDescription = Tmp("Description", window.transform, "");
        window.leftArrow = Btn("Left", window.transform, null, window, "ShowPreviousCard", null).gameObject;
        window.rightArrow = Btn("Right", window.transform, null, window, "ShowNextCard", null).gameObject;
        Btn("Use", window.transform, "use", window, "UseCurrentCard", null);
        Btn("Close", window.transform, "close", window.gameObject, "SetActive", false);
        // Hidden only after its children are built. The Close button hides it the same way.
        window.gameObject.SetActive(false);

        FieldPvPRotator rotator = playfield.AddComponent<FieldPvPRotator>();
        gameManager.fieldPvPRotator = rotator;
        rotator.player1Portrait = setup.bottomPortraitBackground.rectTransform;
        rotator.player1PortraitImage = setup.bottomPortrait;
        rotator.player2Portrait = setup.topPortraitBackground.rectTransform;
        rotator.player2PortraitImage = setup.topPortrait;
        rotator.playFieldcentre = (RectTransform)centre.transform;
        rotator.showCardWindow = (RectTransform)window.transform;

        GameObject gameOver = Obj("GameOverScreen", field, active: false);
        // While the game-over screen is active, it covers both hands. It starts inactive, so it
        // covers nothing until shown.
        gameOver.AddComponent<RaycastCover>().covered = distributor.player1Hand;
        gameOver.AddComponent<RaycastCover>().covered = distributor.player2Hand;
        gameManager.GetComponent<GamePhaseController>().gameOverScreen = gameOver;
        gameManager.matchStatsController = BuildGameOver(gameOver, gameManager, setup, navigation, sounds);

        // Leaving a match mid-game wires the sound, FinishGame and the main screen to one button.
        Btn("ExitMatch", field, "menu", sounds, "OnClick", null, gameManager, "FinishGame", null, navigation, "OpenMainScreen", null);

        PlayFieldCallbacks callbacks = playfield.AddComponent<PlayFieldCallbacks>();
        callbacks.roomCanvas = roomScreen.AddComponent<CurrentRoomCanvas>();
        callbacks.waitingScreen = Obj("WaitingScreen", field, active: false);
        callbacks.waitingTimer = Tmp("Timer", callbacks.waitingScreen.transform, "");
        callbacks.waitingScreen.AddComponent<IgnoreUiRaycastWhenInactive>();
        return setup;
    }

    static Bar Bar(string name, Transform parent, int max)
    {
        Bar bar = Make<Bar>(name, parent);
        bar.maxValue = max;
        bar.linkedBar = Img("Fill", bar.transform);
        bar.linkedText = Txt("Value", bar.transform, max.ToString());
        bar.animatedText = Txt("Change", bar.transform, "");
        bar.normalColor = Color.white;
        bar.overMaxColor = new Color(0, 1, 0);
        return bar;
    }

    static DeckController Deck(string name, Transform parent, float x, float y, int viewId)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<Image>().sprite = new Sprite("DeckBack");
        View(go, viewId);
        DeckController deck = go.AddComponent<DeckController>();
        deck.countText = Txt("Count", go.transform, "0");
        return deck;
    }

    static T Flipper<T>(string name, Transform parent, int viewId, string sound) where T : MonoBehaviour
    {
        GameObject go = Obj(name, parent);
        View(go, viewId);
        T flipper = go.AddComponent<T>();
        Set(flipper, "flipSound", Clip(sound));
        return flipper;
    }

    static MatchStatsController BuildGameOver(GameObject gameOver, GameManager gameManager, PlayFieldSetup setup, UI_NavigationController navigation, Sounds sounds)
    {
        MatchStatsController stats = gameOver.AddComponent<MatchStatsController>();
        MatchStatsUI board = gameOver.GetComponent<MatchStatsUI>();
        Transform table = Obj("Board", gameOver.transform).transform;
        // Every public TextMeshProUGUI field of MatchStatsUI gets its own text under Board, named
        // after the field with the first letter capitalised. A field "total" would get
        // "Board/Total". A field added there is picked up without a change here.
        foreach (var field in typeof(MatchStatsUI).GetFields().Where(f => f.FieldType == typeof(TextMeshProUGUI)))
        {
            field.SetValue(board, Tmp(char.ToUpper(field.Name[0]) + field.Name.Substring(1), table, ""));
        }

        PostMatchScreenImagesManager images = gameOver.AddComponent<PostMatchScreenImagesManager>();
        images.statsWin = new Sprite("StatsWin");
        images.statsLose = new Sprite("StatsLose");
        images.player1Portrait = new Sprite("Player1Portrait");
        images.player2Portrait = new Sprite("Player2Portrait");
        images.aiPortrait = new Sprite("AIPortrait");
        images.player1Frame = Img("Player1Frame", gameOver.transform);
        images.player2Frame = Img("Player2Frame", gameOver.transform);
        images.player1PortraitImage = Img("Player1Portrait", images.player1Frame.transform);
        images.player2PortraitImage = Img("Player2Portrait", images.player2Frame.transform);
        images.player1Name = Tmp("Player1Name", images.player1Frame.transform, "");
        images.player2Name = Tmp("Player2Name", images.player2Frame.transform, "");
        images.player1DeckText = Tmp("Player1Deck", images.player1Frame.transform, "");
        images.player2DeckText = Tmp("Player2Deck", images.player2Frame.transform, "");
        images.player1CoinSide = Tmp("Player1CoinSide", images.player1Frame.transform, "");
        images.player2CoinSide = Tmp("Player2CoinSide", images.player2Frame.transform, "");
        images.finishingMoveParent = Obj("FinishingMove", gameOver.transform).transform;
        // A turn of combos can play more than a hand of five.
        for (int i = 0; i < 10; i++)
        {
            Image slot = Img("Card" + i, images.finishingMoveParent);
            Tmp("Name", slot.transform, "");
            Tmp("Description", slot.transform, "");
        }
        // Again hides the game-over screen, finishes the game, sets up the field and reopens the
        // playfield. Menu does the first two and then opens the main screen.
        images.againButton = Btn("Again", gameOver.transform, "again", sounds, "OnClick", null, gameOver, "SetActive", false,
            gameManager, "FinishGame", null, setup, "SetUpPlayField", null, navigation, "OpenScreen", gameManager.playField);
        Btn("Menu", gameOver.transform, "menu", sounds, "OnClick", null, gameOver, "SetActive", false,
            gameManager, "FinishGame", null, navigation, "OpenMainScreen", null);
        return stats;
    }

    static void BuildChooseMenu(GameObject screen, Controller controller, PlayFieldSetup setup, UI_NavigationController navigation, GameObject playfield, Sounds sounds)
    {
        ChooseMenu menu = screen.AddComponent<ChooseMenu>();
        Transform carousel = Obj("Packs", screen.transform).transform;
        // Pack i pairs the demon and wizard decks built with start i in BuildDecks, e.g. pack 0
        // pairs Azazell and Merlinus. Reordering these names breaks that pairing.
        string[] packNames = { "AzazellMerlinus", "GorrahFibonacius", "MordulukLucius" };
        for (int i = 0; i < 3; i++)
        {
            // The packs sit 840 apart, at x 0, 840 and 1680. Within a pack the demon side is at
            // -300, random at 0 and wizards at 300.
            Pack pack = Make<Pack>(packNames[i], carousel, 840 * i, 0);
            pack.gameObject.AddComponent<CanvasGroup>();
            pack.demonSide = Side("Demons", pack.transform, -300, PlayerSide.Demons);
            pack.wizardSide = Side("Wizards", pack.transform, 300, PlayerSide.Wizards);
            pack.randomSide = Side("Random", pack.transform, 0, PlayerSide.Random);
            menu.packs.Add(pack);
        }
        // Back steps the carousel by -1 and Next by +1.
        menu.back = Btn("Back", screen.transform, null, sounds, "OnClick", null, menu, "Change", -1);
        menu.next = Btn("Next", screen.transform, null, sounds, "OnClick", null, menu, "Change", 1);
        Transform pagers = Obj("Pagers", screen.transform).transform;
        // One pager per pack, so this count follows the pack count.
        for (int i = 0; i < 3; i++) menu.pagers.Add(Img("Pager" + i, pagers));
        menu.pagerActive = new Sprite("PagerActive");
        menu.pagerNoactive = new Sprite("PagerInactive");
        menu.dragArea = Obj("DragArea", screen.transform).transform;
        menu.tokenArea = Obj("Tokens", screen.transform, 0, -600).transform;
        menu.demonCoin = Make<Coin>("DemonCoin", screen.transform, -200, -500);
        menu.wizardCoin = Make<Coin>("WizardCoin", screen.transform, 200, -500);
        menu.tokenPlayer_1 = Token("Player1", menu.tokenArea, -200, PlayerType.Player1);
        menu.tokenPlayer_2 = Token("Player2", menu.tokenArea, 0, PlayerType.Player2);
        menu.tokenAI = Token("AI", menu.tokenArea, 200, PlayerType.AI);
        TokenVictoriesController victories = menu.tokenArea.gameObject.AddComponent<TokenVictoriesController>();
        // Each token shows its victories in a child text, which starts at "0".
        victories.player1Victories = Txt("Victories", menu.tokenPlayer_1.transform, "0");
        victories.player2Victories = Txt("Victories", menu.tokenPlayer_2.transform, "0");
        victories.AIVictories = Txt("Victories", menu.tokenAI.transform, "0");
        menu.letsPlayButton = Btn("LetsPlay", screen.transform, "lets_play", sounds, "MainButton", null, controller, "SetupGame", null,
            setup, "SetUpPlayField", null, navigation, "OpenScreen", playfield);
        // Starts disabled.
        menu.letsPlayButton.interactable = false;
        Btn("Return", screen.transform, "back", sounds, "OnClick", null, navigation, "OpenPreviousScreen", null);
    }

    static SideField Side(string name, Transform pack, float x, PlayerSide side)
    {
        GameObject go = Obj(name, pack, x, 0);
        go.AddComponent<Image>();
        SideField field = go.AddComponent<SideField>();
        Set(field, "side", side);
        field.tokenPositionPlayer_1 = Obj("TokenPlayer1", go.transform, -60, -100).transform;
        field.tokenPositionPlayer_2 = Obj("TokenPlayer2", go.transform, 60, -100).transform;
        field.coinPositionPlayer_1 = Obj("CoinPlayer1", go.transform, -60, 100).transform;
        field.coinPositionPlayer_2 = Obj("CoinPlayer2", go.transform, 60, 100).transform;
        Tmp("Label", go.transform, name, name.ToLower());
        return field;
    }

    static TokenController Token(string name, Transform parent, float x, PlayerType player)
    {
        TokenController token = Make<TokenController>(name, parent, x, 0);
        token.player = player;
        return token;
    }

    static void BuildSettings(GameObject screen, UI_NavigationController navigation, Sounds sounds)
    {
        SettingsUI ui = screen.AddComponent<SettingsUI>();
        ui.musicVolumeSlider = Slider("MusicVolume", "music", screen.transform, ui, "MusicVolumeSliderChange");
        ui.audioVolumeSlider = Slider("SoundsVolume", "sounds", screen.transform, ui, "AudioVolumeSliderChange");
        ui.voiceOnSlider = Slider("Voice", "voice", screen.transform, ui, "VoiceOnSliderChanged");
        ui.englishToggle = Make<Toggle>("English", screen.transform);
        Tmp("Label", ui.englishToggle.transform, "english", "english");
        ui.russianToggle = Make<Toggle>("Russian", screen.transform);
        Tmp("Label", ui.russianToggle.transform, "russian", "russian");
        // A toggle group: turning one language on turns the other off and switches the texts.
        ui.englishToggle.onValueChanged.AddListener(on => { if (on) { ui.russianToggle.isOn = false; ui.ChangeLanguageToEnglish(); } });
        ui.russianToggle.onValueChanged.AddListener(on => { if (on) { ui.englishToggle.isOn = false; ui.ChangeLanguageToRussian(); } });
        Btn("Back", screen.transform, "back", sounds, "OnClick", null, navigation, "OpenPreviousScreen", null);
    }

    static Slider Slider(string name, string key, Transform parent, SettingsUI ui, string method)
    {
        Slider slider = Make<Slider>(name, parent);
        Tmp("Label", slider.transform, key, key);
        // The listener is bound by method name, so renaming the SettingsUI method breaks it.
        slider.onValueChanged.AddPersistentListener(ui, method);
        return slider;
    }

    /// <summary>Cards that keep the turn: those that arm the next card, and the chains.</summary>
    static readonly HashSet<string> comboCards = new HashSet<string> { "LadyFortuna", "LadyInRed", "ManInBlack", "SecondChance", "EvilProdigy",
        "Miracle", "MagicMirror", "ElvenPoison", "LuckBringer", "ChainLightning", "PyroChain", "FibonaciusChain", "SharpClaws", "TailSting",
        "SparklingLight", "FreezingBolt", "HealingHand", "SecondSkin", "Transmutation", "Translocation" };

    /// <summary>
    /// A card's place in this list decides its deck. Index i goes to the deck with start i % 3: the
    /// 34 demon cards split 12, 11 and 11.
    /// </summary>
    static readonly string[] demonCards = { "Armagedone", "BlackMonk", "BlackRitual", "CunningCloak", "DaaanasGift", "DarkEnvy", "DarkMessiah",
        "Demonologist", "DemonsWhip", "DragonSkin", "DragonsBreath", "EarthCrack", "EarthStomp", "EvilProdigy", "EvilTwist", "FireBreath",
        "FreshBlood", "GroundShake", "IronSkin", "LadyInRed", "LavaSpit", "ManInBlack", "PyroChain", "SharpClaws", "SharpFangs", "SnakeSpit",
        "TailSting", "Temptation", "VampiresTouch", "WallOfFire", "WallOfStone", "WarmFlesh", "Werewolf", "Adamiantine" };

    // SecondChance comes before Restoration to fall in Fibonacius's deck, with LadyFortuna and LuckBringer, which flip the coin.
    static readonly string[] wizardCards = { "ArtessianHole", "ArtessianVessel", "BlessOfOdds", "ChainLightning", "Disarm", "DispelMagic",
        "DoubleEdge", "ElvenPoison", "EvenTheOdds", "FibonaciusChain", "FreezingBolt", "HealingHand", "HealingWave", "LadyFortuna",
        "LightningBolt", "LongArrows", "LuckBringer", "MagicBalance", "MagicBuckler", "MagicFortress", "MagicMirror", "MagicUnity",
        "MassiveHeal", "MercifulHand", "Miracle", "PerfectBalance", "QuickSilver", "ReplenishLife", "SecondChance", "Restoration",
        "SecondSkin", "SeekingBolt", "ShortArrows", "SparklingLight", "StreamOfLife", "Translocation", "Transmutation", "Unspell", "Wellness" };

    /// <summary>
    /// Demon cards first, then wizard cards: 73 names in all.
    /// </summary>
    public static IEnumerable<string> AllCards { get { return demonCards.Concat(wizardCards); } }

    /// <summary>
    /// The order matches PlayerLayoutGroup.deckNames in BuildRoom: Azazell, Gorrah, Morduluk, then
    /// Merlinus, Fibonacius and Lucius.
    /// </summary>
    static Decks BuildDecks()
    {
        var decks = ScriptableObject.CreateInstance<Decks>();
        decks.azazellDeck = DeckAsset("Azazell", demonCards, 0);
        decks.gorrahDeck = DeckAsset("Gorrah", demonCards, 1);
        decks.mordulukDeck = DeckAsset("Morduluk", demonCards, 2);
        decks.merlinusDeck = DeckAsset("Merlinus", wizardCards, 0);
        decks.fibonaciusDeck = DeckAsset("Fibonacius", wizardCards, 1);
        decks.luciusDeck = DeckAsset("Lucius", wizardCards, 2);
        return decks;
    }

    /// <summary>Every third card of the side's list, from the given start.</summary>
    static Deck DeckAsset(string character, string[] cards, int start)
    {
        var deck = ScriptableObject.CreateInstance<Deck>();
        deck.name = deck.deckName = character;
        // Keeps list order within the deck. For the 39 wizard cards, start 1 takes indices 1, 4,
        // ... 37: 13 cards.
        deck.cardList = cards.Where((card, i) => i % 3 == start).Select(CardPrefab).ToList();
        deck.backgroundSprite = new Sprite(character + "Background");
        deck.portraitPlayer1Down = new Sprite(character + "Player1Down");
        deck.portraitPlayer1Up = new Sprite(character + "Player1Up");
        deck.portraitPlayer2Down = new Sprite(character + "Player2Down");
        deck.portraitPlayer2Up = new Sprite(character + "Player2Up");
        deck.deckShirt = new Sprite(character + "Shirt");
        return deck;
    }

    public static GameObject CardPrefab(string cardClass)
    {
        GameObject prefab = Prefab(cardClass);
        prefab.AddComponent<Image>();
        // Each name must be a Card subclass in Card's own assembly. Without a namespace, GetType
        // finds only types in the global namespace.
        var card = (Card)prefab.AddComponent(typeof(Card).Assembly.GetType(cardClass));
        card.cardImage = new Sprite(cardClass);
        // Combo comes only from the set above, so a card that keeps the turn must be listed there
        // as well.
        card.combo = comboCards.Contains(cardClass);
        card.baseCardEfficiency = 1;
        prefab.AddComponent<CardController>().cardSound = Clip(cardClass + "Voice");
        // A space goes before each capital but the first: "ChainLightning" becomes "Chain
        // Lightning".
        string title = string.Concat(cardClass.Select((c, i) => i > 0 && char.IsUpper(c) ? " " + c : c.ToString()));
        Tmp("Name", prefab.transform, title);
        Tmp("Description", prefab.transform, card.combo ? "Combo" : "");
        if (card is DoubleEdge doubleEdge)
        {
            // DoubleEdge's choice buttons start hidden.
            GameObject buttons = Obj("Buttons", prefab.transform, active: false);
            Btn("D6", buttons.transform, "damage_d6", doubleEdge, "DamageD6", null);
            Btn("D20", buttons.transform, "heal_d20", doubleEdge, "HealD20", null);
            doubleEdge.buttons = buttons;
        }
        return prefab;
    }

    static void BuildLobby(GameObject screen, GameObject roomScreen, UI_NavigationController navigation, Sounds sounds)
    {
        screen.AddComponent<LobbyNetwork>();
        CallbacksSupport callbacks = screen.AddComponent<CallbacksSupport>();
        callbacks.roomScreen = roomScreen;
        callbacks.uiNavigationController = navigation;
        callbacks.roomLayoutGroup = Make<RoomLayoutGroup>("Rooms", screen.transform);
        GameObject listing = Prefab("RoomListing");
        RoomListing roomListing = listing.AddComponent<RoomListing>();
        Set(roomListing, "roomNameText", Tmp("Name", listing.transform, ""));
        Set(roomListing, "joinButton", Btn("Join", listing.transform, "join", sounds, "OnClick", null));
        callbacks.roomLayoutGroup.roomListingPrefab = listing;

        GameObject search = Obj("Search", screen.transform);
        TMPro.TMP_InputField searchField = search.AddComponent<TMPro.TMP_InputField>();
        RoomSearcher searcher = search.AddComponent<RoomSearcher>();
        searcher.roomsParent = callbacks.roomLayoutGroup.transform;
        // The search runs on every change of the field's text, filtering what sits under Rooms.
        searchField.onValueChanged.AddPersistentListener(searcher, "ApplySearch");

        RoomCreator creator = Make<RoomCreator>("NewRoom", screen.transform);
        creator.roomName = Make<TMPro.TMP_InputField>("RoomName", creator.transform);
        Btn("CreateRoom", creator.transform, "create_room", sounds, "OnClick", null, creator, "OnClickCreateRoom", null);
        Btn("Back", screen.transform, "back", sounds, "OnClick", null, navigation, "OpenPreviousScreen", null);

        // Photon Chat's channel list, as its demo lays it out; the editor-only hint goes at start.
        GameObject chat = Obj("Chat", screen.transform);
        chat.AddComponent<ChatGui>().CurrentChannelText = Txt("CurrentChannel", chat.transform, "");
        Button channel = Btn("Channel", chat.transform, null);
        channel.gameObject.AddComponent<ChannelSelector>().Channel = "Lobby";
        Txt("Label", channel.transform, "Lobby").gameObject.AddComponent<Photon.Chat.UtilityScripts.TextButtonTransition>().Selectable = channel;
        Txt("EditorHint", chat.transform, "Channels are listed here").gameObject.AddComponent<Photon.Chat.UtilityScripts.OnStartDelete>();
    }

    static void BuildRoom(GameObject screen, GameObject playfield, UI_NavigationController navigation, Sounds sounds)
    {
        CurrentRoomCanvas room = screen.GetComponent<CurrentRoomCanvas>();
        GameObject players = Obj("Players", screen.transform);
        View(players, 9);
        PlayerLayoutGroup layout = players.AddComponent<PlayerLayoutGroup>();
        // The names and their shirt sprite names match those DeckAsset gives the decks.
        layout.deckNames = new[] { "Azazell", "Gorrah", "Morduluk", "Merlinus", "Fibonacius", "Lucius" };
        layout.deckSprites = layout.deckNames.Select(n => new Sprite(n + "Shirt")).ToArray();
        GameObject listing = Prefab("PlayerListing");
        PlayerListing playerListing = listing.AddComponent<PlayerListing>();
        playerListing.playerName = Tmp("Name", listing.transform, "");
        playerListing.playerDeck = Tmp("Deck", listing.transform, "");
        playerListing.playerDeckImage = Img("DeckImage", listing.transform);
        playerListing.leftArrow = Btn("Left", listing.transform, null, playerListing, "OnClick_Left", null).gameObject;
        playerListing.rightArrow = Btn("Right", listing.transform, null, playerListing, "OnClick_Right", null).gameObject;
        playerListing.readyButton = Btn("Ready", listing.transform, "ready", playerListing, "OnClick_PlayerReady", null).gameObject;
        playerListing.readyText = Tmp("ReadyText", listing.transform, "ready", "ready").gameObject;
        playerListing.readyText.SetActive(false);
        layout.playerListingPrefab = listing;
        // screen.transform.parent is the canvas. Passing true lets this reach the lobby's
        // CallbacksSupport while the lobby screen is inactive.
        screen.transform.parent.GetComponentInChildren<CallbacksSupport>(true).playerLayoutGroup = layout;

        GameObject starter = Obj("GameStarter", screen.transform);
        View(starter, 10);
        GameStarter gameStarter = starter.AddComponent<GameStarter>();
        gameStarter.playfieldScreen = playfield;
        gameStarter.playerLayoutGroup = layout;
        // The room screen keeps the start button so it can show or hide it.
        room.startButton = Btn("Start", screen.transform, "start", sounds, "OnClick", null, gameStarter, "OnClickStartGame", null).gameObject;
        Btn("Leave", screen.transform, "leave", sounds, "OnClick", null, room, "OnClickLeaveRoom", null);
    }
}
