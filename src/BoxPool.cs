/*
 * Keeps the road boxes created in level and racing modes in one list so DesObjAll can destroy them
 * all together.
 */
using System.Collections.Generic;
using UnityEngine;

//闯关和竞技模式路上的盒子
public class BoxPool : MonoBehaviour
{
    public static BoxPool _instance;

    [Header("生产的盒子")]
    public List<GameObject> createBoxList = new List<GameObject>();

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 清空生产的全部盒子
    /// </summary>
    public void DesObjAll()
    {
        foreach (GameObject box in createBoxList)
        {
            Destroy(box);
        }
        // Clearing after destroying leaves no destroyed references in the list for the next round.
        createBoxList.Clear();
    }
}
