/*
 * Caches one component per name, creating a GameObject with that name and adding T on the first
 * request or after the cached component is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JalveTia
{
    /// <summary>
    /// 按名字取场景里唯一的组件：第一次取时创建同名物体并挂上组件。
    /// </summary>
    public static class Singletons
    {
        //名字 -> 组件
        static Dictionary<string, Component> _comps = new Dictionary<string, Component>();

        public static T Get<T>(string name) where T : Component
        {
            Component comp;
            // 已销毁的组件 == null，当作没有，重新创建
            if (!_comps.TryGetValue(name, out comp) || comp == null)
            {
                comp = new GameObject(name).AddComponent<T>();
                _comps[name] = comp;
            }
            // If a name was first used with one type and is later requested with another, this
            // cast throws.
            return (T)comp;
        }
    }
}
