// The start: does the engine's part and no more. It builds the scenes from the game's classes,
// with the objects, components and values a scene would hold, and runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Frame length in seconds. The wait command turns seconds into frames with its own factor of
    /// 30, so a change here must be matched there: wait 2 gives 60 frames of 1/30 s.
    /// </summary>
    const float FRAME = 1 / 30f;

    static void Main(string[] args)
    {
        Engine.SceneLoader = Load;
        // The first argument picks the scene number for Load; when no argument is given it is 0,
        // the main game.
        Engine.LoadLevel(args.Length > 0 ? int.Parse(args[0]) : 0);
        Engine.Frame(FRAME);
        string line;
        // Reads commands until input ends, when ReadLine gives null and Main returns.
        while ((line = Console.ReadLine()) != null)
        {
            // Only parse and index errors become Bad command. A missing token (down 5) throws
            // IndexOutOfRangeException, a bad number throws FormatException and an unknown key
            // name throws ArgumentException; any other exception is not caught here.
            try
            {
                // Splitting on spaces with empty tokens dropped makes runs of spaces harmless, and
                // a blank line gives an empty array.
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("Bad command: " + line);
            }
        }
    }

    static void Run(string[] c)
    {
        switch (c.FirstOrDefault())
        {
            // An empty token array, from a blank line, does nothing.
            case null:
                break;
            case "wait":
                // Seconds times 30, rounded: wait 0.5 gives 15 frames, while a value that rounds
                // to zero or below, such as 0.01 or a negative one, runs none.
                for (int i = (int)Math.Round(float.Parse(c[1], CultureInfo.InvariantCulture) * 30); i > 0; i--)
                    Engine.Frame(FRAME);
                break;
            case "down":
            case "move":
            case "up":
                // Screen pixels: (360, 640) maps to the camera's own x and y, and (0, 0) to the
                // lower left. The position is set before the frame so that frame's Update calls
                // read it; move passes neither press flag.
                Input.mousePosition = new Vector3(float.Parse(c[1], CultureInfo.InvariantCulture), float.Parse(c[2], CultureInfo.InvariantCulture), 0);
                Engine.Frame(FRAME, c[0] == "down", c[0] == "up");
                break;
            case "key":
                // The name must spell a KeyCode member exactly (None or Escape); anything else
                // throws ArgumentException and is reported as a bad command.
                Engine.Frame(FRAME, key: Enum.Parse<KeyCode>(c[1]));
                break;
            case "press":
                // An optional fourth token is passed as a boxed int, otherwise null, so press Name
                // Method 3 passes 3.
                Press(c[1], c[2], c.Length > 3 ? int.Parse(c[3]) : null);
                break;
            case "show":
                // ToList takes a copy of the roots before they are walked.
                foreach (GameObject g in Engine.Roots.ToList())
                    Show(g.transform, string.Empty);
                Console.WriteLine("---");
                break;
            default:
                Console.WriteLine("Unknown command: " + c[0]);
                break;
        }
    }

    /// <summary>What a UI button does: calls the method on the N-th active object of that name.</summary>
    static void Press(string target, string method, object value)
    {
        // A target of Name#N picks the N-th match counting from 0, so Box#2 is the third active
        // Box. With no # it picks the first, and ElementAtOrDefault gives null when there are too
        // few matches.
        string[] name = target.Split('#');
        GameObject g = Engine.Live(false).Where(o => o.name == name[0]).ElementAtOrDefault(name.Length > 1 ? int.Parse(name[1]) : 0);
        if (g == null)
        {
            Console.WriteLine("No active object " + target);
            return;
        }
        // ToList makes Engine.Call run on every MonoBehaviour of the object before Contains looks,
        // so all components that accept the method get it, not only the first; a true from any of
        // them counts as found.
        if (!g.GetComponents<MonoBehaviour>().Select(b => Engine.Call(b, method, value)).ToList().Contains(true))
            Console.WriteLine("No method " + method + " on " + target);
        // The frame runs even when no component took the method, but not when the object was
        // missing.
        Engine.Frame(FRAME);
    }

    static void Show(Transform t, string path)
    {
        GameObject g = t.gameObject;
        // An inactive object is skipped along with its whole subtree, since its children are never
        // reached.
        if (!g.activeSelf)
            return;
        // Paths join names with /, as in Canvas/Suns.
        path += g.name;
        foreach (Text text in g.GetComponents<Text>())
            Console.WriteLine("text " + path + ": " + text.text.Replace("\r", string.Empty).Replace("\n", "\\n"));
        // A SpriteRenderer wins over an Image on the same object; the ? tests use the objects'
        // conversion to bool, which is false for none.
        Sprite sprite = g.GetComponent<SpriteRenderer>() ? g.GetComponent<SpriteRenderer>().sprite : g.GetComponent<Image>() ? g.GetComponent<Image>().sprite : null;
        if (sprite)
            Console.WriteLine("sprite " + path + " " + sprite.name + " " + Math.Round(t.position.x * Camera.PixelsPerUnit + Camera.Width / 2)
                + " " + Math.Round(t.position.y * Camera.PixelsPerUnit + Camera.Height / 2));
        // Enumerating a Transform walks its direct children; each level adds a / to the path.
        foreach (Transform child in t)
            Show(child, path + "/");
    }

    static void Load(int scene)
    {
        // Scene numbers run 0 to 3; any other number builds nothing.
        switch (scene)
        {
            case 0: Game(); break;
            case 1: AdsTest(); break;
            case 2: JoyStick(); break;
            case 3: Make("Test").AddComponent<test_superint>(); break;
        }
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y count from the parent; with no parent
    /// they are world coordinates.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
            g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component, new() => Make(name, parent, x, y).AddComponent<T>();

    static GameObject Drawn(string name, string sprite, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject g = Make(name, parent, x, y);
        // The sprite name is what show prints.
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        return g;
    }

    /// <summary>A prefab: kept out of the frames, while its clones come out active.</summary>
    static GameObject Prefab(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Art("pet", 20) gives pet0 to pet19, one per plant level of st_petTable; the five coin
    /// sprites cover coin_index2 up to 19 / 6 + 1 = 4.
    /// </summary>
    static Sprite[] Art(string name, int n) => Enumerable.Range(0, n).Select(i => new Sprite(name + i)).ToArray();

    static void Game()
    {
        Add<Camera>("Main Camera", null).transform.localPosition = new Vector3(0, 0, -10);
        // Four floors are needed because plant levels 0 to 19 give stages 0 to 3 (id / 6);
        // BoxManager drops boxes on Floor0.
        GameObject[] floors = Enumerable.Range(0, 4).Select(i => Drawn("Floor" + i, "floor" + i)).ToArray();
        GameObject pet = Prefab(Make("Pet"));
        pet.AddComponent<SpriteRenderer>();
        pet.AddComponent<CircleCollider2D>();
        pet.AddComponent<Animator>();
        pet.AddComponent<Pet>();
        GameObject box = Prefab(Drawn("Box", "box"));
        box.tag = "box";
        box.AddComponent<CircleCollider2D>();
        box.AddComponent<Box>();

        GameObject manager = Make("GameManager");
        Map map = manager.AddComponent<Map>();
        map.MAPS = floors;
        map.POINT_START = Make("PointStart", null, -3, -4).transform;
        map.POINT_END = Make("PointEnd", null, 3, 3).transform;
        PetManager pets = manager.AddComponent<PetManager>();
        pets.SPRITES_PRES = Art("pet", 20);
        pets.prefap_pet = pet;
        manager.AddComponent<BoxManager>().prefap_box = box;
        manager.AddComponent<CoinManager>().SPRITES = Art("coin", 5);
        // The only effect is named fx_gop; EffectManager.AddEffect matches by name, so any other
        // name plays nothing.
        manager.AddComponent<EffectManager>().EFFECTS = new[] { Prefab(Drawn("fx_gop", "fx_gop")) };
        GamePlay play = manager.AddComponent<GamePlay>();

        Transform canvas = Make("Canvas").transform;
        // The canvas scale of 1/100 turns the pixel offsets of its children into world units: Suns
        // at (-250, 600) sits at (-2.5, 6).
        canvas.localScale = Vector3.one * (1 / Camera.PixelsPerUnit);
        play.TEXT_COIN = Add<Text>("Suns", canvas, -250, 600);
        play.TEXT_COIN_SPEED = Add<Text>("SunsPerSecond", canvas, -250, 560);
        play.TEXT_DIAMOND = Add<Text>("Gems", canvas, 100, 600);
        play.TEXT_DIAMOND_RED = Add<Text>("Stars", canvas, 250, 600);
        // TW lives on the canvas, so TWBoard.Start puts each board under it.
        TW tw = canvas.gameObject.AddComponent<TW>();
        tw.prefap_warning = Board<TWWarning>("TWWarning");
        tw.prefap_warningYN = Board<TWWarningYN>("TWWarningYN");
        GameObject freegem = Prefab(Make("TWFreeGem"));
        // Five value labels, Value0 to Value4, with the texts 5, 5, 10, 10 and 20.
        freegem.AddComponent<TWFreeGem>().VALUE = new[] { "5", "5", "10", "10", "20" }.Select((v, i) => Label("Value" + i, freegem.transform, v)).ToArray();
        tw.prefap_freegem = freegem;

        ShopPet shop = Panel<ShopPet>("ShopPet", canvas);
        (shop.view, shop.view_recttranform, shop.view_gridlayout) = View(shop.transform);
        // ShopPet gets a row prefab to clone, while ShopItem below gets its three rows built in
        // place.
        GameObject row = Prefab(Make("AItem"));
        AItem item = row.AddComponent<AItem>();
        (item.icon, item.name, item.detail, item.price_coin, item.price_diamond) = Row(row.transform);
        shop.prefap = row;
        ShopItem upgrades = Panel<ShopItem>("ShopItem", canvas);
        (upgrades.view, upgrades.view_recttranform, upgrades.view_gridlayout) = View(upgrades.transform);
        // Three rows, with IDs 0 to 2, one per upgrade of st_shopitemTable.
        for (int i = 0; i < 3; i++)
        {
            AItem_Item upgrade = Add<AItem_Item>("Upgrade" + i, upgrades.view);
            upgrade.ID = i;
            (upgrade.icon, upgrade.name, upgrade.detail, upgrade.price_coin, upgrade.price_diamond) = Row(upgrade.transform);
            upgrade.button_buy_coin = Add<Button>("BuyCoin", upgrade.transform);
            upgrade.button_buy_diamond = Add<Button>("BuyDiamond", upgrade.transform);
        }

        THearth lives = Add<THearth>("Lives", canvas, 250, 500);
        lives.text_HEARTH = Add<Text>("Count", lives.transform);
        lives.text_TIME = Add<Text>("Time", lives.transform, 0, -40);
        GameObject sound = Make("Sound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<AudioSource>();
        sound.AddComponent<HTSoundEffect>();
        Make("AdMob").AddComponent<HTAdMob>();
        Make("RateLinks").AddComponent<HTLoadRateLinks>();
    }

    /// <summary>A shop panel, slid out of sight above the screen.</summary>
    static T Panel<T>(string name, Transform canvas) where T : Component, new()
    {
        GameObject panel = Make(name, canvas, 0, 600);
        panel.AddComponent<Image>().sprite = new Sprite("panel");
        return panel.AddComponent<T>();
    }

    static (Transform, RectTransform, GridLayoutGroup) View(Transform panel)
    {
        GameObject view = Make("View", panel);
        GridLayoutGroup grid = view.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(600, 150);
        return (view.transform, view.AddComponent<RectTransform>(), grid);
    }

    static (Image, Text, Text, Text, Text) Row(Transform row)
    {
        Image icon = Add<Image>("Icon", row, -250, 0);
        // The tuple order (icon, name, detail, coin price, gem price) is the order the callers
        // deconstruct into.
        return (icon, Label("Name", row), Label("Detail", row), Label("PriceCoin", row), Label("PriceDiamond", row));
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// T is limited to TWWarning and its subclasses such as TWWarningYN, so title and content exist
    /// for TW.Show to fill.
    /// </summary>
    static GameObject Board<T>(string name) where T : TWWarning, new()
    {
        GameObject board = Prefab(Make(name));
        T warning = board.AddComponent<T>();
        warning.title = Label("Title", board.transform);
        warning.content = Label("Content", board.transform);
        return board;
    }

    static void AdsTest()
    {
        GameObject test = Make("AdsTest");
        test.AddComponent<AdsTestSCript>().level = 0;
        test.AddComponent<HTAdMob>();
    }

    static void JoyStick()
    {
        Add<Camera>("Main Camera", null).transform.localPosition = new Vector3(0, 0, -10);
        // At world (0, -3) the stick shows at pixels 360 340. With the default RADIUS of 1, a
        // press must land within 100 pixels of it: down 410 340 gives an offset of (0.5, 0) and so
        // OUTPUT_POS (0.5, 0).
        Drawn("JoyStick", "joystick", null, 0, -3).AddComponent<TJoyStick>();
        JoyStick_sample sample = Make("Sample").AddComponent<JoyStick_sample>();
        sample.t0 = Label("Vector", sample.transform);
        sample.t1 = Label("Way4", sample.transform);
        sample.t2 = Label("Way8", sample.transform);
    }
}
