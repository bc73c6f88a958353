/// <summary>
/// Members are numbered by position, so new obstacle kinds belong at the end to keep stored values,
/// e.g. Lipstick_3 is 44.
/// </summary>
public enum ObsType
{
    Box,//立方体
    Zhuzi,//柱子
    Shizijia,
    Jianci,//尖刺
    Chilun,//齿轮
    Lunzi,//轮子
    Bulge,//凸起
    Dachui,//大锤
    Chazi,
    Zhadan,//炸弹
    Ball,
    People,
    Money,
    Car_1,//小车
    Car_2,
    Tiaoban,//跳板
    Obs_1,//苹果
    Obs_2,//草莓
    Obs_3,//香蕉
    Obs_4,//西瓜
    Obs_5,//香橙
    Obs_6,//菠萝蜜
    Obs_7,//榴莲
    Obs_8,//BOX_1左右摇摆
    Obs_9,//直径2
    Qiu,//球
    Coin,//金币
    Jindan,//金蛋
    Key,//钥匙
    Diamond,//钻石
    Cylinder,//圆柱体
    Hourglass,//沙漏
    Obs_10,//大型火星
    Spike,//大型尖刺
    Cross,//十字
    Triangle,//三角形
    Pyramid,//金字塔
    Polyhedron,//多面体
    Plane,//平面
    Gantanhao,//感叹号
    Gun_1,//机枪
    Gun_2,//枪
    Lipstick_1,//口红1
    Lipstick_2,//口红2
    Lipstick_3,//口红3
}
