namespace Calratec
{
    /// <summary>
    /// 怪物模板表的一行（CEnemyTempleteConfig 逐列填写，再交给 CEnemyTemplete）
    /// </summary>
    public struct SEnemyTemplete
    {
        public int id;                          //怪物ID
        public string strName;                  //名字
        public int enemyType;                   //怪物类型 EnemyType
        public int towerID;                     //对应的英雄ID（英雄BOSS）
        public int attribute;                   //防御属性 EDefenseAttribute
        public int skillid;                     //技能ID
        public float speed;                     //移动速度（格/秒）
        public int hurtvalue;                   //到达终点时对唐僧（水晶）的伤害
        public float modelScale;                //模型缩放
        public string prefabName;               //预设名称
        public string skinName;                 //外皮名称
        public string strDesc;                  //描述
        public float scalevalue;                //缩放值
        public float bloodCoefficient;          //血量系数
        public float speedCoefficient;          //速度系数
        public float illustratedModelScale;     //图鉴模型缩放
        public int limitLevel;                  //限制等级
        public float LimitBloodValue;           //限制血量
        public string deadvoice;                //死亡音效
        public string skillName;                //技能名称
    }
}
