/*
 * Keeps track of the balls and other items spawned for the dunk mode. CreateOne finds a component
 * pool by the name "Pool_" plus the chosen prefab's name through Singletons, then parents that
 * pool under this object. It takes a GoalItem from the pool, places it and records it in
 * createGoalItemList. DesObjAll later puts each recorded item's Rigidbody to sleep, calls restore
 * on it and empties the list. _instance is set only in OnInitFirst, so other classes can reach the
 * pool only after that step.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using JalveTia;
using JalveTia.Pool;
using JalveTia.Comp;

//灌篮模式的球对象池
public class GoalPool : BaseBehavior

{
    /// <summary>
    /// Static handle that GoalRunLayer uses to call DesObjAll; it is null until OnInitFirst has
    /// run.
    /// </summary>
    public static GoalPool _instance;

    [Header("所有球预设")]
    public List<GameObject> goalList;

    /// <summary>
    /// Holds the pool found by the most recent CreateOne call and is reassigned on every call.
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp goalPool;

    [Header("生产的Scene列表")]
    public List<GoalItem> createGoalItemList;

    private void OnEnable()
    {
    }

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()

    {
    }

    protected override void OnUpdate()
    {
    }

    /// <summary>
    /// 清空生产的全部物体
    /// </summary>
    public void DesObjAll()
    {
        for (int i = 0; i < createGoalItemList.Count; i++)
        {
            // The Rigidbody is put to sleep before restore so any motion left from play stops
            // first.
            createGoalItemList[i].transform.GetComponent<Rigidbody>().Sleep();
            createGoalItemList[i].restore();
            //回收对象池
        }

        createGoalItemList.Clear();
        // A new list replaces the cleared one, so any reference still held to the old list sees it
        // empty.
        createGoalItemList = new List<GoalItem>();
    }


    /// <summary>
    ///  从对象池获取一个对象
    /// </summary>
    /// <param name="target"></param>
    /// <param name="goalItemType"></param>
    /// <param name="_index"></param>
    /// <param name="isReady"></param>
    public GoalItem CreateOne(Vector3 target, GoalItemType goalItemType,int _index,bool isReady = false)
    {
        //组件id
        // The enum value doubles as an index into goalList, so the prefab order in goalList must
        // match the GoalItemType order.
        int _id = (int)goalItemType;
        //组件对象池名字
        var goalObjName = "Pool_" + goalList[_id].name;
        //获取指定名称的组件对象池
        goalPool = Singletons.Get<Pool_Comp>(goalObjName);
        //设置获取一个单写对象的模版
        goalPool.getList<GoalItem>().setTemplate(goalList[_id]);
        //将容器挂载到CreateScene（灌篮模式）下面
        goalPool.transform.SetParent(this.transform);
        // The pool container is reset to the local origin with unit scale on every call, so items
        // it holds sit relative to this object.
        goalPool.transform.localPosition = new Vector3(0f, 0f, 0);
        goalPool.transform.localScale = new Vector3(1f, 1f, 1f);
        //从容器获子物件并实例化
        GoalItem one = goalPool.takeUnit<GoalItem>();
       
        //发射器预设需要设置取消激活。需要守门员点击才出来
        if (isReady)

        {
            one.gameObject.SetActive(false);
        }

        else

        {
            one.gameObject.SetActive(true);

        }
        //物件类型
        one._itemType = goalItemType;
        //默认为篮球（需要判断碰撞）
        if (one._itemType == GoalItemType.GoalItem_Ball)
        {
            // Only balls take the index; other item types keep whatever _index they already had.
            one._index = _index;
        }
        //篮球从池内获取是未激活状态，激活后调用一次Info
        one.transform.position = target;
        one.transform.rotation = Quaternion.Euler(Vector3.zero);
        // Info runs after the position and rotation are set, so it sees the item's final
        // placement.
        one.transform.GetComponent<GoalItem>().Info();

        // Recording the item here is what lets DesObjAll find and restore it later.
        createGoalItemList.Add(one);
        //返回该组件对象
        return one;
    }
}
