/*
 * Component pool keyed by unit type. getList creates a Pool_List for a type on first request.
 * takeUnit reuses the first idle unit, or instantiates the list's template under this object and
 * registers the new unit with the list. The returned unit is always marked as taken, and units
 * give themselves back through their list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JalveTia.Pool
{
    /// <summary>
    /// 组件对象池：每种单元类型一个列表，新单元创建在池子下面。
    /// </summary>
    public class Pool_Comp : MonoBehaviour
    {
        //单元类型 -> 列表
        Dictionary<Type, Pool_List> lists = new Dictionary<Type, Pool_List>();

        public Pool_List getList<T>()
        {
            Pool_List list;
            if (!lists.TryGetValue(typeof(T), out list))
            {
                list = new Pool_List();
                lists.Add(typeof(T), list);
            }
            return list;
        }

        /// <summary>
        /// 取一个单元：先用空闲的，没有就用模版新建一个；取出的单元处于 Work。
        /// </summary>
        public T takeUnit<T>() where T : Component, Pool_Unit
        {
            Pool_List list = getList<T>();
            T one = null;
            foreach (Pool_Unit unit in list.units)
            {
                if (unit.state() == Pool_Type.Idle)
                {
                    // Idleness comes from each unit's state(), which for GoalItem asks its parent
                    // list.
                    one = (T)unit;
                    break;
                }
            }
            if (one == null)
            {
                // A new list has no template, so setTemplate must be called on it before the first
                // unit is created.
                one = Instantiate(list.template, transform).GetComponent<T>();
                one.setParentList(list);
                list.units.Add(one);
            }
            list.take(one);
            return one;
        }
    }
}
