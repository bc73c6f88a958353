/*
 * Shows the red-envelope dialog with the player's AllMoney balance, and a row of toggles whose
 * sprites show which one is on. OnShow does nothing when AppData.hbCheck is "1". Otherwise it
 * fills both balance texts, plays the opening animation and selects the first toggle. Button
 * presses are routed by the pressed object's name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HongbaoDlg : BaseDlg {
    public Animation anima;
    [Header("金额")]
    public Text myMoney;
    [Header("提现提示")]
    public GameObject GetTip;
    [Header("提示余额")]
    public Text Money;
    [Header("按钮关闭显示的贴图")]
    public Sprite close_S;
    [Header("按钮打开显示的贴图")]
    public Sprite open_S;

    [Header("按钮组")]
    public List<Toggle> toggles;
    public override void OnShow(object obj)
    {
        // Returning here also skips base.OnShow and the animation.
        if (AppData.Instance.hbCheck == "1")
        {
            return;
        }
        GetTip.SetActive(false);
        myMoney.text = "￥" + AppData.Instance.AllMoney.ToString();
        Money.text = "￥" + AppData.Instance.AllMoney.ToString();
        base.OnShow(obj);
        anima.Play("hongbaoOutAnima");
        // Only index 0 starts on; the others are turned off with the closed sprite.
        for (int i = 0; i < toggles.Count; i++)
        {
            if (i == 0)
            {
                toggles[i].isOn = true;
                toggles[i].GetComponent<Image>().sprite = open_S;
            }
            else
            {
                toggles[i].isOn = false;
                toggles[i].GetComponent<Image>().sprite = close_S;
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// Syncs each toggle's sprite with its isOn state; it sets no state itself.
    /// </summary>
    public void Toggle()
    {
        for (int i = 0; i < toggles.Count; i++)
        {
            if (toggles[i].isOn)
            {
                toggles[i].GetComponent<Image>().sprite = open_S;
            }
            else
            {
                toggles[i].GetComponent<Image>().sprite = close_S;
            }
        }
    }
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
        // A name not listed below only plays the button sound.
        switch (btn.name)
        {
            case "CloseBtn":
                anima.Play("hongbaoBackAnima");
                // The dialog is hidden only after the closing animation finishes.
                StartCoroutine(GameInfo.Instance.AnimListener(anima, "hongbaoBackAnima",()=> {
                    this.gameObject.SetActive(false);
                }));
                break;
            case "GetBtn":
                GetTip.SetActive(true);
                break;
            case "YesBtn":
                GetTip.SetActive(false);
                break;
        }
    }
}
