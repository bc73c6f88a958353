/*
 * Singleton that owns every layer and dialog, cached by concrete type, and refreshes the resource
 * counters each frame. Start calls LoadUI, which registers and hides the pre-placed children of
 * both roots and shows SplashLayer; it then resets a set of AppData counters when CheckLastLogIn
 * returns 1. ShowLayer keeps a single current layer, hiding the previous one first, while ShowDlg
 * stacks dialogs in _showDlgs and sets their sibling order from the stack size. Both load a prefab
 * named after the type from ResourceManager when the type is not cached. CollectCoin flies up to
 * ten icons to a target and credits the amount in equal shares as they arrive.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System;
using Enums;

public class UIMgr : MonoSingleton<UIMgr>
{
    [SerializeField]
    private Transform _layerRoot;
    [SerializeField]
    private Transform _dlgRoot;
    /// <summary>
    /// Holds one instance per concrete type; LoadUI skips a second child of a cached type, leaving
    /// it active and unregistered.
    /// </summary>
    private Dictionary<System.Type, BaseLayer> _layers = new Dictionary<System.Type, BaseLayer>();
    /// <summary>
    /// Cache of dialogs by type; an entry stays here after HideDlg unless destroy is passed.
    /// </summary>
    private Dictionary<System.Type, BaseDlg> _dlgs = new Dictionary<System.Type, BaseDlg>();
    //展示的dlg
    private readonly List<BaseDlg> _showDlgs = new List<BaseDlg>();

    /// <summary>
    /// Once true it is never checked again; IsBang probes the device model only while this is
    /// false.
    /// </summary>
    public bool isBang = false;

    private BaseLayer _showLayer;
    public bool IsBang
    {
        get
        {
            // Compares SystemInfo.deviceModel with five fixed model identifiers; a match caches
            // true, and a miss repeats the check on every read.
            if (!isBang)
            {
                if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6") || SystemInfo.deviceModel.Contains("iPhone11,2") || SystemInfo.deviceModel.Contains("iPhone11,6") || SystemInfo.deviceModel.Contains("iPhone11,8"))
                {
                    isBang = true;
                }
            }
            return isBang;
        }
    }

    [Header("大招")]
    public GameObject propObj;
    [Header("大招收集终点位置")]
    public GameObject propEnd;
    [Header("钥匙预设")]
    public GameObject keyObj;
    [Header("钥匙终点位置")]
    public GameObject keyEnd;
    [Header("爱心预制")]
    public GameObject xinObj;
    [Header("金币预制")]
    public GameObject coinObj;
    [Header("钻石预制")]
    public GameObject diamondsObj;
    [Header("爱心移动的终点位置")]
    public GameObject xinEnd;
    [Header("金币移动终点位置")]
    public GameObject coinEnd;
    [Header("钻石移动终点位置")]
    public GameObject diamondEnd;

    public Text coinText;
    public Text diamondText;
    public Text getSpeedText;
    public Text xinText;

    [Header("任务界面爱心和钻石数量显示")]
    public Text _xinText;
    public Text _diamondText;

    [Header("开宝箱接界面爱心和钻石显示")]
    public Text openXin;
    public Text openDia;

    [Header("升级到最大等级")]
    public GameObject advancedDlg;


    [Header("当前id")]
    public int nowId;

    [Header("排行界面")]
    public GameObject rankingPage;

    [Header("2个按钮")]
    public List<GameObject> openBtnList;

    [Header("是否是6块钱购买钻石")]
    public bool isPayDia;

    /// <summary>
    /// Guards the pulse on the target in CollectCoin, so overlapping arrivals start only one pulse
    /// at a time.
    /// </summary>
    private bool isScaleCoin = false;


    void Start()
    {
        LoadUI();
        // When CheckLastLogIn returns 1, these counters go to zero and isGetMask becomes five
        // zeros; LoadUI has already registered the UI.
        if (UserData._instance.CheckLastLogIn()==1)
        {
            AppData.Instance.FirstAD_Merge = 0;
            AppData.Instance.getXinNum = 0;
            AppData.Instance.getDiamondNum = 0;
            AppData.Instance.getNiudanNum = 0;
            AppData.Instance.mergeTimes_20 = 0;
            AppData.Instance.war_Rank = 0;
            AppData.Instance.getBoxes = 0;
            AppData.Instance.getADTimes_5 = 0;
            AppData.Instance.useDiaTimes_5 = 0;
            AppData.Instance.isGetMask = new List<int>() { 0, 0, 0, 0, 0 };
        }

        // The ranking page starts hidden whatever the login result.
        RankingPageShowHide(false);
    }

    /// <summary>
    /// Moves the rect down by 54 units on devices IsBang matches; every call moves it again, so
    /// call it once per rect.
    /// </summary>
    public void IsBangScreen(RectTransform _rec)
    {
        if (IsBang)
        {
            _rec.anchoredPosition += new Vector2(0f, -54f);
        }
    }

    void Update()
    {
        // Texts are rewritten every frame from UserData, so they follow any change without events;
        // _xinNum is shown raw in xinText but through SetNumGUI elsewhere.
        coinText.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        xinText.text = UserData._instance._xinNum.ToString();
        diamondText.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        getSpeedText.text = UserData._instance.SetNumGUI(UserData._instance.getSpeed) + "/秒";
        _xinText.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        _diamondText.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        openXin.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        openDia.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);

        // GetKeyDown is true only on the frame the key goes down, so a held key requests the exit
        // dialog once. The splash, run and goal-run layers ignore the key.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // IsShowLayer compares references, so a layer whose static _instance is null matches
            // only while no layer is shown.
            if (!IsShowLayer(SplashLayer._instance) && !IsShowLayer(RunLayer._instance) && !IsShowLayer(GoalRunLayer._instance))
            {
                ShowDlg<ExitDlg>();
            }
        }
    }

    //收集金币
    public void CollectCoin(Transform startPos, GameObject endPos, int count, double coin, int type, Action action = null)
    {
        // The count argument is replaced: coin 10 or more gives 10 pieces, otherwise the truncated
        // coin, e.g. 3.7 gives 3 and 0.5 gives 0.
        count = coin >= 10 ? 10 : (int)coin;
        float angleStep = Mathf.PI * 2 / count;
        int arrived = 0;
        // With no pieces the action runs at once and nothing is credited, so amounts below 1 are
        // dropped.
        if (count <= 0)
        {
            if (action != null)
            {
                action();
            }
        }
        else
        {
            for (var i = 0; i < count; i++)
            {
                GameObject go = null;
                // type picks the prefab: 0 coinObj, 1 diamondsObj, 2 xinObj, 3 keyObj, any other
                // value propObj; the arrival callback credits by the same numbers.
                if (type == 0)
                {
                    go = Instantiate(coinObj, startPos.transform.parent);
                }
                else if (type == 1)
                {
                    go = Instantiate(diamondsObj, startPos.transform.parent);
                }
                else if (type == 2)
                {
                    go = Instantiate(xinObj, startPos.transform.parent);
                }
                else if (type == 3)
                {
                    go = Instantiate(keyObj, startPos.transform.parent);
                }
                else
                {
                    go = Instantiate(propObj, startPos.transform.parent);
                }

                // Pieces spawn under startPos's parent at its local position, offset by -1000 on
                // local z.
                go.transform.localPosition = startPos.localPosition + new Vector3(0, 0, -1000);
                go.SetActive(true);

                float radius = UnityEngine.Random.Range(0.5f, 1.2f);

                // Scale pops to 35, then settles at 20 over one second, running alongside the
                // flight.
                Sequence scaleSeq = DOTween.Sequence();
                scaleSeq.Append(go.transform.DOScale(35f, 0.5f));
                scaleSeq.Append(go.transform.DOScale(20f, 0.5f));
                // Every kind except the prop spins about y in endless loops of 0.25 to 0.35
                // seconds until the piece is destroyed.
                if (type != 4)
                {
                    go.transform.DORotate(new Vector3(0, 180, 0), UnityEngine.Random.Range(0.25f, 0.35f)).SetLoops(-1);
                }
                Sequence flySeq = DOTween.Sequence();
                // The first leg bursts out by a random radius of 0.5 to 1.2 at angle angleStep * i,
                // sin for x and cos for y, so piece 0 goes straight up.
                flySeq.Append(go.transform.DOMove(go.transform.position + new Vector3(radius * (float)Math.Sin(angleStep * i), radius * (float)Math.Cos(angleStep * i), 0), 0.33f));
                // The second leg flies to endPos's world position in 0.55 to 1.05 seconds, so
                // pieces arrive in random order.
                flySeq.Append(go.transform.DOMove(endPos.transform.position, UnityEngine.Random.Range(0.55f, 1.05f)).SetEase(Ease.InSine));
                flySeq.AppendCallback(() =>
                {
                    // Arrivals during a running 0.2-second pulse of endPos do not start another
                    // one.
                    if (!isScaleCoin)
                    {
                        isScaleCoin = true;
                        Sequence pulseSeq = DOTween.Sequence();
                        pulseSeq.Append(endPos.transform.DOScale(1.5f, 0.1f));
                        pulseSeq.Append(endPos.transform.DOScale(1f, 0.1f));
                        pulseSeq.AppendCallback(() =>
                        {
                            isScaleCoin = false;
                        });
                    }

                    Destroy(go);
                    arrived++;
                    // While isPayDia is set nothing is credited; only the completion check below
                    // runs.
                    if (!isPayDia)
                    {
                        if (type == 0)
                        {
                            // Each arrival adds coin / count, so all pieces together add the full
                            // coin, e.g. coin 25 with 10 pieces adds 2.5 each, while coin 3.7
                            // makes 3 pieces of about 1.233.
                            UserData._instance.CoinNum += coin / count;
                            MonoSingleton<SoundManager>.Instance.Play(SoundId.Coin);
                        }
                        else if (type == 1)
                        {
                            UserData._instance.DiamondNum += coin / count;
                            MonoSingleton<SoundManager>.Instance.Play(SoundId.Coin);
                        }
                        else if (type == 2)
                        {
                            UserData._instance._xinNum += coin / count;
                            MonoSingleton<SoundManager>.Instance.Play(SoundId.Coin);
                        }
                        else if (type == 3)
                        {
                            // Keys ignore coin and add one per arriving piece, capped at 3.
                            UserData._instance._keyNum += 1;
                            if (UserData._instance._keyNum >= 3)
                            {
                                UserData._instance._keyNum = 3;
                            }
                            MonoSingleton<SoundManager>.Instance.Play(SoundId.CollectKey);
                        }
                        else
                        {
                            // Prop arrivals also write the new count into OpenBoxDlg's text
                            // through its static _instance.
                            AppData.Instance.R_propNum += coin / count;
                            OpenBoxDlg._instance.propNum.text = AppData.Instance.R_propNum.ToString();
                        }
                    }
                    // Fires when arrived reaches max(count - 1, 1). With 10 pieces that is the 9th
                    // arrival; with 1 or 2 pieces it is the first.
                    if (arrived == Mathf.Max(count - 1, 1))
                    {
                        // The action runs once per call, before the last piece lands when count
                        // exceeds 2; isPayDia is cleared only when an action was given.
                        if (action != null)
                        {
                            action();
                            if (isPayDia)
                            {
                                isPayDia = false;
                            }
                        }
                    }
                });
            }
        }
    }

    //加载ui
    public void LoadUI()
    {
        //展示Layer
        foreach (var val in _layerRoot.GetComponentsInChildren<BaseLayer>(true))
        {
            // Children are gathered including inactive ones, then registered by concrete type and
            // hidden.
            if (!_layers.ContainsKey(val.GetType()))
            {
                val.gameObject.SetActive(false);
                _layers.Add(val.GetType(), val);
            }
        }
        //默认载入主要界面
        ShowLayer<SplashLayer>();
        //展示Dlg
        foreach (var val in _dlgRoot.GetComponentsInChildren<BaseDlg>(true))
        {
            // Dialogs are registered after SplashLayer has been shown, so the dialog cache is
            // still empty while its OnShow runs.
            if (!_dlgs.ContainsKey(val.GetType()))
            {
                val.gameObject.SetActive(false);
                _dlgs.Add(val.GetType(), val);
            }
        }
    }
    //打开Layer
    public void ShowLayer<T>(object obj = null) where T : BaseLayer
    {
        //隐藏之前的Layer
        if (_showLayer != null)
        {
            // The previous layer is hidden and forgotten before the new one is looked up, so a
            // failed load leaves no layer shown.
            _showLayer.OnHide();
            _showLayer = null;
        }
        //如果已经存在
        if (_layers.ContainsKey(typeof(T)))
        {
            // Showing the current type again calls OnHide and then OnShow on the same instance.
            _showLayer = _layers[typeof(T)];
            _showLayer.OnShow(obj);
        }
        //如果不存在
        else
        {
            // The prefab is looked up by class name, e.g. "SplashLayer" for
            // ShowLayer<SplashLayer>, and instantiated under _layerRoot.
            GameObject prefab = MonoSingleton<ResourceManager>.Instance.GetResource<GameObject>(typeof(T).Name);
            if (prefab != null)
            {
                _showLayer = Instantiate(prefab, _layerRoot).GetComponent<T>();
                _layers.Add(typeof(T), _showLayer);
                _showLayer.OnShow(obj);
            }
            else
            {
                Debug.LogError("Not Find Layer:" + typeof(T).Name);
            }
        }
    }
    //关闭Layer
    public void HideLayer<T>(bool isDestroy = false) where T : BaseLayer
    {
        //移除当前展示的Layer
        if (_showLayer && _showLayer.GetType() == typeof(T))
        {
            // Hiding the current layer clears _showLayer, so no layer counts as shown until the
            // next ShowLayer.
            _showLayer.OnHide();
            if (isDestroy)
            {
                _layers.Remove(typeof(T));
                Destroy(_showLayer.gameObject);
            }
            _showLayer = null;
        }
        //如果移除的Layer不是正在展示的Layer，将它删除
        else if (_layers.ContainsKey(typeof(T)))
        {
            // A cached layer that is not current still receives OnHide; types never loaded are
            // ignored.
            _layers[typeof(T)].OnHide();
            if (isDestroy)
            {
                Destroy(_layers[typeof(T)].gameObject);
                _layers.Remove(typeof(T));
            }
        }
    }
    //打开Dlg
    public void ShowDlg<T>(object obj = null) where T : BaseDlg
    {
        //如果已经存在 
        if (_dlgs.ContainsKey(typeof(T)))
        {
            // The stack is not checked, so showing an open dialog again adds a second entry, and
            // one HideDlg removes only one of them.
            _dlgs[typeof(T)].OnShow(obj);
            // The sibling index equals the stack size before adding, e.g. with two dialogs open
            // the new one goes to index 2 and draws above them.
            _dlgs[typeof(T)].transform.SetSiblingIndex(_showDlgs.Count);
            _showDlgs.Add(_dlgs[typeof(T)]);
        }
        //如果不存在
        else
        {
            GameObject prefab = MonoSingleton<ResourceManager>.Instance.GetResource<GameObject>(typeof(T).Name);
            if (prefab != null)
            {
                // The prefab's root must carry a T component; the instance is cached before OnShow
                // runs.
                T newdlg = Instantiate(prefab, _dlgRoot).GetComponent<T>();
                _dlgs.Add(typeof(T), newdlg);
                newdlg.OnShow(obj);
                _dlgs[typeof(T)].transform.SetSiblingIndex(_showDlgs.Count);
                _showDlgs.Add(_dlgs[typeof(T)]);
            }
            else
            {
                Debug.LogError("Not Find dlg:" + typeof(T).Name);
            }
        }
    }
    //隐藏Dlg
    public void HideDlg<T>(bool destroy = false) where T : BaseDlg
    {
        // Finds the first stack entry of type T, which is the earliest shown, not the topmost.
        int idx = _showDlgs.FindIndex((dlg) => { return dlg.GetType() == typeof(T); });
        if (idx != -1)
        {
            _showDlgs[idx].OnHide();
            BaseDlg dlgT = _showDlgs[idx];
            _showDlgs.RemoveAt(idx);
            // Without destroy the instance stays in _dlgs for reuse; OnHide is called either way.
            if (destroy)
            {
                Destroy(dlgT.gameObject);
                _dlgs.Remove(typeof(T));
            }
        }
    }
    public void HideDlg(bool destroy = false)
    {
        // Picks the first entry whose GameObject is active, which is the earliest dialog still
        // showing, not the newest.
        int idx = _showDlgs.FindIndex((dlg) => { return dlg.gameObject.activeSelf; });
        if (idx != -1)
        {
            _showDlgs[idx].OnHide();
            BaseDlg dlgT = _showDlgs[idx];
            _showDlgs.RemoveAt(idx);
            if (destroy)
            {
                _dlgs.Remove(dlgT.GetType());
                Destroy(dlgT.gameObject);
            }
        }
    }
    //展示Layer是否匹配对应的Layer
    public bool IsShowLayer(BaseLayer layer)
    {
        // Plain reference comparison; a null argument returns true while no layer is shown.
        return _showLayer == layer;
    }
    public bool IsShowDlg()
    {
        // Find yields the first active dialog or null, and Unity's implicit object-to-bool
        // conversion turns that into the result.
        return _showDlgs.Find((obj) => { return obj.gameObject.activeSelf; });
    }
    //是否展示排行界面
    public void RankingPageShowHide(bool _show)
    {
        rankingPage.SetActive(_show);
    }
    public void Change()
    {
        // Moves the first button to the second button's world position; the second button stays
        // where it is.
        openBtnList[0].transform.position = openBtnList[1].transform.position;
    }
}
