/*
 * Contract for bullets: per-update movement and handling a box collision.
 */
using UnityEngine;

public interface BulletRuleInterface {

    //子弹更新
    void BulletUpdate();

    //子弹碰撞的声明
    void OnBoxColliderHandleEvent(GameObject col);

}
