// The game's scenes, built as the engine would load them from its scene files: the fewest objects
// that the scripts look up or that carry a handler. Art and sounds are blank placeholders with names.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Both the number of level buttons in LevelMap and the scene names Map_0 to Map_8 come from
    /// this count, so changing it changes both.
    /// </summary>
    public const int Levels = 9;

    /// <summary>
    /// Engine reports the position of a scene name among these keys to OnLevelWasLoaded, so
    /// registering another scene ahead of these changes the level numbers the scripts receive.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["StartMap"] = StartMap;
        Engine.Scenes["LevelMap"] = LevelMap;
        for (int i = 0; i < Levels; i++)
        {
            // A fresh local is needed for each pass: the lambdas run later, at load time, and a
            // captured i would read 9 in every one of them.
            int level = i;
            Engine.Scenes["Map_" + level] = () => Map(level);
        }
    }

    /// <summary>
    /// Objects made with no parent are the roots that a scene load destroys, and their children go
    /// with them. Position matters only for raycasts, which Program.Tap uses through the camera.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Program.Click finds a button through GameObject.Find by this name, so a name must be unique
    /// among active objects.
    /// </summary>
    static void MakeButton(string name, UnityAction onClick, Transform parent = null)
    {
        Make(name, parent).AddComponent<Button>().onClick.AddListener(onClick);
    }

    static void MakeText(string name, Transform parent = null)
    {
        Make(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Each call makes a new Sprite, and == compares by reference, so two calls with the same name
    /// give sprites that differ.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Fields are set after AddComponent, which has already sent Awake. PlaySounds therefore sees
    /// them only from Start on, in the next frame.
    /// </summary>
    static void Sounds()
    {
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        GameObject sounds = Make("Sounds");
        sounds.AddComponent<AudioSource>();
        PlaySounds play = sounds.AddComponent<PlaySounds>();
        play.Loop_Sound = music;
        play.WeaponAudio = Clip("click");
        play.CarteAudio = Clip("card");
        play.GoodAudio = Clip("good");
        play.BadAudio = Clip("bad");
    }

    static void StartMap()
    {
        Make("AdModManager").AddComponent<AdModManager>();
        Make("GAv3").AddComponent<GoogleAnalyticsV3>();
        Sounds();
        // StartMapManager swaps this icon's Image between the SoundOn and SoundOff art below.
        GameObject icon = Make("SoundOnOff");
        icon.AddComponent<Image>();
        GameObject help = Make("HelpMessage");
        StartMapManager manager = Make("StartMapManager").AddComponent<StartMapManager>();
        manager.GO_SoundOnOff = icon;
        manager.SoundOn = Art("SoundOn");
        manager.SoundOff = Art("SoundOff");
        manager.GroupHelpMessage = help;
        MakeButton("Play", manager.StartButton);
        MakeButton("Sound", manager.AudioButton);
        MakeButton("Help", manager.OnHelpButtonClicked);
        // HelpOK is a child of HelpMessage. Once the parent is deactivated, GameObject.Find skips
        // it, so it cannot be clicked until the help is shown.
        MakeButton("HelpOK", manager.OnOK_HelpButtonClicked, help.transform);
        help.SetActive(false);
        MakeButton("Rate", manager.RateButton);
        MakeButton("Web", manager.WebButton);
        MakeButton("Facebook", manager.FaceBookButton);
        MakeButton("MoreGames", manager.PlusDeButton);
    }

    static void LevelMap()
    {
        Sounds();
        GameObject grid = Make("LevelManager");
        LevelManager levels = grid.AddComponent<LevelManager>();
        levels.SpriteBlocked = Art("Blocked");
        for (int i = 0; i < Levels; i++)
        {
            // Sprite i and button Level_i are added in the same pass, so their indices match.
            levels.SpriteList.Add(Art("Level " + i));
            GameObject go = Make("Level_" + i, grid.transform);
            Button button = go.AddComponent<Button>();
            go.AddComponent<Image>();
            LevelButton levelButton = go.AddComponent<LevelButton>();
            // The label is a child of the button, so it goes away with the button and stays out of
            // GameObject.Find while the button is inactive.
            GameObject label = Make("Level_" + i + "_Text", go.transform);
            label.AddComponent<Text>();
            levelButton.eLevelMapText = label;
            button.onClick.AddListener(levelButton.OnButtonClicked);
        }
        MakeButton("Back", levels.OnBackButtonClicked);
    }

    // Ten cards in a pyramid: four open at the bottom, then three, two and one, each covered by the
    // two cards below it.
    static readonly float[,] CardPlaces = { { 0, 0 }, { 2, 0 }, { 4, 0 }, { 6, 0 }, { 1, 2 }, { 3, 2 }, { 5, 2 }, { 2, 4 }, { 4, 4 }, { 3, 6 } };
    /// <summary>
    /// Entry i lists the indices of the cards that cover card i. For example, card 9 at (3,6) is
    /// covered by cards 7 and 8 at (2,4) and (4,4). The length of this array sets the card count.
    /// </summary>
    static readonly int[][] CoveredBy = { new int[0], new int[0], new int[0], new int[0],
        new[] { 0, 1 }, new[] { 1, 2 }, new[] { 2, 3 }, new[] { 4, 5 }, new[] { 5, 6 }, new[] { 7, 8 } };

    static void Map(int level)
    {
        // Camera.main finds this object by its tag. Its z of -10 lies in front of the cards at z
        // 0, so a ray from it reaches their unit boxes.
        GameObject camera = Make("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        Sprite back = Art("back");
        GameObject root = Make("Root");
        GameManager game = root.AddComponent<GameManager>();
        game.NombreDeCarte = 15;
        GameObject[] cards = new GameObject[CoveredBy.Length];
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = Make("Carte_" + i, root.transform, CardPlaces[i, 0], CardPlaces[i, 1]);
            cards[i].AddComponent<SpriteRenderer>().sprite = back;
            cards[i].AddComponent<BoxCollider>();
            cards[i].AddComponent<Animator>();
        }
        // This is a second pass because MyObjects refers to other cards, which must all exist
        // first. ConvertAll maps each index in CoveredBy to its card.
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].AddComponent<Carte>().MyObjects = System.Array.ConvertAll(CoveredBy[i], k => cards[k]);
        }

        // The reference card has no collider, so a tap on it hits nothing. The pile at (2,-3) has
        // one.
        GameObject reference = Make("Carte Reference", null, 4, -3);
        reference.AddComponent<SpriteRenderer>().sprite = back;
        RefCarte_Script sprites = reference.AddComponent<RefCarte_Script>();
        for (int value = 0; value < 12; value++)
        {
            sprites.SpriteList.Add(Art("SpriteList " + value));
            sprites.SpriteList_siofs.Add(Art("siofs " + value));
            sprites.SpriteList_zlayaf.Add(Art("zlayaf " + value));
            sprites.SpriteList_Zrawat.Add(Art("Zrawat " + value));
        }
        // The face-down cards, the pile and SpriteHide share the one Sprite object, so reference
        // comparisons between them hold.
        sprites.SpriteHide = back;
        GameObject pile = Make("Carte List", null, 2, -3);
        pile.AddComponent<BoxCollider>();
        pile.AddComponent<SpriteRenderer>().sprite = back;

        MakeText("NbCarte");
        MakeText("NbScore");
        MakeText("NbMessage");
        MakeButton("Undo", game.UndoOldCarte);
        MakeButton("More5", game.PlusDeCarte);
        MakeButton("Replay", game.RestartOldCarte);

        GameObject menu = Make("Root_Menu2d");
        MapManager map = menu.AddComponent<MapManager>();
        map.MapIndice = level;
        // RestartMap is a root object, while the other menu buttons are children of Root_Menu2d
        // and are hidden with it.
        MakeButton("RestartMap", map.RestartLevel_button);
        MakeButton("Quit", map.Quit_button, menu.transform);
        MakeButton("JustWin", map.JustWin_button, menu.transform);
        MakeButton("WinOneStar", map.WinOneStar_button, menu.transform);
        MakeButton("WinTwoStar", map.WinTwoStar_button, menu.transform);
        MakeButton("WinThreeStar", map.WinThreeStar_button, menu.transform);

        GameObject panel = Make("Recap");
        RecapMenuManager recap = panel.AddComponent<RecapMenuManager>();
        MakeText("Recap_ResultFinal", panel.transform);
        MakeText("Recap_NewScore", panel.transform);
        MakeText("Recap_OldScore", panel.transform);
        MakeText("Recap_NbStar", panel.transform);
        MakeButton("RecapQuit", recap.OnRecap_Button_Quit, panel.transform);
        MakeButton("RecapRedo", recap.OnRecap_Button_Redo, panel.transform);
        Sounds();
    }
}
