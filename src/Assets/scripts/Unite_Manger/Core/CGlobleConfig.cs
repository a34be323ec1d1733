using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 全局配置：资源路径、加密、战斗地图格子、游戏常量、设备与账号信息、全局状态
/// </summary>
public static class CGlobleConfig
{
    #region 资源路径

    /// <summary>
    /// 随包发布的资源包（<名字>.sellelio）所在目录：StreamingAssets
    /// </summary>
    public static string RES_PATH_PRFIX
    {
        get { return "file://" + Application.streamingAssetsPath + "/"; }
    }

    /// <summary>
    /// 后下载的资源包所在目录：CSystemDownLoadResourceUIManager 把下载的 Res1/Res2 解压到 persistentDataPath
    /// </summary>
    public static string LATER_RES_PATH_PRFIX
    {
        get { return "file://" + Application.persistentDataPath + "/"; }
    }

    #endregion

    #region 加密

    // 资源包与存档的加密：RC4 流密码，密钥固定在此。
    // 每次调用都从密钥重新生成密钥流，与数据逐字节异或，所以加密和解密是同一运算：GetCrypto(SetCrypto(x)) == x。
    private static readonly byte[] CRYPTO_KEY = System.Text.Encoding.UTF8.GetBytes("TaTaXiYou@Sellelio");

    private static byte[] Rc4(byte[] data)
    {
        byte[] s = new byte[256];
        for (int i = 0; i < 256; i++)
        {
            s[i] = (byte)i;
        }
        int j = 0;
        for (int i = 0; i < 256; i++)
        {
            j = (j + s[i] + CRYPTO_KEY[i % CRYPTO_KEY.Length]) & 0xFF;
            byte t = s[i]; s[i] = s[j]; s[j] = t;
        }

        byte[] result = new byte[data.Length];
        int a = 0;
        int b = 0;
        for (int k = 0; k < data.Length; k++)
        {
            a = (a + 1) & 0xFF;
            b = (b + s[a]) & 0xFF;
            byte t = s[a]; s[a] = s[b]; s[b] = t;
            result[k] = (byte)(data[k] ^ s[(s[a] + s[b]) & 0xFF]);
        }
        return result;
    }

    /// <summary>
    /// 解密（下载的资源包、读出的存档）
    /// </summary>
    public static byte[] GetCrypto(byte[] data)
    {
        return Rc4(data);
    }

    /// <summary>
    /// 加密（打包的资源包、写入的存档）
    /// </summary>
    public static byte[] SetCrypto(byte[] data)
    {
        return Rc4(data);
    }

    #endregion

    #region 类型转换

    /// <summary>
    /// 把配置表里的值（字符串、JsonData 等）转成 T：按其字符串用不变区域格式转换
    /// </summary>
    public static T ChangeType<T>(this object obj)
    {
        return (T)Convert.ChangeType(obj.ToString(), typeof(T), CultureInfo.InvariantCulture);
    }

    #endregion

    #region 战斗地图格子

    // 战斗地图是 13 列 x 7 行的格子，下标从 0 开始按行排列：index = 行 * 13 + 列。
    // 第 0 行在屏幕最上方（z 最大），第 0 列在最左边（x 最小）；index - 13 是上面一格，index + 1 是右边一格。
    // 场景预设放在原点，格子阵的中心就是世界原点，地面是 y = 0 的 x-z 平面。
    private const int MAP_COLUMN = 13;
    private const int MAP_ROW = 7;

    /// <summary>
    /// 一个格子的宽（世界单位，x 方向）
    /// </summary>
    public const float SCENE_ITEM_WIDTH = 2f;

    /// <summary>
    /// 一个格子的高（世界单位，z 方向）
    /// </summary>
    public const float SCENE_ITEM_HEIGHT = 2f;

    /// <summary>
    /// 沿 z 方向移动时速度的换算系数：速度按格子宽换算成世界单位，z 方向一格是格子高
    /// </summary>
    public const float BASE_PARAM = SCENE_ITEM_HEIGHT / SCENE_ITEM_WIDTH;

    /// <summary>
    /// 格子中心的世界坐标
    /// </summary>
    public static Vector3 GetRealPoint(int index)
    {
        return GetRealPoint(index, EAnchorType.Center);
    }

    /// <summary>
    /// isCenter 为真取格子中心，否则取格子左上角
    /// </summary>
    public static Vector3 GetRealPoint(int index, bool isCenter)
    {
        return GetRealPoint(index, isCenter ? EAnchorType.Center : EAnchorType.TopLeft);
    }

    /// <summary>
    /// 格子上某个锚点的世界坐标
    /// </summary>
    public static Vector3 GetRealPoint(int index, EAnchorType anchor)
    {
        int column = index % MAP_COLUMN;
        int row = index / MAP_COLUMN;
        float x = (column - (MAP_COLUMN - 1) * 0.5f) * SCENE_ITEM_WIDTH;
        float z = ((MAP_ROW - 1) * 0.5f - row) * SCENE_ITEM_HEIGHT;

        switch (anchor)
        {
            case EAnchorType.TopLeft:
            case EAnchorType.CenterLeft:
            case EAnchorType.BottomLeft:
                x -= SCENE_ITEM_WIDTH * 0.5f;
                break;
            case EAnchorType.TopRight:
            case EAnchorType.CenterRight:
            case EAnchorType.BottomRight:
                x += SCENE_ITEM_WIDTH * 0.5f;
                break;
        }
        switch (anchor)
        {
            case EAnchorType.TopLeft:
            case EAnchorType.Top:
            case EAnchorType.TopRight:
                z += SCENE_ITEM_HEIGHT * 0.5f;
                break;
            case EAnchorType.BottomLeft:
            case EAnchorType.Bottom:
            case EAnchorType.BottomRight:
                z -= SCENE_ITEM_HEIGHT * 0.5f;
                break;
        }
        return new Vector3(x, 0f, z);
    }

    #endregion

    #region 游戏常量

    /// <summary>
    /// 活力值上限
    /// </summary>
    public const int maxLifeNum = 5;

    /// <summary>
    /// 恢复一点活力值的时间（秒）
    /// </summary>
    public const float MaxLifeTime = 1800f;

    /// <summary>
    /// 唐僧消化一点饱食度的时间（秒）
    /// </summary>
    public const float MaxEatTime = 60f;

    /// <summary>
    /// 唐僧每消化一点饱食度得到的经验
    /// </summary>
    public const float MaxGetExp = 10f;

    /// <summary>
    /// 唐僧最高等级
    /// </summary>
    public const float MaxLevel = 20f;

    /// <summary>
    /// 战斗中购买一点英雄技能能量的元宝
    /// </summary>
    public const float SKILL_HERO_GOLD = 10f;

    /// <summary>
    /// 补签一天的元宝
    /// </summary>
    public const float AddCheckGold = 20f;

    // 英雄升到下一星所需的碎片数，下标为当前星级 - 1
    private static readonly int[] HERO_DEBRIS_MAX = { 10, 20, 50, 100 };

    /// <summary>
    /// 当前星级的英雄升到下一星所需的碎片数（5 星已满，按最后一档算）
    /// </summary>
    public static int GetHeroDebrisMax(int star)
    {
        int index = Math.Min(Math.Max(star - 1, 0), HERO_DEBRIS_MAX.Length - 1);
        return HERO_DEBRIS_MAX[index];
    }

    /// <summary>
    /// 英雄的资源是否可用。
    /// isDownLoad 为假：只看是否随包发布（ID 1~4、6、8、14、16、19、20 在随包资源里，其余在英雄资源包里）；
    /// isDownLoad 为真：随包发布的，或英雄资源包已下载（下载完成时记下 PlayerPrefs "DownloadTower" = 1，登录时 CGameData.IsDownLoadTower 也由它读出）。
    /// </summary>
    public static bool IsDownLoadTower(int towerId, bool isDownLoad)
    {
        bool inPackage = towerId <= 4 || towerId == 6 || towerId == 8 || towerId == 14 || towerId == 16 || towerId == 19 || towerId == 20;
        if (!isDownLoad)
        {
            return inPackage;
        }
        return inPackage || PlayerPrefs.GetInt("DownloadTower", 0) == 1;
    }

    #endregion

    #region 界面

    // 按下按钮时的缩放
    private const float PRESS_SCALE = 0.9f;

    /// <summary>
    /// 按钮按下缩小、松开复原
    /// </summary>
    public static void OnPressHandleEvent(GameObject obj, bool pressed)
    {
        obj.transform.localScale = pressed ? Vector3.one * PRESS_SCALE : Vector3.one;
    }

    /// <summary>
    /// 给物体一个从 from 缩放到 to 的 TweenScale（延迟 delay 秒开始），返回它以便添加结束回调
    /// </summary>
    public static TweenScale AddToweenScale(GameObject obj, Vector3 from, Vector3 to, float duration, float delay = 0f, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once)
    {
        obj.transform.localScale = from;
        TweenScale tween = TweenScale.Begin(obj, duration, to);
        tween.from = from;
        tween.delay = delay;
        tween.method = method;
        tween.style = style;
        tween.onFinished.Clear();
        return tween;
    }

    /// <summary>
    /// 给物体一个从 from 转到 to（欧拉角）的 TweenRotation
    /// </summary>
    public static TweenRotation AddToweenRotation(GameObject obj, Vector3 from, Vector3 to, float duration)
    {
        TweenRotation tween = TweenRotation.Begin(obj, duration, to);
        tween.from = from;
        tween.onFinished.Clear();
        return tween;
    }

    #endregion

    #region 相机（CameraManager 设置）

    public static Camera SceneCamera;
    public static Camera UICamera;
    public static Camera LightCamera;
    public static Camera LookCamera;
    public static Camera UIAddCamera;

    /// <summary>
    /// 结算时截的屏，分享界面显示
    /// </summary>
    public static Texture2D ScreenShot;

    #endregion

    #region 设备与账号（SDK 回调填写）

    public static string strUdid = string.Empty;
    public static string strIP = string.Empty;
    public static string strIpV6 = string.Empty;
    public static string strMACddr = string.Empty;
    public static string strOSName = string.Empty;
    public static string strOSVer = string.Empty;
    public static string strDeviceModel = string.Empty;
    public static int iNation = 86;                        //国家码（中国）
    public static string App_channel = string.Empty;       //渠道号
    public static string App_ver = string.Empty;           //客户端版本
    public static string AppMd5 = "0";                     //安装包 MD5（"0" 表示未算过）
    public static string strAccoundid = string.Empty;      //SDK 账号
    public static string strSessionid = string.Empty;      //SDK 会话
    public static int NetWorkType = 1;                     //网络类型：1 WiFi，0 移动网络，其他为无网络

    public static string ShareUrl = string.Empty;          //分享链接
    public static string ShareTitle = string.Empty;        //分享标题

    #endregion

    #region 全局状态

    public static bool IsLoginSuccess = false;             //是否已登录
    public static bool IsLoginZenvaLor = false;            //是否用游戏自己的账号登录
    public static bool IsPoJieThisApp_ = false;            //安装包是否被破解（MD5 不符）
    public static bool IsRegisterProduct = false;          //商品是否已向 SDK 注册
    public static bool IsReadyCommon = false;              //公共界面资源是否已加载
    public static bool isStartGame_ = false;               //战斗是否已开始
    public static bool IsCreateTower_ = false;             //战斗中是否可以建塔
    public static bool IsWinScene_ = false;                //分享的是胜利（否则是求助）
    public static bool IsShowScreenShot_ = false;          //分享时是否显示截屏
    public static bool IsShowScreenShotInShop = false;     //商店抽到英雄后是否截屏以便分享
    public static bool isDownloadOnePackage = false;       //要下载的是英雄资源包（否则是场景资源包）
    public static int LastBattleLevel_ = 0;                //上次战斗的关卡（0 为无）
    public static int ShopPanelIndex = 0;                  //商店打开的页签

    #endregion
}
