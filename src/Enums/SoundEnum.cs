namespace Enums
{


    /// <summary>
    /// Two kinds, music and effects: SoundMusic is 0 and SoundEffect is 1.
    /// </summary>
    public enum SoundType
    {
        SoundMusic,
        SoundEffect
    }

    /// <summary>
    /// Values are positional, so new sounds belong at the end to keep existing ids, e.g. Coin is
    /// 16.
    /// </summary>
    public enum SoundId
    {
        MusicPoint,//点击模式
        MusicWar,//挑战模式
        MusicMerge,//合成模式
        DownGround,//落地声
        DownFeng,//加速风速
        Pass,//通关
        Dead,
        Caidai,//获得彩带
        S1,//七彩色
        S2,//冰淇淋
        S3,//大房间音乐
        S4,//链球
        S5,
        S6,
        Btn,
        BuyBall,//购买球音效
        Coin,//收入或支出金币
        GetNewball,//获得新球
        MakeCoin,//生成金币
        Merge,//合成
        Openbox,//打开宝箱
        SwithTank,//切换水族箱
        UpLv,//升级
        Down,//下坠掉落
        Jianci,//尖刺排队
        Bulge,//凸起球撞击
        Tiaoban,//跳板弹起来
        DownWater,//掉入水中
        VO_3,
        VO_2,
        VO_GO,
        VO_Ready,
        Daojishi,
        BallCollider,
        CollectBox,//吸收宝箱
        GetKey,//钥匙生成
        CollectKey,//收集钥匙
        Box_Coin,//生成金币音效

        Open_BoxUI, //打开宝箱界面
        Success,//种子增长
        Jiesuo,//解锁成功
        Match,//挑战Match
        Success0,//挑战成功0
        Fail,//失败
        Star1,//挑战星星1
        Star2,//挑战星星2
        Star3,//挑战星星3
        Niudan,//扭蛋

        MusicGoal_1,//终点模式背景音乐1
        MusicGoal_2,//终点模式背景音乐2
        MusicGoal_3,//终点模式背景音乐3

        jump,//跳板弹起声
        jindan,//金蛋生成
        Boom,
        GetDia,

        R_prop,//道具形成时音效
    }
}
