/*
 * Displays a level-select grid for whichever of three game modes GameInfo reports, styling 100
 * entries as locked, current, playable or reward slots from progress values stored in AppData.
 * OnShow picks the mode and, while the parent transform holds a single child, builds the entries
 * with one of the Create methods; on later shows it restyles the same objects through the matching
 * Refresh method, so one points list serves all three modes. Each mode has its own playable
 * cutoff, progress value, star list and unlock flag; when set, the flag makes the entry at the
 * progress value play an unlock animation once and is then cleared. OnShow also opens a tutorial
 * or experience panel from a saved counter, and the return button switches to CheckLayer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointLayer : BaseLayer
{
    /// <summary>
    /// Public static handle assigned in Awake; if several instances wake, the last one to run Awake
    /// is the one stored here.
    /// </summary>
    public static PointLayer _instance;

    [Header("教学")]
    public GameObject TeachUI;
    [Header("体验")]
    public GameObject ExpUI;

    [Header("当前模式显示")]
    public Text currentMode;

    [Header("关卡信息预设")]
    public GameObject pointInfo;

    /// <summary>
    /// The styling code indexes this list from 0 to 3: 0 for the entry equal to the mode's progress
    /// value, 1 for earlier playable levels, 2 for passed reward slots in Checkpoint mode and 3 for
    /// every locked entry. It therefore needs at least four sprites.
    /// </summary>
    [Header("关卡信息贴图---当前->黄色--可选择->绿色--不可选->灰色--未解锁->蓝色")]
    public List<Sprite> pointSprites;

    /// <summary>
    /// Grid entries are instantiated under this transform, and OnShow reads a child count of
    /// exactly one as a grid that has not been built yet.
    /// </summary>
    [Header("预设挂载父节点")]
    public Transform parent;

    /// <summary>
    /// Filled by the Create methods with 100 entries in index order. The Refresh methods walk this
    /// list, so entries built in one mode are reused and restyled when the layer is later shown in
    /// another mode.
    /// </summary>
    [Header("存储关卡信息")]
    public List<PointInfo> points;

    /// <summary>
    /// Teaching entry kept outside points; OnShow makes it visible only in Checkpoint mode and
    /// hides it in the other two.
    /// </summary>
    [Header("教学关卡不同的index")]
    public PointInfo teachInfo;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Resets both panels, runs the BaseLayer show logic with obj, builds or refreshes the grid for
    /// the current mode, and only then decides which panel to open. A mode other than the three
    /// handled here leaves the grid and title untouched.
    /// </summary>
    public override void OnShow(object obj)
    {
        // Both panels are hidden first so a panel opened by an earlier show does not stay visible
        // once its condition below no longer holds.
        TeachUI.SetActive(false);
        ExpUI.SetActive(false);
        base.OnShow(obj);

        if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Checkpoint)
        {
            currentMode.text = "疯狂粘方块";

            // Only the Checkpoint mode shows the teaching entry. It is given index -1 so it never
            // matches a grid index from 0 to 99.
            teachInfo.gameObject.SetActive(true);
            teachInfo.index = -1;

            // Exactly one child is read as an empty grid, so 100 entries are instantiated;
            // otherwise the entries already in points are restyled. Which Create method builds the
            // grid depends on the mode active at that first show.
            if (parent.childCount == 1)
            {
                CreateCheck();
            }
            else
            {
                RefreshCheck();
            }
        }
        else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.Goal)
        {

            currentMode.text = "左右灌篮";

            teachInfo.gameObject.SetActive(false);
            teachInfo.index = 0;

            // Same build-or-refresh choice as in Checkpoint mode; if the grid was first built
            // while another mode was active, RefreshGoal restyles those existing entries instead
            // of creating new ones.
            if (parent.childCount == 1)
            {
                CreateGoal();
            }
            else
            {
                RefreshGoal();
            }
        }
        else if (MonoSingleton<GameInfo>.Instance._gameMode == GameMode.JumpGame)
        {
            currentMode.text = "左右弹球";

            teachInfo.gameObject.SetActive(false);
            teachInfo.index = 0;

            if (parent.childCount == 1)
            {
                CreateJump();
            }
            else
            {
                RefreshJump();
            }
        }

        // With TeachMergeTimes still 0 and the highest ball level at 1, the tutorial panel opens;
        // nothing here changes the counter, so it reopens on every show until the counter is
        // raised elsewhere.
        if (GameData._instance.GetInt("TeachMergeTimes", 0) == 0 && AppData.Instance.MaxBallLv == 1)
        {
            TeachUI.SetActive(true);
        }

        // At a count of 1 with the ball level still 1, the experience panel opens and the counter
        // moves to 2, so it appears on this one show only. Because the first check writes nothing,
        // at most one of the two panels opens per call.
        if (GameData._instance.GetInt("TeachMergeTimes", 0) == 1 && AppData.Instance.MaxBallLv == 1)
        {
            ExpUI.SetActive(true);         
            GameData._instance.SetInt("TeachMergeTimes", 2);
        }
    }

    /// <summary>
    /// Instantiates 100 entries for Checkpoint mode and styles each one from AppData.MaxPoint,
    /// pointStarList and PlayerControl's unlock flag. Every multiple of 5 above 0 is a coin-reward
    /// slot, every other index an ordinary level, and any index above 50 is locked whatever the
    /// progress. Example with MaxPoint 23: index 20 is a grey passed reward, 22 a green playable
    /// level, 23 the yellow current level, and 24 and 25 are locked.
    /// </summary>
    public void CreateCheck()
    {
        // points is emptied and then replaced, so afterwards it holds only the entries made in
        // this loop.
        points.Clear();
        points = new List<PointInfo>();
        for (int j = 0; j < 100; j++)
        {
            // Each entry starts with its button disabled and its effect hidden; only the playable
            // branches below, or the end of an unlock animation, enable the button again.
            PointInfo point = Instantiate(pointInfo, parent).GetComponent<PointInfo>();
            point.GetComponent<Button>().enabled = false;
            point.effect.SetActive(false);

            point.index = j;
            point.point.gameObject.SetActive(true);

            // Reward slot: the level label and the star row stay hidden in every state, and the
            // coin icon is shown only once the slot has been reached.
            if (point.index % 5 == 0 && point.index != 0)
            {
                point.point.gameObject.SetActive(false);
                point.coinReward.SetActive(false);
                point.normalStar.SetActive(false);
                // Reward slots above 50 stay locked regardless of MaxPoint, which caps the
                // unlockable Checkpoint range at index 50.
                if (point.index > 50)
                {
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                }
                else if(point.index > AppData.Instance.MaxPoint)
                {
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                }
                else if(point.index == AppData.Instance.MaxPoint)
                {
                    // When PlayerControl has set its unlock flag, the slot starts with the locked
                    // sprite and the flag is cleared at once so a later show does not replay it.
                    // The callback handed to GameInfo.AnimListener with the jiesuoAnima clip then
                    // plays the unlock sound, shows the effect, and turns the slot into the yellow
                    // current entry with its button and coin icon enabled.
                    if (PlayerControl._instance.isUnlock)
                    {
                        point.pointColor.sprite = pointSprites[3];

                        PlayerControl._instance.isUnlock = false;
                        point.jiesuoAnima.gameObject.SetActive(true);
                        point.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(point.jiesuoAnima,"jiesuoAnima",()=> {
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                            point.effect.SetActive(true);
                            point.jiesuoAnima.gameObject.SetActive(false);
                            Debug.LogError("???");
                            point.GetComponent<Button>().enabled = true;
                            point.coinReward.SetActive(true);
                            point.pointColor.sprite = pointSprites[0];

                        }));
                    }
                    else
                    {
                        // With no pending unlock, the reward slot at MaxPoint is shown directly in
                        // the current style and can be clicked.
                        point.jiesuoAnima.gameObject.SetActive(false);
                        point.GetComponent<Button>().enabled = true;
                        point.pointColor.sprite = pointSprites[0];
                        point.coinReward.SetActive(true);
                    }
                }
                else
                {
                    // A reward slot below MaxPoint keeps its coin icon but takes the grey sprite,
                    // and its Button stays disabled, so it does not respond to clicks.
                    point.jiesuoAnima.gameObject.SetActive(false);
                    point.GetComponent<Button>().enabled = false;
                    point.pointColor.sprite = pointSprites[2];
                    point.coinReward.SetActive(true);
                }
            }
            else
            {
                // Index 0 shows a fixed two-line label instead of a number; the others show their
                // index as is, so Checkpoint labels start at 1 for index 1, unlike the other
                // modes, which show index plus one.
                if (point.index == 0)
                {
                    point.point.text = "高等级球\n体验关";
                }
                else
                {
                    point.point.text = point.index.ToString();
                }
                point.coinReward.SetActive(false);
                point.normalStar.SetActive(true);
                // Ordinary levels above 50 turn off every star, the star row, the label and the
                // coin icon and show the lock animation object.
                if (point.index > 50)
                {
                    for (int i = 0; i < point.stars.Count; i++)
                    {
                        point.stars[i].SetActive(false);
                    }
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                    point.normalStar.SetActive(false);
                    point.coinReward.SetActive(false);
                    point.point.gameObject.SetActive(false);
                }
                else
                {
                    // Stars are lit from the left up to the count stored for this level: with
                    // pointStarList[j] = 2 and three stars, stars 0 and 1 turn on and star 2 turns
                    // off. Ordinary levels reach this loop up to index 49, so pointStarList needs
                    // at least 50 counts.
                    for (int i = 0; i < point.stars.Count; i++)
                    {
                        if(i >= AppData.Instance.pointStarList[j])
                        {
                            point.stars[i].SetActive(false);
                        }
                        else
                        {
                            point.stars[i].SetActive(true);
                        }
                    }
                    // Beyond MaxPoint the level is locked: the star row, label and coin icon are
                    // hidden, so the individual stars set just above are not visible.
                    if (point.index > AppData.Instance.MaxPoint)
                    {
                        point.jiesuoAnima.gameObject.SetActive(true);
                        point.pointColor.sprite = pointSprites[3];
                        point.normalStar.SetActive(false);
                        point.coinReward.SetActive(false);
                        point.point.gameObject.SetActive(false);
                    }
                    else if (point.index == AppData.Instance.MaxPoint)
                    {
                        // Same one-shot unlock sequence as for reward slots, except that the
                        // finished state shows the label and star row instead of the coin icon.
                        if (PlayerControl._instance.isUnlock)
                        {
                            point.coinReward.SetActive(false);
                            point.normalStar.SetActive(false);
                            point.point.gameObject.SetActive(false);
                            PlayerControl._instance.isUnlock = false;
                            point.pointColor.sprite = pointSprites[3];

                            point.jiesuoAnima.gameObject.SetActive(true);
                            point.jiesuoAnima.Play("jiesuoAnima");
                            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(point.jiesuoAnima, "jiesuoAnima", () => {
                                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                                point.effect.SetActive(true);
                                point.jiesuoAnima.gameObject.SetActive(false);
                                point.GetComponent<Button>().enabled = true;
                                point.pointColor.sprite = pointSprites[0];
                                point.normalStar.SetActive(true);
                                point.coinReward.SetActive(false);
                                point.point.gameObject.SetActive(true);
                            }));
                        }
                        else
                        {
                            // Current level without a pending unlock: yellow sprite, label and
                            // stars visible, button active.
                            point.jiesuoAnima.gameObject.SetActive(false);
                            point.GetComponent<Button>().enabled = true;
                            point.pointColor.sprite = pointSprites[0];
                            point.normalStar.SetActive(true);
                            point.coinReward.SetActive(false);
                            point.point.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // Levels below MaxPoint count as cleared and get the green sprite with an
                        // active button.
                        point.jiesuoAnima.gameObject.SetActive(false);
                        point.GetComponent<Button>().enabled = true;
                        point.pointColor.sprite = pointSprites[1];
                        point.normalStar.SetActive(true);
                        point.coinReward.SetActive(false);
                        point.point.gameObject.SetActive(true);
                    }
                }
            }
            // Entries are appended in loop order, so points[j] is the entry for index j, which the
            // Refresh methods rely on when they reassign index from the list position.
            points.Add(point);
        }
    }

    /// <summary>
    /// Applies the CreateCheck rules to the entries already in points instead of instantiating new
    /// ones. Each entry's button, effect and index are reset first, so state left by another mode
    /// or an earlier unlock animation does not carry over. It walks points.Count entries, so it
    /// styles however many the last Create call produced.
    /// </summary>
    public void RefreshCheck()
    {
        for (int j = 0; j < points.Count; j++)
        {
            PointInfo point = points[j];

            point.GetComponent<Button>().enabled = false;
            // Hiding the effect removes the one left on by an unlock animation during an earlier
            // show.
            point.effect.SetActive(false);

            point.index = j;
            point.point.gameObject.SetActive(true);

            // The reward-slot branches below apply the same rules as in CreateCheck.
            if (point.index % 5 == 0 && point.index != 0)
            {
                point.point.gameObject.SetActive(false);
                point.coinReward.SetActive(false);
                point.normalStar.SetActive(false);
                if (point.index > 50)
                {
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                }
                else if (point.index > AppData.Instance.MaxPoint)
                {
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                }
                else if (point.index == AppData.Instance.MaxPoint)
                {
                    Debug.LogError("???");
                    // PlayerControl.isUnlock is read and cleared here just as in CreateCheck, so
                    // the unlock animation plays in whichever of the two methods first sees the
                    // flag set.
                    if (PlayerControl._instance.isUnlock)
                    {
                        point.pointColor.sprite = pointSprites[3];
                        PlayerControl._instance.isUnlock = false;
                        point.jiesuoAnima.gameObject.SetActive(true);
                        point.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(point.jiesuoAnima, "jiesuoAnima", () => {
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                            point.effect.SetActive(true);
                            point.jiesuoAnima.gameObject.SetActive(false);
                            point.GetComponent<Button>().enabled = true;
                            point.coinReward.SetActive(true);
                            point.pointColor.sprite = pointSprites[0];

                        }));
                    }
                    else
                    {
                        point.jiesuoAnima.gameObject.SetActive(false);
                        point.GetComponent<Button>().enabled = true;
                        point.pointColor.sprite = pointSprites[0];
                        point.coinReward.SetActive(true);
                    }
                }
                else
                {
                    point.jiesuoAnima.gameObject.SetActive(false);
                    point.GetComponent<Button>().enabled = false;
                    point.pointColor.sprite = pointSprites[2];
                    point.coinReward.SetActive(true);
                }
            }
            else
            {
                // Label rule as in CreateCheck: index 0 gets the fixed two-line text, every other
                // level its plain index.
                if(point.index == 0)
                {
                    point.point.text = "高等级球\n体验关";
                }
                else
                {
                    point.point.text = point.index.ToString();
                }
                point.coinReward.SetActive(false);
                point.normalStar.SetActive(true);
                if (point.index > 50)
                {
                    for (int i = 0; i < point.stars.Count; i++)
                    {
                        point.stars[i].SetActive(false);
                    }
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                    point.normalStar.SetActive(false);
                    point.coinReward.SetActive(false);
                    point.point.gameObject.SetActive(false);
                }
                else
                {
                    // The lit-star count is read at list position j, which matches the entry's
                    // index after the reassignment above.
                    for (int i = 0; i < point.stars.Count; i++)
                    {
                        if (i >= AppData.Instance.pointStarList[j])
                        {
                            point.stars[i].SetActive(false);
                        }
                        else
                        {
                            point.stars[i].SetActive(true);
                        }
                    }
                    if (point.index > AppData.Instance.MaxPoint)
                    {
                        point.jiesuoAnima.gameObject.SetActive(true);
                        point.pointColor.sprite = pointSprites[3];
                        point.normalStar.SetActive(false);
                        point.coinReward.SetActive(false);
                        point.point.gameObject.SetActive(false);
                    }
                    else if (point.index == AppData.Instance.MaxPoint)
                    {
                        // One-shot unlock for an ordinary level, clearing the shared PlayerControl
                        // flag before the animation starts.
                        if (PlayerControl._instance.isUnlock)
                        {
                            point.coinReward.SetActive(false);
                            point.normalStar.SetActive(false);
                            point.point.gameObject.SetActive(false);
                            PlayerControl._instance.isUnlock = false;
                            point.pointColor.sprite = pointSprites[3];
                            point.jiesuoAnima.gameObject.SetActive(true);
                            point.jiesuoAnima.Play("jiesuoAnima");
                            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(point.jiesuoAnima, "jiesuoAnima", () => {
                                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                                point.effect.SetActive(true);
                                point.jiesuoAnima.gameObject.SetActive(false);
                                point.GetComponent<Button>().enabled = true;
                                point.pointColor.sprite = pointSprites[0];
                                point.normalStar.SetActive(true);
                                point.coinReward.SetActive(false);
                                point.point.gameObject.SetActive(true);
                            }));
                        }
                        else
                        {
                            point.jiesuoAnima.gameObject.SetActive(false);
                            point.GetComponent<Button>().enabled = true;
                            point.pointColor.sprite = pointSprites[0];
                            point.normalStar.SetActive(true);
                            point.coinReward.SetActive(false);
                            point.point.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // Cleared Checkpoint levels: green sprite, label and stars visible, button
                        // active.
                        point.jiesuoAnima.gameObject.SetActive(false);
                        point.GetComponent<Button>().enabled = true;
                        point.pointColor.sprite = pointSprites[1];
                        point.normalStar.SetActive(true);
                        point.coinReward.SetActive(false);
                        point.point.gameObject.SetActive(true);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Builds 100 entries for JumpGame mode, labelled index plus one and with no reward slots. Only
    /// indices 0 to 11 can ever become playable; every later entry is locked. Progress comes from
    /// AppData.jumpMaxID and stars from jumpStarList, which therefore needs at least 12 counts.
    /// Example with jumpMaxID 4: indices 0 to 3 (labels 1 to 4) are green, index 4 (label 5) is
    /// yellow, and index 5 onward is locked.
    /// </summary>
    public void CreateJump()
    {
        points.Clear();
        points = new List<PointInfo>();
        for (int j = 0; j < 100; j++)
        {
            PointInfo point = Instantiate(pointInfo, parent).GetComponent<PointInfo>();
            point.GetComponent<Button>().enabled = false;
            point.effect.SetActive(false);

            point.index = j;

            point.point.text = (point.index + 1).ToString();

            // The coin icon is hidden for every entry in this mode.
            point.coinReward.SetActive(false);

            // Index 11, labelled 12, is the last entry that can be unlocked in this mode.
            if (point.index > 11)
            {
                for (int i = 0; i < point.stars.Count; i++)
                {
                    point.stars[i].SetActive(false);
                }
                point.jiesuoAnima.gameObject.SetActive(true);
                point.pointColor.sprite = pointSprites[3];
                point.normalStar.SetActive(false);
                point.point.gameObject.SetActive(false);
            }
            else
            {
                for (int i = 0; i < point.stars.Count; i++)
                {
                    // Lit stars are counted per level as in Checkpoint mode: a stored count of 1
                    // lights only star 0.
                    if (i >= AppData.Instance.jumpStarList[point.index])
                    {
                        point.stars[i].SetActive(false);
                    }
                    else
                    {
                        point.stars[i].SetActive(true);
                    }
                }
                if (point.index > AppData.Instance.jumpMaxID)
                {
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                    point.normalStar.SetActive(false);
                    point.point.gameObject.SetActive(false);
                }
                else if (point.index == AppData.Instance.jumpMaxID)
                {
                    // The unlock flag for this mode lives on GameInfo as isUnlock_Jump. It is
                    // cleared before the animation starts, and the entry keeps the locked look
                    // with label and stars hidden until the AnimListener callback restores them
                    // and enables the button.
                    if (MonoSingleton<GameInfo>.Instance.isUnlock_Jump)
                    {
                        point.pointColor.sprite = pointSprites[3];

                        MonoSingleton<GameInfo>.Instance.isUnlock_Jump = false;
                        point.jiesuoAnima.gameObject.SetActive(true);
                        point.jiesuoAnima.Play("jiesuoAnima");

                        point.normalStar.SetActive(false);
                        point.point.gameObject.SetActive(false);

                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(point.jiesuoAnima, "jiesuoAnima", () => {
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                            point.effect.SetActive(true);
                            point.jiesuoAnima.gameObject.SetActive(false);
                            point.GetComponent<Button>().enabled = true;
                            point.pointColor.sprite = pointSprites[0];
                            point.normalStar.SetActive(true);
                            point.point.gameObject.SetActive(true);

                        }));
                    }
                    else
                    {
                        point.jiesuoAnima.gameObject.SetActive(false);
                        point.GetComponent<Button>().enabled = true;
                        point.pointColor.sprite = pointSprites[0];
                        point.normalStar.SetActive(true);
                        point.point.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Entries below jumpMaxID are completed levels: green sprite, button active.
                    point.jiesuoAnima.gameObject.SetActive(false);
                    point.GetComponent<Button>().enabled = true;
                    point.pointColor.sprite = pointSprites[1];
                    point.normalStar.SetActive(true);
                    point.point.gameObject.SetActive(true);
                }
            }
            // Appending in loop order keeps points[j] as the entry for index j.
            points.Add(point);
        }
    }

    /// <summary>
    /// Restyles the existing entries with the JumpGame rules of CreateJump. It reassigns index from
    /// the list position and rewrites each label, so entries built for another mode take on
    /// JumpGame numbering and lose any coin icon they showed.
    /// </summary>
    public void RefreshJump()
    {
        for (int j = 0; j < points.Count; j++)
        {
            PointInfo point = points[j];

            point.GetComponent<Button>().enabled = false;
            // Resets the click state and the effect left by an earlier unlock animation before the
            // entry is restyled.
            point.effect.SetActive(false);

            point.index = j;

            point.point.text = (point.index + 1).ToString();

            point.coinReward.SetActive(false);

            // Same cutoff as CreateJump: index 11 is the last entry that can be unlocked.
            if (point.index > 11)
            {
                for (int i = 0; i < point.stars.Count; i++)
                {
                    point.stars[i].SetActive(false);
                }
                point.jiesuoAnima.gameObject.SetActive(true);
                point.pointColor.sprite = pointSprites[3];
                point.normalStar.SetActive(false);
                point.point.gameObject.SetActive(false);
            }
            else
            {
                for (int i = 0; i < point.stars.Count; i++)
                {
                    // jumpStarList is read only for indices 0 to 11.
                    if (i >= AppData.Instance.jumpStarList[point.index])
                    {
                        point.stars[i].SetActive(false);
                    }
                    else
                    {
                        point.stars[i].SetActive(true);
                    }
                }
                if (point.index > AppData.Instance.jumpMaxID)
                {
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                    point.normalStar.SetActive(false);
                    point.point.gameObject.SetActive(false);
                }
                else if (point.index == AppData.Instance.jumpMaxID)
                {
                    // GameInfo.isUnlock_Jump is shared with CreateJump; whichever method runs
                    // first while it is set plays the animation and clears the flag.
                    if (MonoSingleton<GameInfo>.Instance.isUnlock_Jump)
                    {
                        point.pointColor.sprite = pointSprites[3];

                        MonoSingleton<GameInfo>.Instance.isUnlock_Jump = false;
                        point.jiesuoAnima.gameObject.SetActive(true);
                        point.jiesuoAnima.Play("jiesuoAnima");

                        point.normalStar.SetActive(false);
                        point.point.gameObject.SetActive(false);

                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(point.jiesuoAnima, "jiesuoAnima", () => {
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                            point.effect.SetActive(true);
                            point.jiesuoAnima.gameObject.SetActive(false);
                            point.GetComponent<Button>().enabled = true;
                            point.pointColor.sprite = pointSprites[0];
                            point.normalStar.SetActive(true);
                            point.point.gameObject.SetActive(true);

                        }));
                    }
                    else
                    {
                        point.jiesuoAnima.gameObject.SetActive(false);
                        point.GetComponent<Button>().enabled = true;
                        point.pointColor.sprite = pointSprites[0];
                        point.normalStar.SetActive(true);
                        point.point.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Completed JumpGame levels below jumpMaxID are green and clickable.
                    point.jiesuoAnima.gameObject.SetActive(false);
                    point.GetComponent<Button>().enabled = true;
                    point.pointColor.sprite = pointSprites[1];
                    point.normalStar.SetActive(true);
                    point.point.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Builds 100 entries for Goal mode with the same layout as CreateJump, but only indices 0 to 2
    /// (labels 1 to 3) can be unlocked. Progress comes from AppData.GoalMaxID, stars from
    /// goalStarList, and the unlock flag is GoalControl.isUnlock. Example with GoalMaxID 1: label 1
    /// is green, label 2 yellow, label 3 locked, and every later entry is locked regardless.
    /// </summary>
    public void CreateGoal()
    {
        points.Clear();
        points = new List<PointInfo>();
        for (int j = 0; j < 100; j++)
        {
            PointInfo point = Instantiate(pointInfo, parent).GetComponent<PointInfo>();
            point.GetComponent<Button>().enabled = false;
            point.effect.SetActive(false);

            point.index = j;

            point.point.text = (point.index + 1).ToString();

            point.coinReward.SetActive(false);

            // Every entry after the third is locked in this mode, whatever GoalMaxID holds.
            if (point.index > 2)
            {
                for (int i = 0; i < point.stars.Count; i++)
                {
                    point.stars[i].SetActive(false);
                }
                point.jiesuoAnima.gameObject.SetActive(true);
                point.pointColor.sprite = pointSprites[3];
                point.normalStar.SetActive(false);
                point.point.gameObject.SetActive(false);
            }
            else
            {
                for (int i = 0; i < point.stars.Count; i++)
                {
                    // goalStarList is read only for indices 0 to 2, so it needs at least three
                    // counts.
                    if (i >= AppData.Instance.goalStarList[point.index])
                    {
                        point.stars[i].SetActive(false);
                    }
                    else
                    {
                        point.stars[i].SetActive(true);
                    }
                }
                if (point.index > AppData.Instance.GoalMaxID)
                {
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                    point.normalStar.SetActive(false);
                    point.point.gameObject.SetActive(false);
                }
                else if (point.index == AppData.Instance.GoalMaxID)
                {
                    // GoalControl.isUnlock is consumed before the animation plays, so the unlock
                    // animation runs only once per time the flag is set.
                    if (GoalControl._instance.isUnlock)
                    {
                        point.normalStar.SetActive(false);
                        point.point.gameObject.SetActive(false);
                        point.pointColor.sprite = pointSprites[3];
                        GoalControl._instance.isUnlock = false;
                        point.jiesuoAnima.gameObject.SetActive(true);
                        point.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(point.jiesuoAnima, "jiesuoAnima", () => {
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                            point.effect.SetActive(true);
                            point.jiesuoAnima.gameObject.SetActive(false);
                            point.GetComponent<Button>().enabled = true;
                            point.pointColor.sprite = pointSprites[0];
                            point.normalStar.SetActive(true);
                            point.point.gameObject.SetActive(true);

                        }));
                    }
                    else
                    {
                        point.jiesuoAnima.gameObject.SetActive(false);
                        point.GetComponent<Button>().enabled = true;
                        point.pointColor.sprite = pointSprites[0];
                        point.normalStar.SetActive(true);
                        point.point.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Entries below GoalMaxID are completed: green sprite, button active.
                    point.jiesuoAnima.gameObject.SetActive(false);
                    point.GetComponent<Button>().enabled = true;
                    point.pointColor.sprite = pointSprites[1];
                    point.normalStar.SetActive(true);
                    point.point.gameObject.SetActive(true);
                }
            }
            points.Add(point);
        }
    }

    /// <summary>
    /// Goal-mode counterpart of RefreshJump: the same resets and label rewrite, with the cutoff at
    /// index 2 and GoalMaxID, goalStarList and GoalControl.isUnlock as inputs.
    /// </summary>
    public void RefreshGoal()
    {
        for (int j = 0; j < points.Count; j++)
        {
            PointInfo point = points[j];

            point.GetComponent<Button>().enabled = false;
            point.effect.SetActive(false);

            point.index = j;

            point.point.text = (point.index + 1).ToString();

            point.coinReward.SetActive(false);

            // Same permanent lock past the third entry as in CreateGoal.
            if (point.index > 2)
            {
                for (int i = 0; i < point.stars.Count; i++)
                {
                    point.stars[i].SetActive(false);
                }
                point.jiesuoAnima.gameObject.SetActive(true);
                point.pointColor.sprite = pointSprites[3];
                point.normalStar.SetActive(false);
                point.point.gameObject.SetActive(false);
            }
            else
            {
                for (int i = 0; i < point.stars.Count; i++)
                {
                    if (i >= AppData.Instance.goalStarList[point.index])
                    {
                        point.stars[i].SetActive(false);
                    }
                    else
                    {
                        point.stars[i].SetActive(true);
                    }
                }
                if (point.index > AppData.Instance.GoalMaxID)
                {
                    point.jiesuoAnima.gameObject.SetActive(true);
                    point.pointColor.sprite = pointSprites[3];
                    point.normalStar.SetActive(false);
                    point.point.gameObject.SetActive(false);
                }
                else if (point.index == AppData.Instance.GoalMaxID)
                {
                    // Shares GoalControl.isUnlock with CreateGoal; the first method to see it set
                    // plays the animation and clears it.
                    if (GoalControl._instance.isUnlock)
                    {
                        point.normalStar.SetActive(false);
                        point.point.gameObject.SetActive(false);
                        point.pointColor.sprite = pointSprites[3];
                        GoalControl._instance.isUnlock = false;
                        point.jiesuoAnima.gameObject.SetActive(true);
                        point.jiesuoAnima.Play("jiesuoAnima");
                        StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(point.jiesuoAnima, "jiesuoAnima", () => {
                            MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                            point.effect.SetActive(true);
                            point.jiesuoAnima.gameObject.SetActive(false);
                            point.GetComponent<Button>().enabled = true;
                            point.pointColor.sprite = pointSprites[0];
                            point.normalStar.SetActive(true);
                            point.point.gameObject.SetActive(true);

                        }));
                    }
                    else
                    {
                        point.jiesuoAnima.gameObject.SetActive(false);
                        point.GetComponent<Button>().enabled = true;
                        point.pointColor.sprite = pointSprites[0];
                        point.normalStar.SetActive(true);
                        point.point.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Completed Goal levels below GoalMaxID are green and clickable.
                    point.jiesuoAnima.gameObject.SetActive(false);
                    point.GetComponent<Button>().enabled = true;
                    point.pointColor.sprite = pointSprites[1];
                    point.normalStar.SetActive(true);
                    point.point.gameObject.SetActive(true);
                }
            }
        }
    }

    private void Update()
    {
       
    }



    /// <summary>
    /// Click handler that receives the clicked Button and branches on its GameObject name. Only
    /// ReturnBtn has an action, opening CheckLayer through UIMgr; any other name just plays the
    /// click sound. The button is disabled before the switch and enabled again after it, both
    /// within this same synchronous call.
    /// </summary>
    public void onBtnLisenter(Button button)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        button.enabled = false;
        switch (button.name)
        {
            case "ReturnBtn":
                MonoSingleton<UIMgr>.Instance.ShowLayer<CheckLayer>();
                break;
            
            default:
                break;
        }
        button.enabled = true;
    }
}
