// The seven scenes as Unity's scene files hold them: objects, the scripts of src/ on them and the values the
// inspector gives them. Sprites are named blank placeholders; prefabs are templates kept out of the scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Set just before a scene's builder runs, so Show prints the scene that is currently loaded.
    /// </summary>
    static string current;

    static void Register()
    {
        // The order of this array gives the build indices: mainmenu is 0 and standartlevel1 is 1,
        // which is the level that load(1) on buttonstart loads.
        foreach (var (name, build) in new (string, Action)[] { ("mainmenu", Mainmenu), ("standartlevel1", Level), ("tutorial", Tutorial),
            ("credits", Credits), ("shop", Shop), ("freecoin", Freecoin), ("leaderboard", Leaderboard) })
            SceneManager.Register(name, () =>
            {
                // Each lambda captures the name from its own iteration, so every scene records its
                // own name.
                current = name;
                build();
            });
    }

    /// <summary>
    /// Every GameObject joins Engine.scene in its constructor, so each object built here is live at
    /// once unless it is later made a template.
    /// </summary>
    static GameObject Obj(string name, bool active = true, string tag = "Untagged", GameObject parent = null, float y = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        if (parent != null)
        {
            // The position is set before the parent is assigned, so the child starts at the
            // parent's position shifted up by y; after that, moving the parent moves the child by
            // the same amount. The x and z stay the parent's.
            go.transform.position = parent.transform.position + new Vector3(0, y);
            go.transform.parent = parent.transform;
        }
        return go;
    }

    static GameObject Drawn(string name, bool active = true, string tag = "Untagged", GameObject parent = null, float y = 0)
    {
        var go = Obj(name, active, tag, parent, y);
        // The sprite takes the object's name, so Show prints that name as the sprite.
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        return go;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Taking the object out of the scene means it never gets Awake, Update or a line in Show, but
    /// Instantiate can still copy it (with "(Clone)" added to the name) into the scene.
    /// </summary>
    static GameObject Template(GameObject go)
    {
        // Components added after this call still belong to the template and are copied by
        // Instantiate.
        Engine.scene.Remove(go);
        return go;
    }

    /// <summary>
    /// on disables the Text component, which hides the whole line in Show; active deactivates the
    /// object itself.
    /// </summary>
    static Text Label(string name, string text, bool on = true, bool active = true)
    {
        var t = Obj(name, active).AddComponent<Text>();
        t.text = text;
        t.enabled = on;
        return t;
    }

    /// <summary>
    /// A button built with interactable false is reported by tap as "can't be pressed" until a
    /// script makes it interactable.
    /// </summary>
    static GameObject Press(string name, Action click, bool active = true, bool interactable = true)
    {
        var go = Obj(name, active);
        var b = go.AddComponent<Button>();
        b.interactable = interactable;
        b.onClick.AddListener(click);
        return go;
    }

    static void Mainmenu()
    {
        var menu = Obj("menu");
        // Each field is assigned here as the inspector would set it, before the frame in which the
        // scripts get Awake and Start.
        var m = menu.AddComponent<mainmenucontrol>();
        var load = menu.AddComponent<loadmanager>();
        menu.AddComponent<AudioSource>();
        m.buttonplay = Press("buttonplay", m.play);
        m.buttonexit = Press("buttonexit", m.exit);
        m.buttonstart = Press("buttonstart", () => load.load(1), false);
        m.buttonback = Press("buttonback", m.back, false);
        m.buttonshop = Press("buttonshop", m.shop);
        m.buttontutorial = Press("buttontutorial", m.tutorial);
        m.buttoncredits = Press("buttoncredits", m.credits);
        m.buttonleaderboard = Press("buttonleaderboard", m.leaderboard);
        m.classiclevel = Drawn("classiclevel", false);
        m.scoresprite = Drawn("scoresprite", false);
        m.scoretext = Label("scoretext", "0", false);
        m.tutorialtext = Label("tutorialtext", "Open the tutorial once to play");
        load.black = Drawn("black", false);
        load.loadingtext = Label("loadingtext", "Loading...", active: false).gameObject;
        load.progressBar = Obj("progressBar").AddComponent<Slider>();
        // A disabled slider keeps progressBar out of Show until a script enables it.
        load.progressBar.enabled = false;
    }

    static void Tutorial()
    {
        var go = Obj("tutorial");
        var t = go.AddComponent<tutorials>();
        go.AddComponent<AudioSource>();
        // Seven active pages, page1 to page7, in index order 0 to 6.
        t.tutorialsprites = Enumerable.Range(1, 7).Select(i => Drawn("page" + i)).ToArray();
        Press("right", t.rightplus);
        Press("left", t.leftminus);
        Press("back", t.back);
    }

    static void Credits()
    {
        var go = Obj("credits");
        go.AddComponent<creditsscene>();
        go.AddComponent<Text>().text = "A game by its developers";
    }

    static void Shop()
    {
        var go = Obj("shop");
        var s = go.AddComponent<shopcontrol>();
        go.AddComponent<AudioSource>();
        s.cointext = Label("cointext", "0");
        // Each tuple is the name of the buy method, its price and the number passed to whouse.
        // Reflection needs shopcontrol to have a public method with that name and public Button
        // fields named BUY and USE plus the item name; a missing field is null and SetValue throws
        // while the scene is built, while a missing method fails only when its button is tapped.
        foreach (var (item, price, number) in new[] { ("colorblue", 5, 14), ("colorpurple", 5, 12), ("colororange", 5, 11), ("colorgreen", 5, 13),
            ("colorNice", 13, 21), ("colorNfire", 13, 22), ("jump1", 20, 31), ("jump2", 45, 32), ("gold", 50, 41), ("luckygold", 60, 42),
            ("space", 60, 44), ("mx", 100, 43) })
        {
            var buy = typeof(shopcontrol).GetMethod(item);
            var field = typeof(shopcontrol).GetField("BUY" + item);
            // buy and price are captured per iteration, so each button buys its own item at its
            // own price; every BUY and USE button starts out not interactable.
            field.SetValue(s, Press("BUY" + item, () => buy.Invoke(s, new object[] { price }), interactable: false).GetComponent<Button>());
            field = typeof(shopcontrol).GetField("USE" + item);
            field.SetValue(s, Press("USE" + item, () => s.whouse(number), interactable: false).GetComponent<Button>());
        }
        // USEball has no field of its own; it is always pressable and passes 10 to whouse.
        Press("USEball", () => s.whouse(10));
        Press("back", s.back);
        Press("freecoin", s.freecoin);
    }

    static void Freecoin()
    {
        var f = Obj("freecoin").AddComponent<freecoincontrol>();
        f.cointext = Label("cointext", "0");
        f.timetext = Label("timetext", "--:--");
        f.waitTxt = Label("waitTxt", "Wait for the next free coin");
        // The reward button starts out not interactable; Tap refuses it until a script enables it.
        f.rewardbutton = Press("reward", f.RewardButton2, interactable: false).GetComponent<Button>();
        Press("back", f.back);
    }

    static void Leaderboard()
    {
        var l = Obj("leaderboard").AddComponent<gpservicelogin>();
        l.leaderboard = "classic";
        l.loginbutton = Press("login", l.LogIn);
        l.showbutton = Press("show", l.OnShowLeaderBoard);
        Press("back", l.back);
        // The fail text is inactive at first, so Show lists it only once a script activates it.
        l.failtext = Label("failtext", "Log in to see the leaderboard", active: false).gameObject;
    }

    static void Level()
    {
        // The tag MainCamera is what Camera.main looks up. z = -10 puts the camera behind the
        // scene.
        var cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        var move = cam.AddComponent<cameramove>();
        // The points below are children of the camera, so they move with it: with the camera at y
        // 20, uppoint is at 27, campos at 23, downpoint at 14 and Finish at 13.
        var up = Obj("uppoint", parent: cam, y: 7);
        var campos = Obj("campos", parent: cam, y: 3);
        var finish = Obj("Finish", tag: "Finish", parent: cam, y: -7);
        finish.AddComponent<destroy>();
        finish.AddComponent<Collider2D>();
        // Tags and colliders let the host's hit and touch commands find these points by tag and
        // hand their collider to the other side.
        var down = Obj("downpoint", tag: "downpoint", parent: cam, y: -6);
        down.AddComponent<Collider2D>();

        var player = Drawn("ball", tag: "ball");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        // A second, disabled collider is added after the first; GetComponent<Collider2D> keeps the
        // order components were added in, so it returns the first, enabled one, even though
        // BoxCollider2D is also a Collider2D.
        player.AddComponent<BoxCollider2D>().enabled = false;
        player.AddComponent<AudioSource>();
        // Two audio sources; GetComponents returns them in this order.
        player.AddComponent<AudioSource>();
        var b = player.AddComponent<ball>();
        var life = player.AddComponent<lifeandrestart>();
        // Thirteen skins built from this list; index 0 is the sprite named "ball".
        b.skins = "ball orange red yellow blue fire ice lemon mandarin secret balata glob nasa".Split(' ').Select(Art).ToArray();
        b.fire = Drawn("fire", false, parent: player);
        b.ice = Drawn("ice", false, parent: player);
        // The ball and the life script share the same campos object, which moves with the camera.
        b.campos = life.campos = campos;
        move.ball = player.transform;
        Obj("Walls", tag: "Walls");

        // The wall template is tagged "wall" and gets its collider and wallcontrol after leaving
        // the scene; clones carry all three.
        var wall = Template(Drawn("wall", tag: "wall"));
        wall.AddComponent<Collider2D>();
        var crack = wall.AddComponent<wallcontrol>();
        crack.broken = new[] { Art("cracked"), Art("broken") };
        crack.brokenfx = Template(Drawn("brokenfx"));
        life.wallscript = Obj("wallscript");
        // The wall spawner holds the template; life keeps the spawner's object.
        life.wallscript.AddComponent<wallspawn>().wall = wall;

        var spawner = Obj("spawner");
        var rocks = spawner.AddComponent<asteroidspawn>();
        rocks.uppoint = up;
        // Each spawner gets the same uppoint, which moves with the camera.
        rocks.asteroid = Template(Drawn("asteroid", tag: "asteroid"));
        rocks.asteroid.AddComponent<asteroid>();
        rocks.asteroid.AddComponent<PointEffector2D>();
        rocks.asteroid.AddComponent<Collider2D>();
        var money = spawner.AddComponent<coins>();
        money.uppoint = up;
        money.coin = Template(Drawn("coin", tag: "coin"));
        money.coin.AddComponent<Collider2D>();
        var air = spawner.AddComponent<winspawn>();
        air.uppoint = up;
        air.windobject = Template(Obj("wind"));
        air.windobject.AddComponent<wind>();
        air.windobject.AddComponent<Collider2D>();

        var sky = Drawn("sky").AddComponent<clspawn>();
        sky.cam = cam;
        sky.uppoint = up;
        sky.cloud = Template(Drawn("cloud", tag: "cloud"));
        sky.cloud.AddComponent<Collider2D>();
        sky.cloud.AddComponent<cloudrandom>().clouds = new[] { Art("cloud1"), Art("cloud2"), Art("cloud3") };
        // The objects this builds start inactive, 2 units above the camera and 1 unit to the left
        // or right. With gravityScale 0 the body adds no fall of its own, and as children of the
        // camera they move with it.
        GameObject Space(string name, float x)
        {
            var s = Drawn(name, false, parent: cam, y: 2);
            s.transform.position += new Vector3(x, 0);
            s.AddComponent<Rigidbody2D>().gravityScale = 0;
            s.AddComponent<Collider2D>();
            var fall = s.AddComponent<FadeInFaller>();
            fall.uppoint = up;
            fall.downpoint = down;
            return s;
        }
        sky.spc1 = Space("spc1", -1);
        sky.spc2 = Space("spc2", 1);

        // HUD labels are plain objects with no parent, so they stay put while the camera moves;
        // lifesec, pausetxt and highscore start disabled and are hidden from Show.
        b.cointext = Label("cointext", "0");
        move.scoretext = Label("scoretext", "0");
        life.lifesec = Label("lifesec", "3", false);
        life.pausetxt = Label("pausetxt", "PAUSED", false);
        life.highscore = Label("highscore", "", false);
        life.pause = Press("pause", life.gamePause);
        life.pausemenu = Drawn("pausemenu", false);
        // The restart, replay and menu buttons start inactive; tap reports them as hidden until a
        // script shows them.
        life.restartbutton = Press("restart", life.restart, false);
        life.replaybutton = Press("replay", life.replay, false);
        life.menuback = Press("menu", life.backMenu, false);
    }
}
