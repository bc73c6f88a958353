/*
 * Drives the character and dance picker. When shown, it applies the saved character texture and
 * dance clip to a preview model, then builds or refreshes two grids of items, one per entry in
 * AppData's peopleLock and animaLock lists. Each item is in one of three states: current, unlocked
 * or locked. Its button listener is rebuilt to match that state on every refresh. Picking an
 * unlocked item writes the new index to AppData, reapplies the texture and clip, restarts the
 * selection effect and refreshes that grid; a locked item first plays a rewarded video ad, then
 * its unlock animation, and only then stores the unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Both grids share the single peopleItem prefab. The character grid reads peopleIndex and
/// peopleLock, the dance grid animaIndex and animaLock, and both write the shared material through
/// GameInfo.
/// </summary>
public class PeopleDlg : BaseDlg
{
    /// <summary>
    /// These labels are rewritten every frame in Update from the UserData totals, so any text set
    /// on them elsewhere lasts one frame at most.
    /// </summary>
    public Text coin, getSpeed, xin, diamond;
    /// <summary>
    /// The preview plays clips by name, built from the dance index, so it needs clips named
    /// People0Dance1, People0Dance2 and so on, one for each dance entry.
    /// </summary>
    [Header("动作")]
    public Animation showPeopleAnima;  //人物动作
    /// <summary>
    /// Hidden in OnShow, then turned off and on again after each selection or unlock, so it is
    /// enabled afresh for every change instead of only the first.
    /// </summary>
    [Header("选择特效")]
    public GameObject showEffect;//选择特效
    /// <summary>
    /// The two info panels are tabs; OnShow and OnBtnListener switch them together with the two
    /// background images, which always take the opposite state of their own panel.
    /// </summary>
    [Header("角色信息显示")]
    public GameObject PeopleInfo;//角色显示
    [Header("动作信息显示")]
    public GameObject AnimaInfo;//动作显示
    [Header("选中角色隐藏的图")]
    public GameObject peopleBg;//选中隐藏的内容
    [Header("选中动作隐藏的图")]
    public GameObject animaBg;//选中隐藏的内容
    /// <summary>
    /// A single prefab serves both grids; its root must carry a PeopleItem component, because the
    /// GetComponent result is used without a null check.
    /// </summary>
    [Header("信息预设")]
    public GameObject peopleItem;//角色、动作预设

    /// <summary>
    /// Indexed by character position, so it needs at least as many sprites as AppData.peopleLock
    /// has entries, or the lookup throws.
    /// </summary>
    [Header("角色头像列表")]
    public List<Sprite> iconList1;
    /// <summary>
    /// 角色信息父节点
    /// </summary>
    [Header("角色信息父节点")]
    public Transform peopleParent;
    /// <summary>
    /// Filled by CreatePeopleInfo in peopleLock order, so position i is character i;
    /// RefreshPeopleInfo walks this list rather than peopleLock.
    /// </summary>
    [Header("存储角色信息")]
    public List<PeopleItem> peopleList;//记录角色item

    /// <summary>
    /// Indexed by dance position, so it needs at least as many sprites as AppData.animaLock has
    /// entries.
    /// </summary>
    [Header("动作头像列表")]
    public List<Sprite> iconList2;
    /// <summary>
    /// 动作信息父节点
    /// </summary>
    [Header("动作信息父节点")]
    public Transform animaParent;
    /// <summary>
    /// Filled by CreateAnimaInfo in animaLock order and walked by RefreshAnimaInfo; position i is
    /// dance i.
    /// </summary>
    [Header("存储动作信息")]
    public List<PeopleItem> animaList;//记录动作item

    /// <summary>
    /// The default matches dance index 0; OnShow and every selection recompute it from animaIndex
    /// before playing.
    /// </summary>
    private string _animaName = "People0Dance1";//动作名称

    /// <summary>
    /// Sets up the preview before base.OnShow runs, always opens on the character tab, and builds
    /// the grid items only on the first show; later shows reuse them and just reapply their states.
    /// </summary>
    public override void OnShow(object obj)
    {
        // Kept hidden on open so the effect appears only after the player changes something.
        showEffect.SetActive(false);
        //更换材质
        MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
        // Dance names are one-based while animaIndex is zero-based: animaIndex 2 gives
        // People0Dance3.
        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
        showPeopleAnima.Play(_animaName);
        base.OnShow(obj);
        PeopleInfo.SetActive(true);
        AnimaInfo.SetActive(false);
        peopleBg.SetActive(false);
        animaBg.SetActive(true);

        // A child count of zero is what marks the grid as unbuilt, so peopleParent must hold
        // nothing but these items; any other child would skip creation.
        if (peopleParent.childCount == 0)
        {//不存在
            CreatePeopleInfo();
        }
        else
        {
            RefreshPeopleInfo();
        }

        // Same first-show test as for characters, applied to the dance grid on its own parent.
        if (animaParent.childCount == 0)
        {//不存在
            CreateAnimaInfo();
        }
        else
        {
            RefreshAnimaInfo();
        }
    }

    /// <summary>
    /// 创建角色商铺信息
    /// </summary>
    private void CreatePeopleInfo()
    {

        // Starts a fresh list and then adds one item per peopleLock entry in order, keeping list
        // position equal to the character index.
        peopleList.Clear();
        peopleList = new List<PeopleItem>();
        for (int i = 0; i < AppData.Instance.peopleLock.Count; i++)
        {
            // Each entry gets a new prefab instance parented under peopleParent.
            PeopleItem peopleitem = Instantiate(peopleItem, peopleParent).GetComponent<PeopleItem>();
            // Every listener reads index from the captured item, since each lambda captures this
            // iteration's peopleitem rather than the loop variable i.
            peopleitem.index = i;
            peopleitem.icon.sprite = iconList1[i];
            // A lock value of 1 means unlocked; any other value is treated as locked and offered
            // through an ad.
            if (AppData.Instance.peopleLock[i] == 1)
            {
                ////已解锁
                if (i == AppData.Instance.peopleIndex)
                {//当前正在使用的
                    //选中
                    peopleitem.seleck.SetActive(true);
                    peopleitem.islock.SetActive(false);
                    peopleitem.adShow.SetActive(false);
                    peopleitem.openEffect.SetActive(false);

                    // The current item gets no listener, so tapping it does nothing.
                    // RemoveAllListeners drops only listeners added from code, not ones set in the
                    // Inspector.
                    peopleitem.itemBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    peopleitem.seleck.SetActive(false);
                    peopleitem.islock.SetActive(false);
                    peopleitem.adShow.SetActive(false);
                    peopleitem.openEffect.SetActive(false);

                    peopleitem.itemBtn.onClick.RemoveAllListeners();
                    // The click writes peopleIndex first because the texture lookup reads it.
                    // animaIndex is unchanged, so the same dance restarts on the new character.
                    peopleitem.itemBtn.onClick.AddListener(() =>
                    {
                        AppData.Instance.peopleIndex = peopleitem.index;
                        peopleitem.seleck.SetActive(true);
                        peopleitem.islock.SetActive(false);
                        peopleitem.adShow.SetActive(false);
                        peopleitem.openEffect.SetActive(false);

                        MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
                        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                        showPeopleAnima.Play(_animaName);
                        // Turning the effect off before on makes it activate again, even when it
                        // is still showing from an earlier pick.
                        showEffect.SetActive(false);
                        showEffect.SetActive(true);

                        // The refresh resets every item: it clears the old selection's marker,
                        // gives that item a select listener, and strips this item's listener now
                        // that it is current.
                        RefreshPeopleInfo();
                    });//点击整个条目

                }
            }
            else
            {//未解锁
             //广告解锁
                peopleitem.seleck.SetActive(false);
                peopleitem.islock.SetActive(true);
                peopleitem.adShow.SetActive(true);
                peopleitem.openEffect.SetActive(false);

                peopleitem.itemBtn.onClick.RemoveAllListeners();
                peopleitem.itemBtn.onClick.AddListener(() =>
                {
                    // The button is disabled while the ad runs so repeated taps cannot request
                    // several ads. It is re-enabled after the unlock animation, or at once when
                    // the ad is closed or fails.
                    peopleitem.itemBtn.enabled = false;
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_PEOPLE_VIDEO_AD_ID",
                        () =>
                        {
                            // The unlock state is written only after "LockImgAnim" finishes, when
                            // the listener callback runs, not the moment the ad reward arrives. The
                            // listener runs on GameInfo, so closing the dialog does not stop it.
                            peopleitem.jiesuoAnima.Play("LockImgAnim");
                            MonoSingleton<GameInfo>.Instance.StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(peopleitem.jiesuoAnima, "LockImgAnim", () =>
                            {
                                // The unlock effect is toggled the same way as showEffect, so it
                                // replays for each unlock even if left active by an earlier one.
                                peopleitem.openEffect.SetActive(false);
                                peopleitem.openEffect.SetActive(true);
                                peopleitem.seleck.SetActive(true);
                                peopleitem.islock.SetActive(false);
                                peopleitem.adShow.SetActive(false);

                                // Unlocking also selects the item; peopleIndex and the lock flag
                                // both change before the refresh below reads them.
                                AppData.Instance.peopleIndex = peopleitem.index;
                                AppData.Instance.peopleLock[peopleitem.index] = 1;

                                // The statistics event id is the base plus the new character
                                // index: index 2 sends 307, with a label naming the same index.
                                SDKTool._instan.UMStatistics(305 + AppData.Instance.peopleIndex, "角色" + AppData.Instance.peopleIndex + "广告解锁");
                                Debug.LogError(305 + AppData.Instance.peopleIndex + "-------角色" + AppData.Instance.peopleIndex + "广告解锁");

                                // Re-enabled before the refresh, which then removes this item's
                                // listener because the item is now current.
                                peopleitem.itemBtn.enabled = true;

                                MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
                                _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                                showPeopleAnima.Play(_animaName);
                                showEffect.SetActive(false);
                                showEffect.SetActive(true);

                                // Reapplies all item states, so the unlocked item shows as current
                                // and the former current item becomes selectable again.
                                RefreshPeopleInfo();
                            }));
                        }, () => peopleitem.itemBtn.enabled = true);
                });
            }
            // Added only after its listeners are set, in the same order as peopleLock.
            peopleList.Add(peopleitem);
        }
    }

    /// <summary>
    /// 刷新角色信息
    /// </summary>
    private void RefreshPeopleInfo()
    {
        // Walks the items CreatePeopleInfo built and reapplies the same three-state logic, adding
        // or removing none; peopleLock must still have at least peopleList.Count entries.
        for (int i = 0; i < peopleList.Count; i++)
        {
            PeopleItem peopleitem = peopleList[i];
            // Index is reset from list position, keeping it in step with peopleLock on every
            // refresh.
            peopleitem.index = i;
            peopleitem.icon.sprite = iconList1[i];
            // The lock and current index are read fresh here, which is how an ad unlock or a new
            // pick reaches every item, not just the clicked one.
            if (AppData.Instance.peopleLock[i] == 1)
            {
                ////已解锁
                if (i == AppData.Instance.peopleIndex)
                {//当前正在使用的
                    //选中
                    peopleitem.seleck.SetActive(true);
                    peopleitem.islock.SetActive(false);
                    peopleitem.adShow.SetActive(false);
                    peopleitem.openEffect.SetActive(false);

                    peopleitem.itemBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    peopleitem.seleck.SetActive(false);
                    peopleitem.islock.SetActive(false);
                    peopleitem.adShow.SetActive(false);
                    peopleitem.openEffect.SetActive(false);

                    peopleitem.itemBtn.onClick.RemoveAllListeners();
                    // A new listener is added on each refresh; the RemoveAllListeners call just
                    // above keeps it from stacking on the one from the last refresh.
                    peopleitem.itemBtn.onClick.AddListener(() =>
                    {
                        AppData.Instance.peopleIndex = peopleitem.index;
                        peopleitem.seleck.SetActive(true);
                        peopleitem.islock.SetActive(false);
                        peopleitem.adShow.SetActive(false);
                        peopleitem.openEffect.SetActive(false);

                        MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
                        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                        showPeopleAnima.Play(_animaName);
                        showEffect.SetActive(false);
                        showEffect.SetActive(true);

                        RefreshPeopleInfo();
                    });//点击整个条目

                }
            }
            else
            {//未解锁
             //广告解锁
                peopleitem.seleck.SetActive(false);
                peopleitem.islock.SetActive(true);
                peopleitem.adShow.SetActive(true);
                peopleitem.openEffect.SetActive(false);

                peopleitem.itemBtn.onClick.RemoveAllListeners();
                // Same ad unlock path as in CreatePeopleInfo. The two copies must stay alike,
                // because a given item holds one or the other depending on whether its grid was
                // just built or refreshed.
                peopleitem.itemBtn.onClick.AddListener(() =>
                {
                    peopleitem.itemBtn.enabled = false;
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_PEOPLE_VIDEO_AD_ID",
                        () =>
                        {
                            peopleitem.jiesuoAnima.Play("LockImgAnim");
                            MonoSingleton<GameInfo>.Instance.StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(peopleitem.jiesuoAnima, "LockImgAnim", () =>
                            {
                                peopleitem.openEffect.SetActive(false);
                                peopleitem.openEffect.SetActive(true);
                                peopleitem.seleck.SetActive(true);
                                peopleitem.islock.SetActive(false);
                                peopleitem.adShow.SetActive(false);

                                AppData.Instance.peopleIndex = peopleitem.index;
                                AppData.Instance.peopleLock[peopleitem.index] = 1;

                                // Same event id rule as at creation: base 305 plus the character
                                // index just stored.
                                SDKTool._instan.UMStatistics(305 + AppData.Instance.peopleIndex, "角色" + AppData.Instance.peopleIndex + "广告解锁");
                                Debug.LogError(305 + AppData.Instance.peopleIndex + "-------角色" + AppData.Instance.peopleIndex + "广告解锁");

                                peopleitem.itemBtn.enabled = true;

                                MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
                                _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                                showPeopleAnima.Play(_animaName);
                                showEffect.SetActive(false);
                                showEffect.SetActive(true);

                                RefreshPeopleInfo();
                            }));
                        }, () => peopleitem.itemBtn.enabled = true);
                });
            }
        }
    }

    #region RefreshActionInfo
    /// <summary>
    /// Builds the dance grid the same way as the character grid, from animaLock and iconList2 under
    /// animaParent, with the same three item states and the same listener shapes.
    /// </summary>
    private void CreateAnimaInfo()
    {

        animaList.Clear();
        animaList = new List<PeopleItem>();
        for (int i = 0; i < AppData.Instance.animaLock.Count; i++)
        {
            PeopleItem peopleitem = Instantiate(peopleItem, animaParent).GetComponent<PeopleItem>();
            peopleitem.index = i;
            // The sprite lookup throws if iconList2 is shorter than animaLock.
            peopleitem.icon.sprite = iconList2[i];
            if (AppData.Instance.animaLock[i] == 1)
            {
                ////已解锁
                if (i == AppData.Instance.animaIndex)
                {//当前正在使用的
                    //选中
                    peopleitem.seleck.SetActive(true);
                    peopleitem.islock.SetActive(false);
                    peopleitem.adShow.SetActive(false);
                    peopleitem.openEffect.SetActive(false);

                    // The current dance gets no listener, so tapping it does nothing until another
                    // dance is chosen.
                    peopleitem.itemBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    peopleitem.seleck.SetActive(false);
                    peopleitem.islock.SetActive(false);
                    peopleitem.adShow.SetActive(false);
                    peopleitem.openEffect.SetActive(false);

                    peopleitem.itemBtn.onClick.RemoveAllListeners();
                    peopleitem.itemBtn.onClick.AddListener(() =>
                    {
                        // Only animaIndex changes. The texture is reapplied from the unchanged
                        // peopleIndex, and the clip name takes the new dance: item 1 plays
                        // People0Dance2.
                        AppData.Instance.animaIndex = peopleitem.index;
                        peopleitem.seleck.SetActive(true);
                        peopleitem.islock.SetActive(false);
                        peopleitem.adShow.SetActive(false);
                        peopleitem.openEffect.SetActive(false);

                        MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
                        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                        showPeopleAnima.Play(_animaName);
                        showEffect.SetActive(false);
                        showEffect.SetActive(true);

                        // Only the dance grid is refreshed; the character grid's states do not
                        // depend on animaIndex.
                        RefreshAnimaInfo();
                    });//点击整个条目

                }
            }
            else
            {//未解锁
             //广告解锁
                peopleitem.seleck.SetActive(false);
                peopleitem.islock.SetActive(true);
                peopleitem.adShow.SetActive(true);
                peopleitem.openEffect.SetActive(false);

                peopleitem.itemBtn.onClick.RemoveAllListeners();
                peopleitem.itemBtn.onClick.AddListener(() =>
                {
                    peopleitem.itemBtn.enabled = false;
                    // Dance unlocks pass their own ad placement string, separate from the
                    // character one, with the same reward and restore callbacks.
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_ANIMA_VIDEO_AD_ID",
                        () =>
                        {
                            peopleitem.jiesuoAnima.Play("LockImgAnim");
                            MonoSingleton<GameInfo>.Instance.StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(peopleitem.jiesuoAnima, "LockImgAnim", () =>
                            {
                                peopleitem.openEffect.SetActive(false);
                                peopleitem.openEffect.SetActive(true);
                                peopleitem.seleck.SetActive(true);
                                peopleitem.islock.SetActive(false);
                                peopleitem.adShow.SetActive(false);

                                // As with characters, unlocking also makes this dance current, so
                                // the refresh marks it selected.
                                AppData.Instance.animaIndex = peopleitem.index;
                                AppData.Instance.animaLock[peopleitem.index] = 1;


                                // Dance events use base 310 plus the dance index: dance 1 sends
                                // 311.
                                SDKTool._instan.UMStatistics(310 + AppData.Instance.animaIndex, "舞蹈" + AppData.Instance.animaIndex + "广告解锁");
                                Debug.LogError(310 + AppData.Instance.animaIndex + "----------舞蹈" + AppData.Instance.animaIndex + "广告解锁");

                                peopleitem.itemBtn.enabled = true;

                                MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
                                _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                                showPeopleAnima.Play(_animaName);
                                showEffect.SetActive(false);
                                showEffect.SetActive(true);

                                RefreshAnimaInfo();
                            }));
                        }, () => peopleitem.itemBtn.enabled = true);
                });
            }
            // List order follows animaLock, which RefreshAnimaInfo depends on when it reads the
            // lock flags by position.
            animaList.Add(peopleitem);
        }
    }

    /// <summary>
    /// 刷新动作信息
    /// </summary>
    private void RefreshAnimaInfo()
    {
        // Mirrors RefreshPeopleInfo over animaList, animaLock and animaIndex. The item count stays
        // what CreateAnimaInfo built, and each item gets a listener that fits its current state.
        for (int i = 0; i < animaList.Count; i++)
        {
            PeopleItem peopleitem = animaList[i];
            peopleitem.index = i;
            peopleitem.icon.sprite = iconList2[i];
            if (AppData.Instance.animaLock[i] == 1)
            {
                ////已解锁
                if (i == AppData.Instance.animaIndex)
                {//当前正在使用的
                    //选中
                    peopleitem.seleck.SetActive(true);
                    peopleitem.islock.SetActive(false);
                    peopleitem.adShow.SetActive(false);
                    peopleitem.openEffect.SetActive(false);

                    // Clearing the listener here matters when the current dance has just changed,
                    // since this item may still hold a select or ad listener from an earlier
                    // refresh.
                    peopleitem.itemBtn.onClick.RemoveAllListeners();
                }
                else
                {
                    peopleitem.seleck.SetActive(false);
                    peopleitem.islock.SetActive(false);
                    peopleitem.adShow.SetActive(false);
                    peopleitem.openEffect.SetActive(false);

                    peopleitem.itemBtn.onClick.RemoveAllListeners();
                    peopleitem.itemBtn.onClick.AddListener(() =>
                    {
                        AppData.Instance.animaIndex = peopleitem.index;
                        peopleitem.seleck.SetActive(true);
                        peopleitem.islock.SetActive(false);
                        peopleitem.adShow.SetActive(false);
                        peopleitem.openEffect.SetActive(false);

                        MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
                        _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                        showPeopleAnima.Play(_animaName);
                        showEffect.SetActive(false);
                        showEffect.SetActive(true);

                        RefreshAnimaInfo();
                    });//点击整个条目

                }
            }
            else
            {//未解锁
             //广告解锁
                peopleitem.seleck.SetActive(false);
                peopleitem.islock.SetActive(true);
                peopleitem.adShow.SetActive(true);
                peopleitem.openEffect.SetActive(false);

                peopleitem.itemBtn.onClick.RemoveAllListeners();
                peopleitem.itemBtn.onClick.AddListener(() =>
                {
                    peopleitem.itemBtn.enabled = false;
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_ANIMA_VIDEO_AD_ID",
                        () =>
                        {
                            peopleitem.jiesuoAnima.Play("LockImgAnim");
                            MonoSingleton<GameInfo>.Instance.StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(peopleitem.jiesuoAnima, "LockImgAnim", () =>
                            {
                                peopleitem.openEffect.SetActive(false);
                                peopleitem.openEffect.SetActive(true);
                                peopleitem.seleck.SetActive(true);
                                peopleitem.islock.SetActive(false);
                                peopleitem.adShow.SetActive(false);

                                AppData.Instance.animaIndex = peopleitem.index;
                                // Unlock and selection are stored together, and RefreshAnimaInfo
                                // below then shows this item as current.
                                AppData.Instance.animaLock[peopleitem.index] = 1;
                                SDKTool._instan.UMStatistics(310 + AppData.Instance.animaIndex, "舞蹈" + AppData.Instance.animaIndex + "广告解锁");
                                Debug.LogError(310 + AppData.Instance.animaIndex + "----------舞蹈" + AppData.Instance.animaIndex + "广告解锁");

                                peopleitem.itemBtn.enabled = true;

                                MonoSingleton<GameInfo>.Instance.peopleMat.mainTexture=MonoSingleton<GameInfo>.Instance.textureList[AppData.Instance.peopleIndex];
                                _animaName = "People0Dance" + (AppData.Instance.animaIndex + 1);
                                showPeopleAnima.Play(_animaName);
                                showEffect.SetActive(false);
                                showEffect.SetActive(true);

                                RefreshAnimaInfo();
                            }));
                        }, () => peopleitem.itemBtn.enabled = true);
                });
            }
        }
    }

    #endregion

    /// <summary>
    /// 按钮
    /// </summary>
    /// <param name="obj"></param>
    public void OnBtnListener(GameObject obj)
    {
        // The click sound plays for every button routed here, including names that match no case.
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        // Routing is by GameObject name, so a renamed scene button only plays the sound and does
        // nothing else.
        switch (obj.name)
        {
            // Shows the character grid and hides peopleBg; both grids keep their items, so
            // switching tabs never rebuilds them.
            case "PeopleBtn"://人物按钮
                PeopleInfo.SetActive(true);
                AnimaInfo.SetActive(false);
                peopleBg.SetActive(false);
                animaBg.SetActive(true);
                break;
            // Shows the dance grid and hides animaBg, the reverse of the character tab.
            case "AnimaBtn"://动作按钮
                PeopleInfo.SetActive(false);
                AnimaInfo.SetActive(true);
                peopleBg.SetActive(true);
                animaBg.SetActive(false);
                break;
            // Closing only deactivates this dialog's GameObject. The items and lists remain, so
            // the next OnShow refreshes them instead of creating new ones.
            case "ClosePeopleBtn":
                gameObject.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Runs every frame while the dialog is active. It formats the four UserData totals through
    /// SetNumGUI so the labels track changes made elsewhere, such as currency spent or earned.
    /// </summary>
    private void Update()
    {
        coin.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        getSpeed.text = UserData._instance.SetNumGUI(UserData._instance.getSpeed);
        xin.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        diamond.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
    }

}
