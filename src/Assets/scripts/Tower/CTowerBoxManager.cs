using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 塔位(可建塔的格子)预设上的脚本: 格子框的显示
    /// </summary>
    public class CTowerBoxManager : MonoBehaviour
    {
        //格子框是否显示
        public bool IsGrawShow;

        /// <summary>
        /// 按 IsGrawShow 显示或隐藏格子框
        /// </summary>
        public void Show()
        {
            Transform graw = transform.FindChild("center");
            if (graw != null)
            {
                graw.gameObject.SetActive(IsGrawShow);
            }
        }
    }
}
