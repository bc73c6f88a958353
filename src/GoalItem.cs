/*
 * A pooled dunk-mode object. The pool sets its parent list, state asks that list whether the
 * object is taken, and restore gives it back and hides it. Its triggers pass the other collider's
 * name to GoalControl or ShootPlayer, depending on the item type.
 */
using UnityEngine;
using JalveTia.Pool;

/// <summary>
/// 灌篮模式里从对象池取出的物件（篮球、钻石、炸弹……）。
/// </summary>
public class GoalItem : MonoBehaviour, Pool_Unit
{
    [Header("物件类型")]
    public GoalItemType _itemType;

    [Header("篮球编号")]
    public int _index;

    //所属的对象池列表
    Pool_List _parentList;

    /// <summary>
    /// 放好位置后调用：唤醒刚体，速度清零
    /// </summary>
    public void Info()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        // Clears velocity left from the previous use, so a reused ball starts at rest where it was
        // placed.
        body.velocity = Vector3.zero;
        body.WakeUp();
    }

    //被列表取出为 Work，还回后为 Idle
    public Pool_Type state()
    {
        // Without a parent list the unit counts as Idle.
        return _parentList == null ? Pool_Type.Idle : _parentList.stateOf(this);
    }

    public void setParentList(object parentList)
    {
        _parentList = (Pool_List)parentList;
    }

    //碰撞：灌篮的篮球交给灌篮控制，投篮的篮球交给投手
    void OnTriggerEnter(Collider other)
    {
        if (_itemType == GoalItemType.GoalItem_Ball)
        {
            GoalControl._instance.BallTouch(this, other.name);
        }
        else if (_itemType == GoalItemType.GoalItem_BSK)
        {
            ShootPlayer._instance.BallTouch(this, other.name);
        }
    }

    //回收：还回列表并隐藏
    public void restore()
    {
        _parentList.giveBack(this);
        gameObject.SetActive(false);
    }
}
