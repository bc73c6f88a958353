using System;
using System.Collections.Generic;

/// <summary>
/// 事件中心：按 EventKey 登记监听，触发时逐个调用。
/// </summary>
public class EventManager : MonoSingleton<EventManager>
{
    private Dictionary<EventKey, List<Action>> _events = new Dictionary<EventKey, List<Action>>();

    //添加监听
    public void AddEvent(EventKey key, Action action)
    {
        if (!_events.ContainsKey(key))
        {
            _events.Add(key, new List<Action>());
        }
        _events[key].Add(action);
    }

    //移除监听
    public void DelEvent(EventKey key, Action action)
    {
        if (_events.ContainsKey(key))
        {
            _events[key].Remove(action);
        }
    }

    /// <summary>
    /// Calls every listener of the key. It walks a copy, so a listener may add or remove
    /// listeners while it runs.
    /// </summary>
    public void TriggerEvent(EventKey key)
    {
        if (_events.ContainsKey(key))
        {
            foreach (Action action in new List<Action>(_events[key]))
            {
                action();
            }
        }
    }
}
