/*
 * Spawns effect prefabs by list index under this object at a given world position and returns the
 * EffectItem component on the new instance.
 */
using System.Collections.Generic;
using UnityEngine;

//特效生成
public class EffectPool : MonoBehaviour
{
    public static EffectPool _instance;

    [Header("特效预设（4 为开礼盒）")]
    public List<GameObject> effects;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 在 pos 处生成第 index 个特效
    /// </summary>
    public EffectItem CreateOne(Vector3 pos, int index)
    {
        GameObject effect = Instantiate(effects[index], transform);
        // Setting the world position after parenting places the effect at pos whatever the
        // parent's own transform is.
        effect.transform.position = pos;
        return effect.GetComponent<EffectItem>();
    }
}
