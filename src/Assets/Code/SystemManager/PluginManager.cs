/*
 * Holds the static needClear flag that BundleManager polls in FixedUpdate. Start, Update and
 * CheckNeedClear all have empty bodies, so nothing here changes the flag.
 */
using UnityEngine;
using System.Timers;
using LitJson;

public class PluginManager : MonoBehaviour
{
    #region Private Member
    public static bool needClear = false;
    #endregion Private Member

    #region MonoBehaviour Function

    void Start()
    {

    }


    void Update()
    {
    }

    #endregion MonoBehaviour Function

    #region Public Function

    ///<summary>
    /// 检测是否要清空资源。
    /// </summary>
    /// <returns>void</returns>
    public static void CheckNeedClear()
    {
    }
    #endregion Public Function
}
