/*
 * Shows a merge-screen ball's sprite from UserData by its level; level 1 maps to sprite index 0.
 */
using UnityEngine;
using UnityEngine.UI;

//合成界面上的球
public class DragOnPic : MonoBehaviour
{
    [Header("球的等级（从 1 开始）")]
    public int id;

    /// <summary>
    /// 按等级显示球的贴图
    /// </summary>
    public void Refresh()
    {
        GetComponent<Image>().sprite = UserData._instance.ballInfoSprites[id - 1];
    }
}
