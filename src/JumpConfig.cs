/*
 * Jump-mode level table built from parsed rows: ReSetData clears it and adds one JumpInfo per row,
 * reading cells by header name, so the column order does not matter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class JumpInfo
{
    public int id;
    [Header("本关要跳跃的次数")]
    public int JumpNum;
}

/// <summary>
/// 跳跃模式配置表：按关卡顺序排列。
/// </summary>
public class JumpConfig : ScriptableObject, IConfig
{
    public List<JumpInfo> _jumpInfo = new List<JumpInfo>();

    public void ReSetData(List<string> headContents, List<List<string>> data)
    {
        _jumpInfo.Clear();
        foreach (List<string> row in data)
        {
            JumpInfo info = new JumpInfo();
            // int.Parse throws on a non-numeric cell, and a missing header gives index -1, which
            // throws on the row lookup.
            info.id = int.Parse(row[headContents.IndexOf("id")]);
            info.JumpNum = int.Parse(row[headContents.IndexOf("JumpNum")]);
            _jumpInfo.Add(info);
        }
    }
}
