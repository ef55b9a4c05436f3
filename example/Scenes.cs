/*
 * Builds every scene and prefab in code as trees of plain objects. Register stores builder
 * delegates in Engine.Scenes under indices 0 to 2 and in Engine.Prefabs under resource paths. Each
 * builder makes its objects with Node, adds behaviours and sets the fields it wires by hand. Fill
 * then gives each serialized object field that is still null a child named after it, shaped by
 * spec strings, and Make builds that child. Because Fill skips fields that are already set,
 * hand-wired fields are assigned before Fill runs on the same behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs that Unity would load, built as plain objects: the objects the scripts
/// look up by name, the project's behaviours on them, and their serialized fields filled with
/// placeholder UI objects. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public const int CarCount = 9;
    /// <summary>
    /// One car prefab is registered for each index below CarCount and one terrain for each index
    /// below LevelCount, so the paths run from Car0 to Car8 and from TerrainLevel0 to
    /// TerrainLevel115.
    /// </summary>
    public const int LevelCount = 116;

    public static void Register()
    {
        Engine.Scenes[0] = StartScene;
        Engine.Scenes[1] = MenuScene;
        Engine.Scenes[2] = LevelScene;
        for (int i = 0; i < CarCount; i++)
        {
            // Each lambda needs its own copy. A for loop has a single variable, so capturing i
            // directly would make every factory see its final value, which is 9 for the cars.
            int car = i;
            Engine.Prefabs["Prefabs/Car/Car" + car] = () => Car(car);
        }
        for (int i = 0; i < LevelCount; i++)
        {
            int level = i;
            Engine.Prefabs["Prefabs/TerrainLevelNEW/TerrainLevel" + level] = () => Terrain(level);
        }
        Engine.Prefabs["Prefabs/Animation/GetAnimation"] = () => Prefab<GetAnimation>("GetAnimation");
        Engine.Prefabs["Prefabs/Animation/GetResAnim"] = () => Prefab<GetResAnim>("GetResAnim");
        Engine.Prefabs["Prefabs/Animation/MapLockAnimation"] = () => Node("MapLockAnimation");
        Engine.Prefabs["Prefabs/OBJ/Coin"] = () => Pickup("Coin", ScoreType.Coin, 50);
        Engine.Prefabs["Prefabs/OBJ/Fuel"] = () => Pickup("Fuel", ScoreType.Fuel, 0);
        Engine.Prefabs["Prefabs/OBJ/AchievePre"] = () => Prefab<AchievePreUI>("AchievePre", "cups:3", "btn_get+Button");
    }

    static void StartScene()
    {
        GameObject game = Node("Game");
        // Game reads Sound, StaticData, Timer and ObjectPool with GetComponent on its own object,
        // so all four must sit on this same object.
        game.AddComponent<Game>();
        game.AddComponent<Sound>();
        game.AddComponent<StaticData>();
        game.AddComponent<Timer>();
        game.AddComponent<ObjectPool>();

        Fill(Node("UILoading").AddComponent<UILoading>(), "-tips");

        StartUI start = Node("StartUI").AddComponent<StartUI>();
        // The Play child's click calls GotoSelect, so the host command "press StartUI/Play"
        // reaches it.
        Node("Play", start.transform).AddComponent<Button>().onClick.AddListener(start.GotoSelect);
    }

    static void MenuScene()
    {
        MenuTools tools = Node("MenuTools").AddComponent<MenuTools>();
        tools.startScore = 10000;
        Fill(tools, "giftIcon+Button", "-carGiftPlane", "btn_getGift+Button", "-btn_freeCions", "-tips", "-tips_gift", "-tips_upgrade");

        Fill(Screen<Pause>(tools, "SettingsMenu"));
        Fill(Screen<UISign>(tools, "Sign"), "btn_Sign:7", "img_SignsOk:7");
        MapSelect maps = Screen<MapSelect>(tools, "MapSelect");
        // This is assigned before Fill, so Fill finds the field set and leaves the five list items
        // in place.
        maps.ItemType_obj = List(maps.transform, "MapList", ScrollType.Map, 5, "ItemType_obj");
        Fill(maps, "Locks:5");

        UILevelSelect levels = Screen<UILevelSelect>(tools, "LevelSelect");
        // The level item prefab is a LevelPreUI with three star children and a Button; "LvItems:0"
        // then makes an empty array.
        levels.LevelPre = Engine.MakeAsset(() => Prefab<LevelPreUI>("LevelPre", "star:3").AddComponent<Button>().gameObject);
        Fill(levels, "LvItems:0");

        UICarSelect cars = Screen<UICarSelect>(tools, "CarSelect");
        cars.CarItems = List(cars.transform, "CarList", ScrollType.Car, CarCount, "CarItems");
        Fill(cars, "Locks:" + CarCount, "-shopPlane");
        Fill(Screen<Upgrade>(tools, "Upgrade"), "upgradeBtns:4", "slider_Lv:4", "icon_Fuel+Button", "icon_Torque+Button",
            "icon_Wheel+Button", "icon_Suspension+Button", "-UpgradePlane", "-shopPlane");

        UIShop shop = Screen<UIShop>(tools, "ShopUI");
        shop.buyItem = Engine.MakeAsset(() => Prefab<BuyItem>("BuyItem", "Btn_Buy+Button"));
        Fill(shop, "-TipsPlane");

        Fill(Screen<UIAchievement>(tools, "UIAchievement"));
    }

    static void LevelScene()
    {
        GameObject canvas = Node("Canvas");
        LevelCanvas level = canvas.AddComponent<LevelCanvas>();
        canvas.AddComponent<CarInput>();
        // StartPoint and Terrain are separate roots. They are assigned before Fill, so Fill leaves
        // them alone.
        level.StartPoint = Node("StartPoint").transform;
        level.TerrainLevelGird = Node("Terrain").transform;
        // bg1 and bg2 each get two children with a SpriteRenderer, and the panels and guides
        // marked '-' start hidden.
        Fill(level, "cloud+SpriteRenderer", "skybox+SpriteRenderer", "bg1:2+SpriteRenderer", "bg2:2+SpriteRenderer",
            "-coinAwardedBox", "-guide", "-resurgencePlane", "-facePlane", "-btn_free", "-HandGuide", "-img_FuelLow");

        Fill(Node("Pause_Menu", canvas.transform, false).AddComponent<Pause>());
        Fill(Node("Win_Menu", canvas.transform, false).AddComponent<UIWin>(), "stars:3");
        Fill(Node("Lost_Menu", canvas.transform, false).AddComponent<UILost>());

        GameObject camera = Node("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<SmoothFollow2D>();
    }

    // A car: a root whose first child is the body; the wheels and the head are colliders.
    static GameObject Car(int index)
    {
        GameObject root = Node("Car" + index);
        // Body is created first, so it is the root's first child; the wheels are added later as
        // its siblings.
        GameObject body = Node("Body", root.transform);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        NewCarController car = body.AddComponent<NewCarController>();
        car.CarID = index;
        // Odd indices are dual drive: Car3 is, Car4 is not, and Car0 is single drive.
        car.IsDualDrive = index % 2 == 1;
        car.WheelJoints = new[] { body.AddComponent<WheelJoint2D>(), body.AddComponent<WheelJoint2D>() };
        car.centerOfMass = Node("CenterOfMass", body.transform).transform;
        // GroundCollision tells the head apart by its object name "Head" and sends E_GameLost when
        // it touches the ground during play.
        Node("Head", body.transform).AddComponent<Collider2D>();

        PhysicsMaterial2D material = new PhysicsMaterial2D();
        car.wheelAttribute = new CircleCollider2D[2];
        ParticleSystem[] particles = new ParticleSystem[2];
        string[] sides = { "L", "R" };
        for (int i = 0; i < 2; i++)
        {
            GameObject wheel = Node("Wheel" + sides[i], root.transform);
            // Index 0 is the left wheel at (-1, -1) and index 1 the right wheel at (1, -1).
            // GroundCollision compares colliders with wheelAttribute[0] and [1] in that order.
            wheel.transform.localPosition = new Vector3(i == 0 ? -1 : 1, -1, 0);
            car.wheelAttribute[i] = wheel.AddComponent<CircleCollider2D>();
            car.wheelAttribute[i].sharedMaterial = material;
            particles[i] = Node("Particle" + sides[i], wheel.transform).AddComponent<ParticleSystem>();
        }
        car.wheelParticleL = particles[0];
        car.wheelParticleR = particles[1];
        car.particlePositionL = particles[0].transform;
        car.particlePositionR = particles[1].transform;
        return root;
    }

    // A terrain: the ground and, on the same object, its finish trigger.
    static GameObject Terrain(int index)
    {
        GameObject terrain = Node("TerrainLevel" + index);
        // GroundCollision sits on the same object as the Collider2D, so its collision and trigger
        // callbacks come from this terrain. PickupPlacer adds the pool's pickups as children in
        // Start.
        terrain.AddComponent<GroundCollision>();
        terrain.AddComponent<Collider2D>();
        terrain.AddComponent<PickupPlacer>();
        return terrain;
    }

    static GameObject Pickup(string name, ScoreType type, int value)
    {
        GameObject pickup = Node(name);
        // Pickups are triggers, so cars pass through them and get trigger callbacks instead of
        // collision callbacks.
        pickup.AddComponent<Collider2D>().isTrigger = true;
        ScoreItem item = pickup.AddComponent<ScoreItem>();
        item.Type = type;
        item.Value = value;
        return pickup;
    }

    // A scroll list moved by buttons, over items that are buttons.
    static GameObject[] List(Transform parent, string name, ScrollType type, int count, string item)
    {
        ButtonScrollRect list = Node(name, parent).AddComponent<ButtonScrollRect>();
        list.Type = type;
        list.scrollRect = list.gameObject.AddComponent<ScrollRect>();
        list.scrollRect.content = Node("Content", list.transform).transform;
        // Items are named after the item and its index (CarItems0 to CarItems8 for cars), are
        // active, and carry an Image and a Button. They are children of the content, which
        // ButtonScrollRect counts to limit its moves.
        return Enumerable.Range(0, count).Select(i => Make(typeof(GameObject), item + i, list.scrollRect.content, false, new[] { "Button" }))
            .Cast<GameObject>().ToArray();
    }

    static T Screen<T>(MenuTools tools, string name) where T : MonoBehaviour
    {
        return Node(name, tools.transform, false).AddComponent<T>();
    }

    static GameObject Prefab<T>(string name, params string[] specs) where T : MonoBehaviour
    {
        GameObject go = Node(name);
        go.AddComponent<Image>();
        Fill(go.AddComponent<T>(), specs);
        return go;
    }

    public static GameObject Node(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Fills each serialized object field still empty with a child named after it. A spec names a
    /// field: "-name" starts it hidden, "name:N" makes an array of N, "name+Button" adds that
    /// component. A plain GameObject gets an Image, as a UI object has.
    /// </summary>
    public static void Fill(MonoBehaviour target, params string[] specs)
    {
        // The walk goes from the concrete type up to, but not including, MonoBehaviour, with
        // DeclaredOnly at each level. Each field of the behaviour's own classes is visited once,
        // and engine fields are skipped.
        for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                // Skipped are fields that are not serialized, fields marked HideInInspector,
                // fields whose type or element type is not a UnityEngine.Object, and fields
                // already set.
                if (!serialized || field.IsDefined(typeof(HideInInspector)) || !typeof(UnityEngine.Object).IsAssignableFrom(type)
                    || field.GetValue(target) != null)
                    continue;
                // A spec matches after the '-' is stripped and the rest is cut at ':' or '+':
                // "-tips_gift" names tips_gift, and "bg1:2+SpriteRenderer" names bg1. With no
                // match, the bare field name is used, which gives a visible child with no extras.
                string spec = specs.FirstOrDefault(s => s.TrimStart('-').Split(':', '+')[0] == field.Name) ?? field.Name;
                bool hidden = spec.StartsWith("-");
                string[] extras = spec.Split('+').Skip(1).ToArray();
                if (field.FieldType.IsArray)
                {
                    // The count comes from the spec, so every array field is given a ':N' spec:
                    // "bg1:2+SpriteRenderer" splits to "2+SpriteRenderer" and then to 2.
                    int count = int.Parse(spec.Split(':')[1].Split('+')[0]);
                    Array items = Array.CreateInstance(type, count);
                    for (int i = 0; i < count; i++)
                        items.SetValue(Make(type, field.Name + i, target.transform, hidden, extras), i);
                    field.SetValue(target, items);
                }
                else
                {
                    field.SetValue(target, Make(type, field.Name, target.transform, hidden, extras));
                }
            }
        }
    }

    static UnityEngine.Object Make(Type type, string name, Transform parent, bool hidden, string[] extras)
    {
        GameObject go = Node(name, parent, !hidden);
        if (type == typeof(GameObject) || type == typeof(Button))
            go.AddComponent<Image>();
        foreach (string extra in extras)
            go.AddComponent(typeof(Button).Assembly.GetType("UnityEngine.UI." + extra) ?? typeof(Button).Assembly.GetType("UnityEngine." + extra));
        if (type == typeof(GameObject))
            return go;
        if (type == typeof(Transform))
            return go.transform;
        // A component that is already there, such as a Button added as an extra, is reused rather
        // than added twice.
        return go.GetComponent(type) ?? go.AddComponent(type);
    }
}
