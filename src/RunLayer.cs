using UnityEngine;

/// <summary>
/// Run layer with no behavior of its own beyond BaseLayer; UIMgr reads _instance for the back key.
/// </summary>
public class RunLayer : BaseLayer
{
    public static RunLayer _instance;

    void Awake()
    {
        _instance = this;
    }
}
