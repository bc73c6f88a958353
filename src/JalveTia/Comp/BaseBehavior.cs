/*
 * Base component that splits setup into OnInitFirst at Awake and OnInitSecond at Start, and calls
 * OnUpdate each frame only after both have run. Subclasses override these hooks, because the Unity
 * messages themselves are private here.
 */
using UnityEngine;

namespace JalveTia.Comp
{
    /// <summary>
    /// 组件基类：Awake 时调用 OnInitFirst，Start 时调用 OnInitSecond，两步都完成后每帧调用 OnUpdate。
    /// </summary>
    public class BaseBehavior : MonoBehaviour
    {
        //初始化进度
        InitState _initState = InitState.NothingInited;

        void Awake()
        {
            OnInitFirst();
            _initState = InitState.FirstInited;
        }

        void Start()
        {
            OnInitSecond();
            // The state advances only after the hook returns, so an exception in OnInitSecond
            // keeps OnUpdate from ever running.
            _initState = InitState.SecondInited;
        }

        void Update()
        {
            // 两步初始化都完成后才开始每帧更新
            if (_initState == InitState.SecondInited)
            {
                OnUpdate();
            }
        }

        //第一步初始化（Awake），子类按需重写
        protected virtual void OnInitFirst()
        {
        }

        //第二步初始化（Start），子类按需重写
        protected virtual void OnInitSecond()
        {
        }

        //每帧更新，子类按需重写
        protected virtual void OnUpdate()
        {
        }
    }
}
