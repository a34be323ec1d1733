using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 塔(唐僧)模型上的部件, 挂在预设上
    /// </summary>
    public class CTowerParts : MonoBehaviour
    {
        public GameObject[] Effect_;        //特效(按下标开关)
        public GameObject Weapon_;          //武器(子弹发出的位置)
        public GameObject BulletCollider;   //子弹碰撞体
    }
}
