/*
 * Holds each level's list of road resource names. ReSetData rebuilds it from table rows, and
 * GetRoadNameInfo finds an entry by level id, giving null when no row has that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class RoadNameInfo
{
    public int id;
    [Header("本关的路面（资源名）")]
    public List<string> roadName;
}

/// <summary>
/// 路面配置表：每关依次创建的路面名，表格的列表格子用 ';' 分隔。
/// </summary>
public class RoadNameConfig : ScriptableObject, IConfig
{
    public List<RoadNameInfo> roadNameInfos = new List<RoadNameInfo>();

    public RoadNameInfo GetRoadNameInfo(int id)
    {
        return roadNameInfos.Find(info => info.id == id);
    }

    public void ReSetData(List<string> headContents, List<List<string>> data)
    {
        roadNameInfos.Clear();
        foreach (List<string> row in data)
        {
            RoadNameInfo info = new RoadNameInfo();
            info.id = int.Parse(row[headContents.IndexOf("id")]);
            // A cell such as "RoadA;RoadB" gives two names; an empty cell gives a list with one
            // empty name.
            info.roadName = row[headContents.IndexOf("roadName")].Split(';').ToList();
            roadNameInfos.Add(info);
        }
    }
}
