/*
 * Reward dialog. Whoever opens it turns on the icon for the reward type and sets addNum. The Get
 * button checks which icon is active and asks UIMgr.CollectCoin to fly that amount to the matching
 * counter, then hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//开宝箱（领奖）界面：打开它的地方设置显示的奖励，领取按钮发放
public class OpenBoxDlg : BaseDlg
{
    public static OpenBoxDlg _instance;

    [Header("是否签到奖励")]
    public bool isReward;
    [Header("是否显示三倍领取")]
    public bool isThreeShow;

    [Header("领取按钮文字")]
    public Text getButtonShow;
    [Header("奖励数量")]
    public int addNum;
    [Header("奖励说明")]
    public Text RewardT;
    [Header("大招数量")]
    public Text propNum;

    [Header("奖励显示")]
    public GameObject Skin;
    public GameObject Prop_Feidie;
    public GameObject Prop_Hudun;
    public GameObject Ball;
    public GameObject Coin;
    public GameObject Diamond;
    public GameObject Xin;
    public GameObject R_prop;
    [Header("大招数量显示")]
    public GameObject R_obj;
    [Header("其他显示")]
    public List<GameObject> OtherObj;

    void Awake()
    {
        _instance = this;
    }

    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        switch (btn.name)
        {
            //领取显示的奖励
            case "GetBtn":
                // Only the first active icon, checked in the order ultimate, diamond, coin and
                // heart, is paid out; with none of them active nothing is granted, but the dialog
                // still closes.
                UIMgr uiMgr = MonoSingleton<UIMgr>.Instance;
                // 大招先判断：CheckLayer 的大招奖励不关钻石图标
                if (R_prop.activeSelf)
                {
                    uiMgr.CollectCoin(btn.transform, uiMgr.propEnd, 10, addNum, 4, null);
                }
                else if (Diamond.activeSelf)
                {
                    uiMgr.CollectCoin(btn.transform, uiMgr.diamondEnd, 10, addNum, 1, null);
                }
                else if (Coin.activeSelf)
                {
                    uiMgr.CollectCoin(btn.transform, uiMgr.coinEnd, 10, addNum, 0, null);
                }
                else if (Xin.activeSelf)
                {
                    uiMgr.CollectCoin(btn.transform, uiMgr.xinEnd, 10, addNum, 2, null);
                }
                uiMgr.HideDlg<OpenBoxDlg>();
                break;
        }
    }
}
