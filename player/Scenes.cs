// The host's scenes: each builder makes the objects that the controllers' public fields name, with
// the lengths that the scripts index, each controller on an object named after its class.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The colours the builders put in each controller's _CLR array, in the order that controller
    /// indexes them; GameCock's puts yellow at index 1, where the others put green.
    /// </summary>
    static readonly Color normal = new Color(1f, 1f, 1f), green = new Color(0f, 1f, 0f), red = new Color(1f, 0f, 0f),
        grey = new Color(0.5f, 0.5f, 0.5f), yellow = new Color(1f, 1f, 0f);

    public static void Register()
    {
        // Host.RequestScene accepts only names registered here and logs any other, so a scene the
        // scripts load by name needs an entry here.
        Host.Register("Home", Home);
        Host.Register("GameShow", GameShow);
        Host.Register("GM0", GameSong);
        Host.Register("GM2", GameGroup);
        Host.Register("GM3", GameSunbae);
        Host.Register("GM5", GameReverse);
        Host.Register("GM6", GameCock);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // Builders run while Host.building is set, so SetActive here fires no OnEnable; Host.Load
        // refreshes each root once the builder returns, and only then do active behaviours get
        // OnEnable.
        var gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform, false);
        }
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Each call makes a new object for the one component, so a name given twice yields two
    /// objects, which Player's tap tells apart as NAME#1 and NAME#2 in hierarchy order.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Names get the index appended: Many&lt;Text&gt;("Mission", 3, parent) makes Mission0,
    /// Mission1 and Mission2 under parent, in that array order.
    /// </summary>
    static T[] Many<T>(string name, int count, GameObject parent) where T : Component, new() =>
        Enumerable.Range(0, count).Select(a => Add<T>(name + a, parent)).ToArray();

    /// <summary>
    /// A panel or sign that shows its own name.
    /// </summary>
    static GameObject Label(string name, GameObject parent = null, bool active = true)
    {
        Text text = Add<Text>(name, parent, active);
        // The text starts as the object's own name, so look prints, for example, Loading:
        // "Loading" until a script changes it.
        text.text = name;
        return text.gameObject;
    }

    /// <summary>
    /// Answer buttons: each a back image with its text.
    /// </summary>
    static Image[] Answers(string name, int count, GameObject parent, out Text[] texts)
    {
        Image[] backs = Many<Image>(name, count, parent);
        // The Text goes on the Image's own object, so backs[i] and texts[i] share one object,
        // Answer2 say, and look prints its text and colour on one line.
        texts = backs.Select(b => b.gameObject.AddComponent<Text>()).ToArray();
        return backs;
    }

    /// <summary>
    /// A new pair for each scene, correct at index 0 and wrong at 1; the stub speaker prints the
    /// clip's name when it plays.
    /// </summary>
    static AudioClip[] Sounds() => new[] { new AudioClip { name = "correct" }, new AudioClip { name = "wrong" } };

    static void Home()
    {
        HomeControl home = Add<HomeControl>("HomeControl");
        home.gameObject.AddComponent<AudioSource>();
        home._MainMenu = Label("MainMenu");
        home._GRGoodies = Label("Goodies");
        home._GRQuest = Label("Quests");
        home._GRCollection = Label("Collection");
        foreach (GameObject panel in new[] { home._MainMenu, home._GRGoodies, home._GRQuest, home._GRCollection })
        {
            panel.AddComponent<CanvasGroup>();
        }
        home._Loading = Label("Loading");
        MyAd ad = Add<MyAd>("MyAd", home._MainMenu);
        ad.theBanner = Add<Image>("Banner", ad.gameObject);

        // Prefabs stay under an inactive holder; their clones are made at the root.
        GameObject prefabs = Obj("Prefabs", null, false);
        // Host.Objects skips the inactive holder and all below it, so tap and look never find
        // these prefabs, while Convert's Objects(true) lookup for a GameObject argument does.
        home._PRFAd = Add<AdsNetwork>("AdsNetwork", prefabs).gameObject;
        MyPromotion promo = Add<MyPromotion>("MyPromotion", prefabs);
        // Twenty-five slots whose entries all stay null; look prints no sprite name for an image
        // whose sprite is null.
        promo._Photos = new Sprite[25];
        home._PRFPromo = promo.gameObject;
        home._PRFDaily = Add<DailyMission>("DailyMission", prefabs).gameObject;

        DailyDisplay daily = Add<DailyDisplay>("DailyDisplay");
        home.dlDisplay = daily;
        daily.hControl = home;
        // The button starts hidden, and Badge and Remain under it stay hidden with it until
        // DailyButton is activated.
        daily.hBTN = Label("DailyButton", daily.gameObject, false);
        daily.hIndi = Obj("Badge", daily.hBTN);
        daily.hRemain = Add<Text>("Remain", daily.hIndi);
        daily._DialogCTN = Label("Dialog", daily.gameObject, false);
        daily._txtMissions = Many<Text>("Mission", 3, daily._DialogCTN);
        // Each Mission text gets its own Play and Completed child, so _IconPlay[i] and
        // _IconCompletes[i] belong to Mission i; tap Play#2 names the second active Play in
        // hierarchy order.
        daily._IconPlay = daily._txtMissions.Select(t => Label("Play", t.gameObject)).ToArray();
        daily._IconCompletes = daily._txtMissions.Select(t => Label("Completed", t.gameObject)).ToArray();

        CollectionManager collection = Add<CollectionManager>("CollectionManager", home._GRCollection);
        home.cManager = collection;
        collection._CTNList = Obj("List", collection.gameObject);
        collection.yContainer = Obj("Years", collection._CTNList);
        collection._CTNDetails = Obj("Details", collection.gameObject);
        collection.dtScrollRect = collection._CTNDetails.AddComponent<ScrollRect>();
        collection.dtPhoto = Add<Image>("DetailPhoto", collection._CTNDetails);
        collection.dtName = Add<Text>("DetailName", collection._CTNDetails);
        collection.dtDes = Add<Text>("DetailText", collection._CTNDetails);
        collection._Loading = Label("CollectionLoading", collection.gameObject, false);
        CLBand band = Add<CLBand>("Band", prefabs);
        // The Button makes Player's tap refuse a Band object whose button is not interactable.
        band.gameObject.AddComponent<Button>();
        band._Lock = Label("Lock", band.gameObject);
        band.myPhoto = Add<Image>("Face", band.gameObject);
        band.myName = Add<Text>("Name", band.gameObject);
        collection.PRFBand = band.gameObject;
        CLYear year = Add<CLYear>("Year", prefabs);
        // The cast needs the object's transform to be a RectTransform; otherwise it throws
        // InvalidCastException and the rest of the builder does not run.
        year.myRect = (RectTransform)year.transform;
        year.myNumb = Add<Text>("Numb", year.gameObject);
        year.bandParent = Obj("Bands", year.gameObject).transform;
        collection.PRFYear = year.gameObject;

        Add<UICommon>("UICommon");
    }

    static void GameShow()
    {
        GameShow show = Add<GameShow>("GameShow");
        show.gameObject.AddComponent<AudioSource>();
        show.sfx = Sounds();
        show._CLR = new[] { normal, green, red, grey, yellow, green, red };
        // The card, play area and both end panels all start inactive, so nothing under them is
        // reached by tap or look until one is activated.
        show._SIntro = Obj("Card", show.gameObject, false);
        show.iCount = Add<Text>("QuestionNumber", show._SIntro);
        show.iDescription = Add<Text>("Kind", show._SIntro);
        show.iCenterLine = (RectTransform)Obj("CenterLine", show._SIntro).transform;
        // These are the rects of the QuestionNumber and Kind texts themselves, not separate
        // objects, so moving them moves iCount and iDescription.
        show.iTopTxt = (RectTransform)show.iCount.transform;
        show.iBottomTxt = (RectTransform)show.iDescription.transform;
        show._SPlayArea = Obj("PlayArea", show.gameObject, false);
        show.dspTime = Add<Text>("Clock", show._SPlayArea);
        show._SFail = Label("Fail", show.gameObject, false);
        show._SComplete = Label("Complete", show.gameObject, false);
        show.cplScore = Add<Text>("Time", show._SComplete);
        show.cplBest = Add<Text>("Best", show._SComplete);

        // The order fixes the indices used below: 0 Quiz, 1 Band, 2 Song, 3 Debut, 4 Intro, 5
        // Cocktail; reordering the names means changing those indices too.
        show._GContainers = new[] { "Quiz", "Band", "Song", "Debut", "Intro", "Cocktail" }
            .Select(n => Obj(n, show._SPlayArea, false)).ToArray();
        show.qtQues = Add<Text>("Question", show._GContainers[0]);
        show.qtBack = Answers("Quiz", 4, show._GContainers[0], out show.qtAnswers);
        show.bandPhoto = Add<Image>("BandPhoto", show._GContainers[1]);
        show.bandBack = Answers("Band", 4, show._GContainers[1], out show.bandAnswers);
        show.songBack = Answers("Song", 4, show._GContainers[2], out show.songAnswers);
        show._RVNormal = Label("Normal", show._GContainers[2]);
        show._RVReverse = Label("Reversed", show._GContainers[2], false);
        show.sbPhoto = Many<Image>("Group", 2, show._GContainers[3]);
        // Debut has two group photos and three plain answer images with no texts, unlike the other
        // rounds' Answers.
        show.sbBacks = Many<Image>("Debut", 3, show._GContainers[3]);
        show.introBack = Answers("Intro", 4, show._GContainers[4], out show.introAnswers);
        show.cockBack = Answers("Cocktail", 6, show._GContainers[5], out show.cockName);
        // Each of the six Cocktail options gets a Line image child, so six objects share the name
        // Line and tap needs Line#N.
        show.cockLines = show.cockBack.Select(b => Add<Image>("Line", b.gameObject)).ToArray();
        show._CockPlaying = Label("Playing", show._GContainers[5]);
        show._CockSubmit = Label("Submit", show._GContainers[5]);
        show._CockChecking = Label("Checking", show._GContainers[5]);

        Add<UICommon>("UICommon");
    }

    /// <summary>
    /// What every game scene holds beside its controller: the pregame, play and end panels, the
    /// timer where the game is timed, and the common buttons. The controllers name them alike.
    /// </summary>
    static T Game<T>(bool timed) where T : MonoBehaviour, new()
    {
        // Fields are set by reflection: GetField finds only public ones, and a name the controller
        // lacks gives null, so SetValue then throws NullReferenceException.
        T game = Add<T>(typeof(T).Name);
        game.gameObject.AddComponent<AudioSource>();
        typeof(T).GetField("_Pregame").SetValue(game, Label("Pregame"));
        typeof(T).GetField("_PlayArea").SetValue(game, Obj("PlayArea"));
        if (timed)
        {
            TimerControl timer = Add<TimerControl>("TimerControl");
            // TimerControl sits on its own root object and reaches the game through theControl.
            timer.theControl = game.gameObject;
            timer.tScale = Add<Image>("TimeBar", timer.gameObject);
            timer.txtCount = Add<Text>("Count", timer.gameObject);
            // Only timed games get a TimerControl, so theTimer is looked up only for them and an
            // untimed controller need not declare it.
            typeof(T).GetField("theTimer").SetValue(game, timer);
        }
        FreeOver over = Add<FreeOver>("FreeOver");
        over.cScore = Add<Text>("Score", over.gameObject);
        over.bScore = Add<Text>("BestScore", over.gameObject);
        over._Stars = Enumerable.Range(0, 3).Select(a => Label("Star" + a, over.gameObject, false)).ToArray();
        over._DLCompletion = Label("MissionCompleted", over.gameObject, false);
        typeof(T).GetField("_Complete").SetValue(game, over.gameObject);
        Add<UICommon>("UICommon");
        return game;
    }

    static void GameSong()
    {
        GameSong game = Game<GameSong>(true);
        game._CLR = new[] { normal, green, red };
        game.sFX = Sounds();
        game._ABacks = Answers("Answer", 4, game._PlayArea, out game._ATxts);
        game._GIcons = new Sprite[3];
        game.preIcon = Add<Image>("Icon", game._Pregame);
        game.preName = Add<Text>("Name", game._Pregame);
        game.preDes = Add<Text>("Description", game._Pregame);
    }

    static void GameGroup()
    {
        GameGroup game = Game<GameGroup>(true);
        game._CLR = new[] { normal, green, red };
        game.sFX = Sounds();
        game.thePhoto = Add<Image>("Photo", game._PlayArea);
        game._ABacks = Answers("Answer", 4, game._PlayArea, out game._ATxts);
    }

    static void GameSunbae()
    {
        GameSunbae game = Game<GameSunbae>(true);
        game._CLR = new[] { normal, green, red };
        game.sFX = Sounds();
        game._PlayGroup = Obj("PlayGroup", game._PlayArea);
        game.sbPhoto = Many<Image>("Group", 2, game._PlayGroup);
        // Sunbae's three answer backs are images only, with no Text and no _ATxts.
        game._ABacks = Many<Image>("Answer", 3, game._PlayGroup);
    }

    static void GameReverse()
    {
        GameReverse game = Game<GameReverse>(false);
        game._CLR = new[] { normal, green, red, grey, yellow };
        game.roundTXT = Add<Text>("Round", game._PlayArea);
        game._ABacks = Answers("Answer", 4, game._PlayArea, out game._ATxts);
        game._SINormal = Label("Normal", game._PlayArea);
        game._SIReverse = Label("Reversed", game._PlayArea, false);
    }

    static void GameCock()
    {
        GameCock game = Game<GameCock>(false);
        game._CLR = new[] { normal, yellow, green, red };
        game.sfx = Sounds();
        game.scoreText = Add<Text>("Score", game._PlayArea);
        game._Hearts = Enumerable.Range(0, 3).Select(a => Label("Heart" + a, game._PlayArea)).ToArray();
        game._PlayGroup = Obj("PlayGroup", game._PlayArea);
        // Six options named Option0 to Option5 under PlayGroup, each with a Line image child as in
        // GameShow's Cocktail round.
        game.cockBack = Answers("Option", 6, game._PlayGroup, out game.cockName);
        game.cockLines = game.cockBack.Select(b => Add<Image>("Line", b.gameObject)).ToArray();
        game._CockPlaying = Label("Playing", game._PlayGroup);
        game._CockSubmit = Label("Submit", game._PlayGroup);
        game._CockChecking = Label("Checking", game._PlayGroup);
    }
}
