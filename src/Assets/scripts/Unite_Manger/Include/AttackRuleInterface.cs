/*
 * Contract for attack rules: start attacking, react to kills, apply damage.
 */
using UnityEngine;

public interface  AttackRuleInterface  {

    //开始攻击
    void  StartAttackByRule();

    //击杀敌人消息事件
    void OnKillEnemyHandleEvent();

    void AttackDamage( bool isskill);
}
