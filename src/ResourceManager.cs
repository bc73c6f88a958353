/*
 * Loads every AssetBundle listed in the streaming-assets manifest and caches their assets in a
 * dictionary keyed first by runtime type, then by name. LoadResource starts one async open per
 * bundle. Update handles one finished request per frame: bundles named in syncLoadAssets load
 * their assets at once, and the rest go to LoadAssetsAsync, which waits until every bundle is
 * open. Both paths pass each asset to ParseObj and unload the bundle file a second later while
 * keeping the loaded objects. GetResource reads the cache, and LoadSprite stores downloaded web
 * images in the same cache under their URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

public class ResourceManager : MonoSingleton<ResourceManager>
{
    #region AssetBundle

    /// <summary>
    /// 加载进度
    /// </summary>
    [HideInInspector]
    public float loadPercent = 0f;

    /// <summary>
    /// 用于进度计算，正在加载中的总文件数
    /// </summary>
    private float loadingCount = 0;

    /// <summary>
    /// 用于进度计算，加载文件数量
    /// </summary>
    private float loadCount = 0;

    /// <summary>
    /// 同步加载的资源
    /// </summary>
    [SerializeField]
    [Header("同步加载的资源")]
    private List<string> syncLoadAssets;


    #region 测试用
    [Header("测试用，第几关")]
    public int lv = 0;
    [Header("测试跳跃模式")]
    public int _lv;
    [Header("测试灌篮模式")]
    public int Lv;
    #endregion

    #endregion

    /// <summary>
    /// 资源字典
    /// <para>资源池</para>
    /// <para>Type   Type类---等同于唯一标识 Type gettype("Point")</para>
    /// <para>string 游戏对象的名字</para>
    /// <para>object 具体的公共变量，int ，list，obj， gamobj，</para>
    /// </summary>
    private Dictionary<System.Type, Dictionary<string, object>> resourceDic = new Dictionary<System.Type, Dictionary<string, object>>();

    /// <summary>
    /// 资源延迟加载时间
    /// </summary>
    [SerializeField]
    [Header("资源延迟加载时间")]
    private float delayLoadTime = 1f;




    /// <summary>
    /// 资源加载拆包
    /// </summary>
    public List<AssetBundleCreateRequest> assetBundleCreateRequests = new List<AssetBundleCreateRequest>();
    /// <summary>
    /// 资源加载分解包
    /// </summary>
    public List<AssetBundleRequest> assetBundleRequests = new List<AssetBundleRequest>();

    /// <summary>
    /// Names the manifest bundle file under streamingAssetsPath; LoadResource sets it to "Android"
    /// again before using it.
    /// </summary>
    string platformName = "Android";

    public override void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        StartCoroutine(LoadResource());
    }

    /// <summary>
    /// 加载AB包
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadResource()
    {
        platformName = "Android";
        // Waiting zero seconds still yields, so bundle loading begins on a later frame than Start.
        yield return new WaitForSeconds(0);


        // The bundle named after the platform holds the AssetBundleManifest, which lists every
        // other bundle to open.
        AssetBundle assetBundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, platformName));

        AssetBundleManifest manifest = assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        loadPercent = 0;
        // loadCount is the divisor for progress in Update. For example, 4 bundles mean each
        // handled request adds 0.25 to loadPercent.
        loadCount = manifest.GetAllAssetBundles().Length;
        foreach (string bundleName in manifest.GetAllAssetBundles())
        {
            AssetBundleCreateRequest abr = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, bundleName));
            assetBundleCreateRequests.Add(abr);
        }
    }

    /// <summary>
    /// Only the first finished request is handled each frame. The break after Remove is required,
    /// because changing the list inside foreach would make the next iteration throw.
    /// </summary>
    private void Update()
    {
        //遍历所有的请求
        foreach (AssetBundleCreateRequest item in assetBundleCreateRequests)
        {
            //当前请求是否已经完成
            if (item.isDone)
            {
                //是否是需要同步加载的加载资源
                if (syncLoadAssets.Contains(item.assetBundle.name))
                {
                    //同步加载资源，加载资源
                    UnityEngine.Object[] objs = item.assetBundle.LoadAllAssets();
                    //解析资源
                    foreach (var obj in objs)
                    {
                        ParseObj(obj);
                    }
                    //延迟卸载 只卸载文件，不卸载资源内存
                    StartCoroutine(UnloadAssetBundle(item.assetBundle));
                }
                else
                {
                    //异步加载资源
                    StartCoroutine(LoadAssetsAsync(item.assetBundle));
                }

                //移除已完成
                assetBundleCreateRequests.Remove(item);
                loadingCount++;
                // For example, with loadCount 4, the third handled request sets loadPercent to 3 /
                // 4 = 0.75.
                loadPercent = loadingCount / loadCount;
                break;
            }
        }
    }

    /// <summary>
    /// 获取资源对象，执行初始化，获取对象前，先加载资源包
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    public T GetResource<T>(string name)
    {
        // Entries are stored under the concrete runtime type recorded by ParseObj, so T must be
        // that exact type, not a base class.
        if (resourceDic.ContainsKey(typeof(T)) && resourceDic[typeof(T)].ContainsKey(name))
        {
            //ab包加载来的资源
            return (T)resourceDic[typeof(T)][name];
        }
        else
        {
            // For value types this yields their zero value.
            return default(T);//default(T)返回类型null
        }
    }

    /// <summary>
    ///  从网页上加载图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    public void LoadSprite(string url, Action<Sprite> callback)
    {
        if (!resourceDic.ContainsKey(typeof(Sprite)))
        {
            resourceDic.Add(typeof(Sprite), new Dictionary<string, object>());
        }
        // A cached URL is answered immediately; otherwise a download starts. Two calls for the
        // same URL made before the first finishes each start their own download.
        if (resourceDic[typeof(Sprite)].ContainsKey(url))
        {
            if (callback != null)
            {
                callback(resourceDic[typeof(Sprite)][url] as Sprite);
            }
        }
        else
        {
            if (!resourceDic[typeof(Sprite)].ContainsKey(url))
            {
                StartCoroutine(DownloaderImage(url, callback));
            }
        }
    }

    /// <summary>
    /// 下载远程的图片
    /// </summary>
    /// <returns></returns>
    private IEnumerator DownloaderImage(string url, Action<Sprite> callback)
    {
        //具有缓存功能
        WWW www = new WWW(url);
        yield return www;
        // On an error the callback receives null and nothing is cached, so a later call for the
        // same URL downloads again.
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D tex2d = www.texture;
            // The sprite covers the whole texture, with its pivot at the bottom-left corner
            // (Vector2.zero).
            Sprite sprite = Sprite.Create(tex2d, new Rect(0, 0, tex2d.width, tex2d.height), Vector2.zero);
            // A sprite is cached whether or not a callback was given.
            if (!resourceDic.ContainsKey(typeof(Sprite)))
            {
                resourceDic.Add(typeof(Sprite), new Dictionary<string, object>());
            }
            resourceDic[typeof(Sprite)][url] = sprite;
            //图片加载完之后需要执行的回调
            if (callback != null)
            {
                callback(sprite);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(null);
            }
        }
    }

    /// <summary>
    /// 异步
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadAssetsAsync(AssetBundle assetBundle)
    {
        //等待进度加载完成
        while (loadPercent < 1f)
        {
            yield return null;
        }
        //延迟资源加载时间
        yield return new WaitForSeconds(delayLoadTime);
        // This point is reached only after every bundle request has been handled (loadPercent at
        // 1) plus delayLoadTime seconds, which holds the async bundles back until all bundles are
        // open.
        AssetBundleRequest assetBundleRequest = assetBundle.LoadAllAssetsAsync();

        //等待资源加载完成
        while (!assetBundleRequest.isDone)
        {
            yield return null;
        }
        UnityEngine.Object[] objs = assetBundleRequest.allAssets;
        foreach (var obj in objs)
        {
            ParseObj(obj);
        }
        StartCoroutine(UnloadAssetBundle(assetBundle));
    }

    /// <summary>
    /// 缓存资源
    /// </summary>
    /// <param name="obj"></param>
    private void ParseObj(UnityEngine.Object obj)
    {
        // The cache is keyed by runtime type, then by name; a later asset with the same type and
        // name replaces the earlier one.
        if (!resourceDic.ContainsKey(obj.GetType()))
        {
            resourceDic.Add(obj.GetType(), new Dictionary<string, object>());
        }

        if (resourceDic[obj.GetType()].ContainsKey(obj.name))
        {
            resourceDic[obj.GetType()][obj.name] = obj;
        }
        else
        {
            resourceDic[obj.GetType()].Add(obj.name, obj);
        }
    }


    /// <summary>
    /// 释放AB包加载的资源
    /// </summary>
    /// <returns></returns>
    IEnumerator UnloadAssetBundle(AssetBundle bundle, bool unloadAllLoadedObjects = false)
    {
        yield return new WaitForSeconds(1);
        // With the default false, only the bundle file is freed, and the assets already cached by
        // ParseObj stay usable.
        bundle.Unload(unloadAllLoadedObjects);
    }
}
