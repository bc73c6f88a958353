/*
 * Holds each level's star thresholds for three modes. ReSetData rebuilds them from table rows,
 * finding each column by its header name, and GetStarNumInfo looks an entry up by level id, giving
 * null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class StarNumInfo
{
    public int id;
    [Header("闯关模式一、二、三星所需数量")]
    public List<int> starNum_CheckPoint;
    [Header("灌篮模式一、二、三星所需数量")]
    public List<int> starNum_Goal;
    [Header("弹球模式一、二、三星所需数量")]
    public List<int> starNum_Jump;
}

/// <summary>
/// 集星配置表：每关三种模式的星级门槛，表格的列表格子用 ';' 分隔。
/// </summary>
public class StarsInfoConfig : ScriptableObject, IConfig
{
    public List<StarNumInfo> starNumInfos = new List<StarNumInfo>();

    public StarNumInfo GetStarNumInfo(int id)
    {
        return starNumInfos.Find(info => info.id == id);
    }

    public void ReSetData(List<string> headContents, List<List<string>> data)
    {
        starNumInfos.Clear();
        foreach (List<string> row in data)
        {
            StarNumInfo info = new StarNumInfo();
            info.id = int.Parse(row[headContents.IndexOf("id")]);
            // A cell like "10;20;30" gives the one-, two- and three-star counts. An empty or
            // non-numeric part makes int.Parse throw, which stops the load partway after the list
            // was already cleared.
            info.starNum_CheckPoint = row[headContents.IndexOf("starNum_CheckPoint")].Split(';').Select(int.Parse).ToList();
            info.starNum_Goal = row[headContents.IndexOf("starNum_Goal")].Split(';').Select(int.Parse).ToList();
            info.starNum_Jump = row[headContents.IndexOf("starNum_Jump")].Split(';').Select(int.Parse).ToList();
            starNumInfos.Add(info);
        }
    }
}
