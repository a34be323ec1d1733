/// <summary>
/// Buff持续时间类型
/// </summary>
public enum EBuffContinueKind
{
   /// <summary>
   /// Implicit values run from 0 to 29 (ScaleDec). Inserting or reordering members renumbers every
   /// later kind.
   /// </summary>
   None = 0,            //无buff
   LifeInc ,            //进攻坚固
   LifeDec,             //攻坚击节
   DamageToLife,        //攻击射命
   SpeedInc,            //提速攻击
   SpeedDec_1,          //冰冻持续
   SpeedDec_2,          //冰冻持续
   SpeedStop_1,         //束缚定身
   SpeedStop_2,         //束缚定身
   DamageInc,           //提高速攻速攻
   DamageDec,           //降低速攻速攻
   TeleportForward,     //技能传送(向前)
   TeleportBack,        //技能传送(向后)
   TeleportStart,       //技能传送(重置)
   AddGold,             //加金币掉落
   Undead,              //不死
   Invincible,          //无敌
   Resurrection,        //复活
   Ingulf,              //吞噬(取塔标识)
   DestroyTower,        //(取塔标识)
   MoveBack_1,          //后退(取塔标识)
   MoveBack_2,          //后退(取后方敌人)
   Immune_MoveBack_1,   //后退免疫(取塔标识)
   Shock,               //眩晕(取塔标识)
   Repel,               //击飞(取塔标识)
   Hide,                //隐藏(取塔标识)
   AttackInc,           //提升攻击力
   AttackDec,           //降低攻击力
   ScaleInc,            //增大体型
   ScaleDec,            //减小体型
}
