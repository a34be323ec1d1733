/*
 * On trigger contact with an object tagged Enemy or Nature, broadcasts EN_ERLANGSHEN_BULLET with
 * that object and this object's parent.
 */
using UnityEngine;

public class CErLangShenBulletAction : MonoBehaviour
{
    private void OnTriggerEnter(Collider obj)
    {
        //和敌人相撞
        if ("Enemy" == obj.gameObject.tag || "Nature" == obj.gameObject.tag)
        {
            Messenger.Broadcast<GameObject, GameObject>(ESystemEventType.EN_ERLANGSHEN_BULLET, obj.gameObject, this.transform.parent.gameObject);
        }
    }
}
