/*
 * Handles the exit dialog's buttons by GameObject name: plays the button sound, then quits the
 * application or hides this dialog.
 */
using UnityEngine;

/// <summary>
/// 退出弹窗：退出游戏，或关闭弹窗。
/// </summary>
public class ExitDlg : BaseDlg
{
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn, false);
        // Any other button name only plays the sound.
        switch (btn.name)
        {
            case "ExitBtn":
                Application.Quit();
                break;
            case "CloseBtn":
                UIMgr.Instance.HideDlg<ExitDlg>();
                break;
        }
    }
}
