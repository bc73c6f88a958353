/*
 * Tracks one unit type's template, all created units and the subset currently taken. A unit is
 * Work while it is in workUnits and Idle otherwise; take and giveBack only add it to or remove it
 * from that subset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JalveTia.Pool
{
    /// <summary>
    /// 一种单元的列表：模版、全部单元，以及被取出还没还回的单元。
    /// </summary>
    public class Pool_List
    {
        //新单元的模版
        internal GameObject template;
        //列表里的全部单元
        internal List<Pool_Unit> units = new List<Pool_Unit>();
        //正在使用的单元
        List<Pool_Unit> workUnits = new List<Pool_Unit>();

        public void setTemplate(GameObject template)
        {
            this.template = template;
        }

        //取出的单元为 Work，其余为 Idle
        public Pool_Type stateOf(Pool_Unit unit)
        {
            // Contains is a linear scan, so its cost grows with the number of taken units.
            return workUnits.Contains(unit) ? Pool_Type.Work : Pool_Type.Idle;
        }

        //取出
        public void take(Pool_Unit unit)
        {
            // There is no duplicate check: taking a unit twice adds it twice, and a single
            // giveBack then leaves it Work.
            workUnits.Add(unit);
        }

        //还回
        public void giveBack(Pool_Unit unit)
        {
            workUnits.Remove(unit);
        }
    }
}
