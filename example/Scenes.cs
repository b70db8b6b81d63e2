// The game's scenes, built in code as the Unity editor would have saved them; the art is blank
// placeholder sprites named after their fields.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The parent is set while the object is still at the origin, so x and y end up relative to the
    /// parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component, new() =>
        Make(name, parent, x, y).AddComponent<T>();

    /// <summary>Fills a script's unset public fields with child objects, components and sprites named after the field.</summary>
    static T Fill<T>(T script) where T : Component
    {
        // Only public fields that are still null get filled, so fields set before Fill are kept
        // and struct fields never match. A Sprite field gets a sprite named after the field; a
        // GameObject, Transform or other component field gets a new child of that name, with the
        // component added through reflection. Fields of other types stay null.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
        {
            Type type = f.FieldType;
            if (type == typeof(Sprite)) f.SetValue(script, new Sprite(f.Name));
            else if (type == typeof(GameObject)) f.SetValue(script, Make(f.Name, script.transform));
            else if (type == typeof(Transform)) f.SetValue(script, Make(f.Name, script.transform).transform);
            else if (typeof(Component).IsAssignableFrom(type))
                f.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Make(f.Name, script.transform), null));
        }
        return script;
    }

    public static void MainMenu()
    {
        Add<SplashUpDown>("Splash");
        // Fill makes CamSize, ShowAds and PanelDayBonus as children of the menu; the two panels
        // start hidden.
        MainMenuUI menu = Fill(Add<MainMenuUI>("MainMenu"));
        menu.CamSize.value = 5;
        menu.ShowAds.SetActive(false);
        menu.PanelDayBonus.SetActive(false);
    }

    public static void Level()
    {
        PlaySide("LVL1", Make("Canvas").transform);
        Turret(Add<Turel>("Turel", null, 10, 1), "Bullet");
        Turret(Add<TurelGun>("TurelGun", null, -10, 2), "GunBullet");
        GameObject tnt = Make("TNT", null, 5, -0.5f);
        tnt.AddComponent<BoxCollider2D>();
        Explosive(tnt);
        PorshenControll piston = Add<PorshenControll>("Piston", null, -5, -1);
        // Porshen sits one unit above the piston, at world (-5, 0).
        piston.Porshen = Make("Porshen", piston.transform, 0, 1);
        piston.Porshen.AddComponent<BoxCollider2D>();
        PorshenLine line = piston.Porshen.AddComponent<PorshenLine>();
        line.Line = piston.Porshen.AddComponent<LineRenderer>();
        line.Parent = piston.transform;
    }

    /// <summary>
    /// Two cameras are tagged MainCamera: Camera.main takes the first active one in scene order,
    /// which is GameCamera, made earlier in PlaySide, until it is deactivated. Host's screen
    /// coordinates follow that same camera.
    /// </summary>
    public static void Redactor()
    {
        GameObject gameCanvas = Make("GameCanvas");
        GameObject gameCamera = PlaySide("Redactor", gameCanvas.transform);
        GameObject editorCamera = Make("RedactorCamera", null, 20, 0);
        editorCamera.tag = "MainCamera";
        editorCamera.AddComponent<Camera>();
        GameObject canvas = Make("RedactorCanvas");
        RedactorController controller = Add<RedactorController>("Redactor");
        controller.RedactorCamera = editorCamera;
        controller.RedactorCanvas = canvas;
        controller.GameCamera = gameCamera;
        controller.GameCanvas = gameCanvas;
        controller.PanelDelAll = Make("PanelDelAll", canvas.transform);
        controller.PanelDelOne = Make("PanelDelOne", canvas.transform);
        controller.PanelTutorial = Make("PanelTutorial", canvas.transform);
        controller.ImgObj = Make("ImgObj", controller.PanelDelOne.transform);
        controller.ImgObj.AddComponent<Image>();
        Fill(Add<UIRedactor>("UIRedactor", canvas.transform));
        RedactorPanelCells cells = Add<RedactorPanelCells>("Cells", canvas.transform);
        cells.Cells = Enumerable.Range(0, 7).Select(i => Add<Image>("Cell" + i, canvas.transform).gameObject).ToArray();
        // The catalogue objects stay ordinary active objects of the scene, so Find and Show see
        // them.
        GameObject box = Make("RedBox");
        box.AddComponent<Rigidbody2D>();
        GameObject tnt = Make("RedTNT");
        Explosive(tnt);
        Turel turel = Add<Turel>("RedTurel");
        Turret(turel, "Bullet");
        // RedBox is the only prefab with a Rigidbody2D, so only its RedactorObject gets isDynamic
        // set to true.
        cells.Prefabs = new[] { Placeable(box), Placeable(tnt), Placeable(turel.gameObject) };
        // Obj follows Prefabs index for index, each entry being the sprite named after its prefab.
        cells.Obj = cells.Prefabs.Select(p => p.GetComponent<SpriteRenderer>().sprite).ToArray();
        Add<SaverLoader>("SaverLoader");
    }

    /// <summary>What a level and the Redactor's play side share; returns the game camera.</summary>
    static GameObject PlaySide(string level, Transform canvas)
    {
        // Objects are created in this order, which is also the scene order that Find and
        // Camera.main search.
        Add<SplashUpDown>("Splash");
        Resources.Register(Make("Blood"));
        // The ground spans x from -20 to 20 and y from -1.25 to -0.75.
        Add<BoxCollider2D>("Ground", null, 0, -1).size = new Vector2(40, 0.5f);
        // Box starts far below the ground; Host.Hit uses it as the body thrown at a target.
        GameObject box = Make("Box", null, 0, -10);
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<BoxCollider2D>();
        GameObject body = Stickman();
        GameObject camera = Make("GameCamera", null, 0, 1);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The stickman is built first so the camera can follow its body, UPBody.
        camera.AddComponent<Camera2DFollow>().target = body.transform;
        UIControllerGame ui = Fill(Add<UIControllerGame>("UI", canvas));
        ui.LVLName = level;
        // The Text is added after Fill, which left CountDown a bare child object.
        ui.CountDown.AddComponent<Text>();
        ui.CountDown.SetActive(false);
        Add<PoseButton>("PoseButton", canvas);
        Fill(Add<FXPL>("FXPL"));
        Add<NewRecord>("NewRecord").Salut = Enumerable.Range(1, 3).Select(i => Resources.Register(Make("Firework" + i)).transform).ToArray();
        Add<Parallaax>("Background").speed = 2;
        return camera;
    }

    /// <summary>Six parts; returns the body, which the camera follows.</summary>
    static GameObject Stickman()
    {
        GameObject root = Make("Stickman");
        // Each entry gives the object name, the StickmanPart flag set to true on it, and its
        // offset from the root.
        foreach (var (name, flag, x, y) in new[] { ("Head", "isHead", 0f, 2f), ("UPBody", "isBody", 0f, 1f), ("Hend1", "isHend1", -0.6f, 1f),
            ("Hend2", "isHend2", 0.6f, 1f), ("Leg1", "isLeg1", -0.3f, 0f), ("Leg2", "isLeg2", 0.3f, 0f) })
        {
            GameObject part = Make(name, root.transform, x, y);
            // Only the head is tagged Player; the other five parts are tagged Parts.
            part.tag = name == "Head" ? "Player" : "Parts";
            // Fill runs first so script.Normal is a sprite named Normal before the renderer takes
            // it.
            StickmanPart script = Fill(part.AddComponent<StickmanPart>());
            typeof(StickmanPart).GetField(flag).SetValue(script, true);
            part.AddComponent<SpriteRenderer>().sprite = script.Normal;
            part.AddComponent<Rigidbody2D>();
            part.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
            // Every part except UPBody gets a hinge; no joint target is set here.
            if (name != "UPBody") part.AddComponent<HingeJoint2D>();
        }
        // Ended objects leave the scene before a build, so the only UPBody found is this
        // stickman's.
        return Host.Find("UPBody");
    }

    /// <summary>A Turel or TurelGun whose sight line runs from 1 to 20 units from its Spawn: Turel's
    /// backward, TurelGun's forward.</summary>
    static void Turret(dynamic turret, string bullet)
    {
        // The bullet is set before Fill so Fill keeps it; dynamic makes Fill's T the runtime type,
        // Turel or TurelGun, so that type's fields are filled.
        turret.bullet = Resources.Register(Make(bullet)).transform;
        Fill(turret);
        turret.MaxShoot = 3;
        turret.timeMax = 0.5f;
        turret.StartCast = 1;
        turret.EndCast = 20;
    }

    static void Explosive(GameObject tnt) =>
        tnt.AddComponent<TNT>().Explosive = Resources.Register(Make("Explosion"));

    /// <summary>An editor catalogue prefab, kept in Resources under its name.</summary>
    static GameObject Placeable(GameObject prefab)
    {
        prefab.tag = "RedObj";
        prefab.AddComponent<BoxCollider2D>();
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite(prefab.name);
        Fill(prefab.AddComponent<RedactorObject>()).isDynamic = prefab.GetComponent<Rigidbody2D>() != null;
        // MyName is the prefab's name, the same name its sprite carries.
        prefab.AddComponent<SavableObj>().MyName = prefab.name;
        return Resources.Register(prefab);
    }
}
