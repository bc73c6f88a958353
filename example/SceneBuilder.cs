// The engine's part of the scene: builds in code what the scripts expect — the UI root
// with every layer and dialog, each widget a script reads (a child named after its field, with the
// field's component), the lists and prefabs, the managers and world objects — and wires the
// buttons as the scripts expect. The start program and the tests both build their scene here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SonicBloom.Koreo;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class SceneBuilder
{
    /// <summary>How many entries the lists hold that the scripts index (Type.field).</summary>
    static readonly Dictionary<string, int> listCounts = new Dictionary<string, int>
    {
        ["RewardDlg.yiling"] = 7, ["RewardDlg.current"] = 7, ["RewardDlg.notyet"] = 7,
        ["ResultLayer.keyList"] = 3, ["ResultLayer.starAnima"] = 3,
        ["GoalRunLayer._lose3List"] = 3, ["GoalRunLayer._lose5List"] = 5,
        ["GoalRunLayer.praiseList"] = 3, ["GoalRunLayer.praises"] = 3,
        ["HongbaoDlg.toggles"] = 2, ["OpenBoxDlg.OtherObj"] = 2, ["UIMgr.openBtnList"] = 2,
        ["PointLayer.pointSprites"] = 4, ["PointInfo.stars"] = 3,
        ["PeopleDlg.iconList1"] = 5, ["PeopleDlg.iconList2"] = 5,
        ["GameInfo.textureList"] = 5, ["GameInfo._bgList"] = 3, ["GameInfo.bgObjList"] = 3,
        ["UserData.ballInfoSprites"] = 30, ["RoadPool.NewRoadTexture"] = 7,
        ["SoundManager.clips"] = Enum.GetValues(typeof(Enums.SoundId)).Length,
    };

    /// <summary>The clips each Animation field plays (Type.field).</summary>
    static readonly Dictionary<string, string[]> clips = new Dictionary<string, string[]>
    {
        ["CheckLayer.endlessSuo"] = new[] { "mainJiesuo" }, ["CheckLayer.goalSuo"] = new[] { "mainJiesuo" },
        ["CheckLayer.jumpSuo"] = new[] { "mainJiesuo" }, ["CheckLayer.warSuo"] = new[] { "mainJiesuo" },
        ["PointInfo.jiesuoAnima"] = new[] { "jiesuoAnima" }, ["PeopleItem.jiesuoAnima"] = new[] { "LockImgAnim" },
        ["HongbaoDlg.anima"] = new[] { "hongbaoOutAnima", "hongbaoBackAnima" },
        ["ShowHongbaoDlg.anima"] = new[] { "hongbaoOutAnima", "hongbaoBackAnima" },
        ["GoalRunLayer.readyAnima"] = new[] { "readyAnima" }, ["GoalRunLayer.endlessR_Prop"] = new[] { "R_propAnima" },
        ["GoalRunLayer.R_teachAnima"] = new[] { "R_teachAnima" },
        ["ResultLayer.LoadResultAnima"] = new[] { "LoadResultAnima" }, ["ResultLayer.winAnima"] = new[] { "winAnima" },
        ["ResultLayer.loseAnima"] = new[] { "failedAnima" }, ["ResultLayer.BoxAnima"] = new[] { "BoxBtnAnima", "BoxBtnAnima1" },
        ["PeopleDlg.showPeopleAnima"] = Enumerable.Range(1, 5).Select(i => "People0Dance" + i).ToArray(),
    };

    /// <summary>Widgets whose object carries the name the script's switch asks for.</summary>
    static readonly Dictionary<string, string> objectNames = new Dictionary<string, string>
    {
        ["CheckLayer.hongbaoBtn"] = "HongbaoBtn", ["CheckLayer.hongbaoTipBtn"] = "TipBtn", ["GoalRunLayer.r_Btn"] = "R_Btn",
    };

    /// <summary>The buttons of each screen, by the names its script dispatches on (path under the screen).</summary>
    static readonly Dictionary<Type, string[]> buttons = new Dictionary<Type, string[]>
    {
        [typeof(MergeLayer)] = new[] { "CheckBtn", "RewardBtn" },
        [typeof(CheckLayer)] = new[] { "EndlessGameBtn/AdBtn1", "GoalGameBtn/AdBtn2", "JumpGameBtn/AdBtn3", "WarGameBtn/AdBtn4",
            "ReturnMergeBtn", "CheckPointBtn", "GoalGameBtn", "EndlessGameBtn", "JumpGameBtn", "WarGameBtn", "StartShootBtn", "R_propBtn",
            "PeopleBtn", "TailBtn", "XinBtn", "SkillAdBtn", "HongbaoBtn", "TipBtn" },
        [typeof(PointLayer)] = new[] { "ReturnBtn" },
        [typeof(GoalRunLayer)] = new[] { "PauseBtn", "PauseUI/GoOnBtn", "PauseUI/ReturnBtn", "R_Btn", "GoalTeachUI/CloseTeachBtn" },
        [typeof(ResultLayer)] = new[] { "BtnList/GetBtn", "BtnList/DoubleGetBtn", "ReturnMainBtn", "AgainBtn" },
        [typeof(RewardDlg)] = new[] { "GetBtn/GetReward", "GetBtn/GetMoney", "GetBtn/WatchGet", "Close" },
        [typeof(PeopleDlg)] = new[] { "PeopleBtn", "AnimaBtn", "ClosePeopleBtn" },
        [typeof(HongbaoDlg)] = new[] { "CloseBtn", "GetBtn", "GetTip/YesBtn" },
        [typeof(ShowHongbaoDlg)] = new[] { "CloseBtn", "TipBtn", "Show1/OpenBtn", "Show2/GetBtn" },
        [typeof(OpenBoxDlg)] = new[] { "GetBtn" },
        [typeof(ExitDlg)] = new[] { "ExitBtn", "CloseBtn" },
    };

    /// <summary>Dialogs with no script of their own for the close button: it hides the dialog.</summary>
    static readonly Dictionary<Type, Action> closers = new Dictionary<Type, Action>
    {
        [typeof(RankDlg)] = () => UIMgr.Instance.HideDlg<RankDlg>(),
        [typeof(SkinDlg)] = () => UIMgr.Instance.HideDlg<SkinDlg>(),
    };

    /// <summary>Widgets that sit inside a panel of their screen, so they show and hide with it: panel, then its widgets.</summary>
    static readonly Dictionary<Type, string[][]> panels = new Dictionary<Type, string[][]>
    {
        [typeof(GoalRunLayer)] = new[]
        {
            new[] { "endlessGameUI", "sliderValue", "qiu", "endlessScore", "endlessMaxShow" },
            new[] { "goalGameUI", "T_slider", "Lose3", "Lose5" }, new[] { "Lose3", "_lose3List" }, new[] { "Lose5", "_lose5List" },
            new[] { "shootGameUI", "shootPraise" }, new[] { "shootPraise", "praises" }, new[] { "praiseAnima", "Praise" },
            new[] { "jumpInfoObj", "jumpAllNumT", "jumpNumT", "jumpPoint", "jump_Slider" },
        },
        [typeof(ResultLayer)] = new[]
        {
            new[] { "endlessUi", "text2", "endlessSuccess", "endlessFailed", "endlessCoinNum" },
            new[] { "Success", "Coin_Success", "Normal_Success" }, new[] { "Coin_Success", "coinNumT", "currentPoint" },
            new[] { "Normal_Success", "diaNumT", "normalPoint" }, new[] { "Failed", "failedShow" },
        },
        [typeof(MergeLayer)] = new[] { new[] { "dailyMaskTip", "dailyMaskNum" }, new[] { "achieveTip", "achieveNum" } },
        [typeof(HongbaoDlg)] = new[] { new[] { "GetTip", "Money" } },
        [typeof(ShowHongbaoDlg)] = new[] { new[] { "Show2", "currentMoney", "allMoney" } },
        [typeof(OpenBoxDlg)] = new[] { new[] { "R_obj", "propNum" } },
        [typeof(PeopleDlg)] = new[] { new[] { "PeopleInfo", "peopleParent" }, new[] { "AnimaInfo", "animaParent" } },
    };

    static readonly Type[] layers = { typeof(SplashLayer), typeof(MergeLayer), typeof(CheckLayer), typeof(PointLayer), typeof(MainLayer),
        typeof(MatchLayer), typeof(RunLayer), typeof(GoalRunLayer), typeof(ResultLayer) };
    static readonly Type[] dialogs = { typeof(ExitDlg), typeof(RankDlg), typeof(RewardDlg), typeof(PeopleDlg), typeof(HongbaoDlg),
        typeof(ShowHongbaoDlg), typeof(OpenBoxDlg), typeof(SkinDlg) };

    /// <summary>A fresh scene: the old one, its engine state and AppData are dropped; saves go to prefsPath.</summary>
    public static void Build(string prefsPath)
    {
        Host.ClearScene();
        PlayerPrefs.FilePath = prefsPath;
        AppData.Instance = new AppData();
        Host.Load(() =>
        {
            var managers = new GameObject("Managers");
            foreach (Type t in new[] { typeof(GameData), typeof(EventManager), typeof(App), typeof(SDKTool), typeof(Koreographer),
                typeof(ResourceManager), typeof(ConfigManager), typeof(LocalizationManager), typeof(SoundManager), typeof(UserData), typeof(GameInfo) })
            {
                Fill(Child(t.Name, managers.transform).AddComponent(t));
            }
            // The road pieces come with the first screen: their bundle is loaded synchronously.
            var resources = managers.GetComponentInChildren<ResourceManager>(true);
            ((List<string>)typeof(ResourceManager).GetField("syncLoadAssets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(resources)).Add("roads");
            var userData = managers.GetComponentInChildren<UserData>(true);
            userData.ballInfoNames = Enumerable.Range(1, 30).Select(i => "球" + i).ToList();
            var gameInfo = managers.GetComponentInChildren<GameInfo>(true);
            gameInfo.MainCamera.gameObject.AddComponent<EnableCameraDepthInForward>();
            gameInfo._koreographyList = Enumerable.Range(0, 3).Select(Chart).ToList();
            foreach (GameObject root in new[] { gameInfo.AIScene, gameInfo.pointScene, gameInfo.goalScene, gameInfo.shootScene,
                gameInfo.endlessScene, gameInfo.jumpScene }) root.SetActive(false);
            // What each mode's objects touch (Host.Touch), under that mode's scene.
            foreach ((GameObject root, string[] names) in new[] { (gameInfo.pointScene, new[] { "Box", "Obs", "Finish" }),
                (gameInfo.endlessScene, new[] { "Obs", "Coin" }), (gameInfo.jumpScene, new[] { "Board", "Ground" }),
                (gameInfo.goalScene, new[] { "Basket", "Ground" }), (gameInfo.shootScene, new[] { "Basket", "Ground" }) })
            {
                foreach (string name in names) Child(name, root.transform).AddComponent<Collider>();
            }

            BuildWorld();
            BuildUI();
        });
    }

    static void BuildWorld()
    {
        var world = new GameObject("World");
        var goalPool = Child("GoalPool", world.transform).AddComponent<GoalPool>();
        goalPool.goalList = Enum.GetValues(typeof(GoalItemType)).Cast<GoalItemType>().Select(type =>
        {
            GameObject item = Prefab(type.ToString());
            item.AddComponent<Rigidbody>();
            item.AddComponent<Collider>();
            item.AddComponent<GoalItem>()._itemType = type;
            return item;
        }).ToList();
        var effects = Child("EffectPool", world.transform).AddComponent<EffectPool>();
        effects.effects = Enumerable.Range(0, 5).Select(i =>
        {
            GameObject effect = Prefab("Effect" + i);
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<EffectItem>();
            return effect;
        }).ToList();
        var roads = Child("RoadPool", world.transform).AddComponent<RoadPool>();
        roads.fogColorList = Enumerable.Range(0, 9).Select(i => new Color(i / 8f, 0.7f, 0.8f)).ToList();
        roads.warRoadList = Enumerable.Range(0, 3).Select(i => Prefab("WarRoad" + i)).ToList();
        foreach (Type t in new[] { typeof(GoalControl), typeof(G_EndlessPlayer), typeof(JumpBallInfo), typeof(PlayerControl),
            typeof(ShootPlayer), typeof(BoxPool) })
        {
            Fill(Child(t.Name, world.transform).AddComponent(t));
        }
        foreach (string player in new[] { "G_EndlessPlayer", "JumpBallInfo", "PlayerControl" })
        {
            world.transform.Find(player).gameObject.AddComponent<Collider>();
        }
        Fill(roads);
        var endless = world.GetComponentInChildren<G_EndlessPlayer>(true);
        foreach (GameObject skill in new[] { endless.PropCollision, endless.R_Effect, endless.R_suduxian, endless.R_camera.gameObject })
        {
            skill.SetActive(false);
        }
        var showBall = Child("ShowBallInfo", world.transform).AddComponent<ShowBallInfo>();
        Fill(showBall);
        Child("RotateBtn", showBall.transform).AddComponent<ButtonPressed>();
    }

    static void BuildUI()
    {
        var root = new GameObject("UIRoot");
        var ui = root.AddComponent<UIMgr>();
        foreach (string piece in new[] { "propObj", "keyObj", "xinObj", "coinObj", "diamondsObj" })
        {
            typeof(UIMgr).GetField(piece).SetValue(ui, Prefab(piece));
        }
        Fill(ui);
        ui.advancedDlg.SetActive(false);
        var layerRoot = (Transform)typeof(UIMgr).GetField("_layerRoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
        var dlgRoot = (Transform)typeof(UIMgr).GetField("_dlgRoot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
        foreach (Type t in layers) Screen(t, layerRoot);
        // Dialogs are saved hidden: each wakes when first shown (RewardDlg counts the day's sign-in then).
        foreach (Type t in dialogs) Screen(t, dlgRoot).SetActive(false);
    }

    static GameObject Screen(Type type, Transform under)
    {
        GameObject go = Child(type.Name, under);
        Component screen = go.AddComponent(type);
        switch (screen)
        {
            case PointLayer point:
                point.pointInfo = Prefab("PointInfo", typeof(Button), typeof(PointInfo));
                // A cell's stars sit inside normalStar, so a reward cell hides them with it.
                var cell = point.pointInfo.GetComponent<PointInfo>();
                foreach (GameObject star in cell.stars) star.transform.SetParent(cell.normalStar.transform, false);
                break;
            case CheckLayer check:
                check.skinInfo = Prefab("SkinInfo", typeof(SkinInfo));
                check.kongSkin = Prefab("kongSkin");
                break;
            case MergeLayer merge:
                merge.ball = Prefab("Ball", typeof(Image), typeof(DragOnPic));
                break;
            case PeopleDlg people:
                people.peopleItem = Prefab("PeopleItem", typeof(PeopleItem));
                break;
        }
        Fill(screen);
        foreach (string[] panel in panels.TryGetValue(type, out string[][] list) ? list : new string[0][])
        {
            Transform parent = go.transform.Find(panel[0]) ?? go.GetComponentsInChildren<Transform>(true).First(t => t.name == panel[0]);
            foreach (Transform child in go.transform)
            {
                if (panel.Skip(1).Any(n => child.name == n || child.name.StartsWith(n) && child.name.Substring(n.Length).All(char.IsDigit)))
                {
                    child.SetParent(parent, false);
                }
            }
        }
        switch (screen)
        {
            case PointLayer point:
                point.teachInfo.transform.SetParent(point.parent);
                break;
            case GoalRunLayer run:
                run.PauseUI.SetActive(false);
                run.Mengban.gameObject.SetActive(false);
                // A tap on the finger guide hides it and starts the mode's countdown.
                run.Pinger.AddComponent<Button>().onClick.AddListener(() =>
                {
                    run.Pinger.SetActive(false);
                    if (GameInfo.Instance._gameMode == GameMode.Goal) run.StartGoal();
                    if (GameInfo.Instance._gameMode == GameMode.EndlessGame) run.StartEndless();
                    if (GameInfo.Instance._gameMode == GameMode.JumpGame) run.StartJump();
                });
                break;
            case CheckLayer check:
                check.hecheng_tank.gameObject.SetActive(false);
                // Each locked mode's ad button sits on its mode button and covers it.
                foreach ((Button ad, string mode) in new[] { (check.AdBtn1, "EndlessGameBtn"), (check.AdBtn2, "GoalGameBtn"),
                    (check.AdBtn3, "JumpGameBtn"), (check.AdBtn4, "WarGameBtn") })
                {
                    ad.transform.SetParent(Child(mode, go.transform).transform, false);
                }
                break;
            case ResultLayer result:
                result.GetBtn.transform.SetParent(result.BtnList.transform);
                result.DoubleGetBtn.transform.SetParent(result.BtnList.transform);
                break;
            case HongbaoDlg hongbao:
                var tabs = go.AddComponent<ToggleGroup>();
                foreach (Toggle toggle in hongbao.toggles)
                {
                    toggle.group = tabs;
                    toggle.gameObject.AddComponent<Image>();
                    toggle.onValueChanged.AddListener(on => hongbao.Toggle());
                }
                break;
            case MergeLayer merge:
                MergeArea(go.transform);
                break;
        }
        if (buttons.TryGetValue(type, out string[] paths))
        {
            foreach (string path in paths) Wire(screen, path);
        }
        if (closers.TryGetValue(type, out Action close))
        {
            Child("CloseBtn", go.transform).AddComponent<Button>().onClick.AddListener(() => close());
        }
        return go;
    }

    /// <summary>The merge spots, laid out by LayoutPark, with a gift box in the first.</summary>
    static void MergeArea(Transform under)
    {
        GameObject area = Child("MergeArea", under);
        var layout = area.AddComponent<LayoutPark>();
        layout.parks = Enumerable.Range(0, AppData.Instance.ballLv.Count).Select(i => Child("Park" + i, area.transform).AddComponent<Park>()).ToList();
        GameObject boxObject = Child("GiftBox", layout.parks[0].transform);
        var box = boxObject.AddComponent<GiftBox>();
        box.ballImage = Child("ballImage", boxObject.transform);
        boxObject.AddComponent<Button>().onClick.AddListener(box.CreateBall);
    }

    /// <summary>The button at that path under the screen (made when missing), wired as the scene does.</summary>
    static void Wire(Component screen, string path)
    {
        Transform t = screen.transform.Find(path);
        if (t == null)
        {
            int slash = path.LastIndexOf('/');
            Transform parent = slash < 0 ? screen.transform : screen.transform.Find(path.Substring(0, slash));
            t = Child(path.Substring(slash + 1), parent).transform;
        }
        Button button = t.GetComponent<Button>() ?? t.gameObject.AddComponent<Button>();
        GameObject go = t.gameObject;
        MethodInfo byObject = screen.GetType().GetMethod("OnBtnListener", new[] { typeof(GameObject) });
        MethodInfo byButton = screen.GetType().GetMethod("onBtnLisenter", new[] { typeof(Button) });
        MethodInfo byName = screen.GetType().GetMethod(go.name, Type.EmptyTypes);
        if (byObject != null) button.onClick.AddListener(() => byObject.Invoke(screen, new object[] { go }));
        else if (byButton != null) button.onClick.AddListener(() => byButton.Invoke(screen, new object[] { button }));
        else button.onClick.AddListener(() => byName.Invoke(screen, null));
    }

    /// <summary>A goal chart: track "GoalPlayer" + id with 3 + id events, one a second from 0.5 s.</summary>
    static Koreography Chart(int id)
    {
        var koreo = ScriptableObject.CreateInstance<Koreography>();
        koreo.name = "GoalPlayer" + id;
        var track = ScriptableObject.CreateInstance<KoreographyTrack>();
        track.EventID = "GoalPlayer" + id;
        for (int i = 0; i < 3 + id; i++) track.AddEvent(new KoreographyEvent { StartSample = koreo.SampleRate / 2 + i * koreo.SampleRate });
        koreo.AddTrack(track);
        return koreo;
    }

    static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A prefab asset with those components, its widgets filled.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Host.CreateAsset(name);
        foreach (Type t in components) Fill(go.AddComponent(t));
        return go;
    }

    /// <summary>Every widget, list, asset and config field the component leaves empty, made under it.</summary>
    static void Fill(object target, Transform under = null)
    {
        under ??= (target as Component)?.transform;
        Type type = target.GetType();
        foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (f.DeclaringType.Assembly != typeof(UIMgr).Assembly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
            string key = type.Name + "." + f.Name;
            object value = f.GetValue(target);
            Type ft = f.FieldType;
            if (typeof(Object).IsAssignableFrom(ft))
            {
                if ((Object)value == null) f.SetValue(target, Make(ft, objectNames.TryGetValue(key, out string name) ? name : f.Name, under, key));
            }
            else if (value is System.Collections.IList list && list.Count == 0 && listCounts.TryGetValue(key, out int count))
            {
                Type element = ft.GetGenericArguments()[0];
                string[] ids = element == typeof(AudioClip) ? Enum.GetNames(typeof(Enums.SoundId)) : null;
                for (int i = 0; i < count; i++) list.Add(Make(element, ids?[i] ?? f.Name + i, under, key));
            }
            else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute)) && value != null && ft.Assembly == type.Assembly)
            {
                Fill(value, under);
            }
        }
    }

    static Object Make(Type type, string name, Transform under, string key)
    {
        if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), Vector2.zero);
        if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
        if (type == typeof(Material)) return new Material { name = name };
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        if (typeof(ScriptableObject).IsAssignableFrom(type)) return Config(type);
        GameObject go = Child(name, under);
        if (type == typeof(GameObject)) return go;
        if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
        Component c = go.AddComponent(type);
        if (c is Animation anim && clips.TryGetValue(key, out string[] names))
        {
            foreach (string clip in names) anim.AddClip(new AnimationClip { length = 0.5f }, clip);
        }
        if (type.Assembly == typeof(UIMgr).Assembly) Fill(c);
        return c;
    }

    /// <summary>A config asset, filled from src/Config/&lt;Type&gt;.csv through IConfig.ReSetData when it is a table.</summary>
    static ScriptableObject Config(Type type)
    {
        ScriptableObject config = ScriptableObject.CreateInstance(type);
        string path = Path.Combine(AppContext.BaseDirectory, "Config", type.Name + ".csv");
        if (config is IConfig table && File.Exists(path))
        {
            List<List<string>> rows = File.ReadAllLines(path).Where(l => l.Length > 0).Select(l => l.Split(',').ToList()).ToList();
            table.ReSetData(rows[0], rows.Skip(1).ToList());
        }
        return config;
    }
}
