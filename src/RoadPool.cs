/*
 * Builds and clears track objects. CreatePointRoad lays the current level's road pieces end to end
 * along local z, CreateOne adds an arena map under a given parent, and DesObjAll destroys
 * everything both have added. Both kinds share createRoadList, so the next checkpoint piece is
 * placed after whatever object was added last.
 */
using System.Collections.Generic;
using UnityEngine;

//闯关模式的路段和竞技模式的地图
public class RoadPool : MonoBehaviour
{
    public static RoadPool _instance;

    [Header("生产的路段和地图")]
    public List<GameObject> createRoadList = new List<GameObject>();

    [Header("最后一段路的下标")]
    public int endIndex;

    [Header("竞技模式场次（轮流用三张地图）")]
    public int warID;

    [Header("雾的颜色（0-6 闯关场景，8 无尽模式）")]
    public List<Color> fogColorList;

    [Header("路面材质")]
    public Material NewRoadMat;
    [Header("路面贴图（7 个场景）")]
    public List<Texture> NewRoadTexture;

    [Header("竞技模式地图预设")]
    public List<GameObject> warRoadList;

    [Header("每段路的长度")]
    public float roadLength = 100f;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 创建当前关卡的第 i 段路，接在上一段后面
    /// </summary>
    public void CreatePointRoad(int i)
    {
        // i must be below the count of the level's roadName list, and a level with no row in the
        // road table makes this line throw.
        string roadName = ConfigManager.Instance.roadNameConfig.GetRoadNameInfo(AppData.Instance.CurrentPoint).roadName[i];
        GameObject road = Instantiate(MonoSingleton<ResourceManager>.Instance.GetResource<GameObject>(roadName), transform);
        float z = 0;
        if (createRoadList.Count > 0)
        {
            // With roadLength 100, successive pieces land at z 0, 100, 200 relative to this
            // transform.
            z = createRoadList[createRoadList.Count - 1].transform.localPosition.z + roadLength;
        }
        road.transform.localPosition = new Vector3(0, 0, z);
        createRoadList.Add(road);
    }

    /// <summary>
    /// 创建竞技模式的第 index 张地图
    /// </summary>
    public void CreateOne(Transform parent, int index, bool isShow)
    {
        GameObject war = Instantiate(warRoadList[index], parent);
        war.SetActive(isShow);
        createRoadList.Add(war);
    }

    /// <summary>
    /// 清空生产的全部路段
    /// </summary>
    public void DesObjAll()
    {
        foreach (GameObject road in createRoadList)
        {
            Destroy(road);
        }
        createRoadList.Clear();
    }
}
