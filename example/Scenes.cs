// The menu and game scenes and the prefabs that the Unity editor would hold for this game, built in
// code, with the inspector values that the scripts' defaults and comments suggest.
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Scenes
{
    /// <summary>
    /// Read by Menu each time the menu scene is built, which makes that many Lobby objects,
    /// numbered from 1.
    /// </summary>
    public static int lobbyPlayers = 2;
    /// <summary>
    /// The five mech prefabs; index i holds Mech i+1, with speeds[i] and shots[i] from MakePrefabs.
    /// </summary>
    public static GameObject[] mechs;
    public static GameObject pilot;
    public static GameObject popupPrefab;
    /// <summary>
    /// Set each time the game scene is built; Program.Hit calls create on it.
    /// </summary>
    public static DammagePopUp popup;

    // A fresh launch of the player: prefabs made, the menu (0) and the game (1) registered, the menu loaded.
    public static void Boot(int players)
    {
        lobbyPlayers = players;
        mainMenu.resetmenuLists();
        mainMenu.mapChoice = 0;
        // The prefabs must exist before Engine.Boot loads the menu; because they are prefabs, they
        // stay out of the scene and survive its loads.
        MakePrefabs();
        Engine.Boot(Menu, Game);
    }

    static void Menu()
    {
        new GameObject("Menu").AddComponent<mainMenu>();
        for (int i = 1; i <= lobbyPlayers; i++)
        {
            GameObject lobby = new GameObject("Lobby" + i);
            lobby.tag = "LobyPLayer";
            lobby.AddComponent<LobyPlayer>();
        }
    }

    static void Game()
    {
        GameObject map1 = new GameObject("Map1");
        GameObject map2 = new GameObject("Map2");
        // Four top-level spawn points at x -8, -3, 3 and 8, on y 0.
        float[] spawns = { -8f, -3f, 3f, 8f };
        foreach (float x in spawns)
        {
            Child(null, "SpawnPoint", x, 0f).tag = "SpawnPoint";
        }
        GameObject bar = new GameObject("PowerBar");
        bar.tag = "PowerBar";
        ui screen = bar.AddComponent<ui>();
        screen.angleDisplay = Child(bar, "Angle", 0f, 0f).AddComponent<Text>();
        screen.lastAngleDisplay = Child(bar, "LastAngle", 0f, 0f).AddComponent<Text>();
        screen.slider = Child(bar, "Power", 0f, 0f).AddComponent<Slider>();
        screen.Lastshotslider = Child(bar, "LastShot", 0f, 0f).AddComponent<Slider>();

        GameObject timer = new GameObject("TurnTimer");
        timer.tag = "TurnTimer";
        // Built inactive: Engine.Step neither starts nor updates its behaviours and
        // FindObjectsOfType skips it, so Program prints 'game | starting' while it stays inactive;
        // its TurnTime child is inactive with it.
        timer.SetActive(false);
        TurnTimer turns = timer.AddComponent<TurnTimer>();
        turns.TurnTime = Child(timer, "TurnTime", 0f, 0f).AddComponent<Text>();
        turns.Ui = screen;
        turns.timeDelayfordmgSet = 1f;

        GameObject cam = Child(null, "Main Camera", 0f, 0f);
        cam.tag = "MainCamera";
        // Inactive like the timer, so Camera.main is null while it stays inactive.
        cam.SetActive(false);
        // With no parent this is its world position, at z -10, away from the z = 0 plane where the
        // other objects are placed.
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.AddComponent<Camera>();
        turns.MainCamera = cam;
        turns.camControll = cam.AddComponent<CameraController>();
        turns.camControll.turnTimer = turns;

        SpawnPlayer spawner = new GameObject("SpawnPlayer").AddComponent<SpawnPlayer>();
        // The menu scene's objects are destroyed when this scene loads, so a new mainMenu is made
        // here on a second object named Menu; the menu values that Program prints are static and
        // carry over.
        spawner.amtPlayers = new GameObject("Menu").AddComponent<mainMenu>();
        spawner.Mech1 = mechs[0];
        spawner.Mech2 = mechs[1];
        spawner.Mech3 = mechs[2];
        spawner.Mech4 = mechs[3];
        spawner.Mech5 = mechs[4];
        spawner.Charter = pilot;
        spawner.turntimer = timer;
        spawner.Camera = cam;
        spawner.Map1 = map1;
        spawner.Map2 = map2;

        // The one that the code dealing damage calls; it makes copies of the popup prefab.
        popup = new GameObject("DamagePopUps").AddComponent<DammagePopUp>();
        // The popup's copies are made from this prefab's transform.
        popup.dammagepopup = popupPrefab.transform;
    }

    static void MakePrefabs()
    {
        GameObject shot1 = Shot("shot1");
        GameObject shot2 = Shot("shot2");
        GameObject super = Shot("ShotSuper");
        // One entry per mech, e.g. Mech3 gets speed 2 and 3 shots, and Mech4 gets speed 5 and 1
        // shot.
        float[] speeds = { 3f, 4f, 2f, 5f, 3f };
        int[] shots = { 1, 1, 3, 1, 2 };
        mechs = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            mechs[i] = Mech("Mech" + (i + 1), speeds[i], shots[i], shot1, shot2, super);
        }
        pilot = new GameObject("Charter");
        pilot.AddComponent<Charter>();
        Engine.Prefab(pilot);
        popupPrefab = new GameObject("DammagePopUp");
        popupPrefab.AddComponent<DammagePopUp>().textMesh = popupPrefab.AddComponent<TextMeshPro>();
        Engine.Prefab(popupPrefab);
    }

    static GameObject Shot(string name)
    {
        GameObject shot = new GameObject(name);
        shot.tag = "Projectile";
        // A shot weighs twenty times as much as a mech (1000), so the same force speeds it up a
        // twentieth as much.
        shot.AddComponent<Rigidbody2D>().mass = 20000f;
        Engine.Prefab(shot);
        return shot;
    }

    // A mech with its turn arrow, pilot's seat, down point, fire point, aim indicator and a point straight ahead.
    static GameObject Mech(string name, float speed, int shots, GameObject shot1, GameObject shot2, GameObject super)
    {
        GameObject mech = new GameObject(name);
        mech.tag = "Player";
        Rigidbody2D body = mech.AddComponent<Rigidbody2D>();
        body.mass = 1000f;
        // The offsets are local to the mech at the origin: the arrow is 2 above, the seat 1 above
        // and the down point 1 below; the fire point is at (0.5, 0.5), and the aim indicator and
        // the point ahead are both 1 further right, at (1.5, 0.5).
        GameObject arrow = Child(mech, "TurnArrow", 0f, 2f);
        // Hidden at first, so Show prints 'arrow hidden' while it stays inactive.
        arrow.SetActive(false);
        GameObject sit = Child(mech, "SitPos", 0f, 1f);
        GameObject down = Child(mech, "DownPoint", 0f, -1f);
        GameObject fire = Child(mech, "FirePoint", 0.5f, 0.5f);
        GameObject aim = Child(mech, "AimIndicator", 1.5f, 0.5f);
        GameObject ahead = Child(mech, "RefrencePoint", 1.5f, 0.5f);

        firePoint point = mech.AddComponent<firePoint>();
        point.firepoint = fire;
        point.aimIndicator = aim;
        Chartter2dController controller = mech.AddComponent<Chartter2dController>();
        controller.MovementSpeed = speed;
        controller.turnArrow = arrow;
        controller.firepoint = point;
        controller.shot1 = shot1;
        controller.shot2 = shot2;
        controller.ShotSuper = super;
        PowerBar power = mech.AddComponent<PowerBar>();
        power.FirePoint = point;
        power.firepoint = fire.transform;
        power.aimpoint = aim.transform;
        power.NumberOfShots = shots;
        power.lowPowerBuffer = 10f;
        power.Projectile = shot1.GetComponent<Rigidbody2D>();
        AntiTopple topple = mech.AddComponent<AntiTopple>();
        topple.downPoint = down.transform;
        topple.player = body;
        topple.firepoint = point;
        topple.antiToppleForce = 3f;
        mech.AddComponent<CharterPos>().SitPos = sit.transform;
        // The rotator sits on the aim indicator and is given the fire point as its target.
        DoRotateAround rotate = aim.AddComponent<DoRotateAround>();
        rotate.speed = 1f;
        rotate.target = fire.transform;
        rotate.firepoint = fire;
        rotate.pointfire = point;
        rotate.charter = controller;
        rotate.refrencePoint = ahead;
        // The whole hierarchy leaves the scene; a copy made with Instantiate gets references to
        // its own children.
        Engine.Prefab(mech);
        return mech;
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = new GameObject(name);
        if (parent != null)
        {
            // The parent setter keeps the world position, and the next line then sets the offset
            // from the parent.
            child.transform.parent = parent.transform;
        }
        child.transform.localPosition = new Vector3(x, y, 0f);
        return child;
    }
}
