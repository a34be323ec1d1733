using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 炮塔模板表的一行（CTowerTempleteConfig 逐列填写，再交给 CTowerTemplete）
    /// </summary>
    public struct STowerTemplete
    {
        public int id;                          /*ID*/
        public string strdesc;                  /*描述*/
        public string strname;                  /*名字*/
        public int getneednumber;               /*获得所需要碎片数量*/
        public EAttackAttribute attribute;      /*弹药属性*/
        public float atkpower_0;                /*一级攻击力*/
        public float atkpower_1;                /*二级攻击力*/
        public float atkpower_2;                /*三级攻击力*/
        public float atkrange_0;                /*一级攻击范围*/
        public float atkrange_1;                /*二级攻击范围*/
        public float atkrange_2;                /*三级攻击范围*/
        public float attackinterval_0;          /*一级攻击间隔*/
        public float attackinterval_1;          /*二级攻击间隔*/
        public float attackinterval_2;          /*三级攻击间隔*/
        public float attackhz_0;                /*一级每分钟攻击频率*/
        public float attackhz_1;                /*二级每分钟攻击频率*/
        public float attackhz_2;                /*三级每分钟攻击频率*/
        public float creatprice_0;              /*一级建造价格*/
        public float creatprice_1;              /*二级建造价格*/
        public float creatprice_2;              /*三级建造价格*/
        public float atkdelaytime;              /*单次攻击延长时间*/
        public string prefabname;               /*预设名称*/
        public string skinname_1;               /*炮塔外皮一级*/
        public string skinname_2;               /*炮塔外皮二级*/
        public string skinname_3;               /*炮塔外皮三级*/
        public string strgetdesc;               /*获得描述*/
        public int isspecial;                   /*是否是特殊英雄*/
        public int cooltime;                    /*冷却时间*/
        public int attacktype;                  /*攻击方式*/
        public string selectvoice;              /*选中音效*/
        public string skillvoice;               /*技能音效*/
        public string skilleffect;              /*技能特效*/
        public string attackeffect;             /*攻击特效*/
        public int initialstar;                 /*初始星级*/
        public float taskkillstrange;           /*成就杀怪数量*/
        public float modelzoom_0;               /*模型缩放比例*/
        public float modelzoom_1;               /*模型缩放比例*/
        public float modelzoom_2;               /*模型缩放比例*/
        public float attackstarhurt;            /*一星攻击伤害*/
        public float skillstarhurt;             /*一星技能伤害*/
        public string attackdesc_1;             /*弹药描述1*/
        public float attacknumber;              /*弹药数值*/
        public string attackdesc_2;             /*弹药描述2*/
        public string skilldesc_1;              /*专属技能描述1*/
        public float skillnumber;               /*专属技能数值*/
        public string skilldesc_2;              /*专属技能描述2*/
        public List<CSkillDataTemplete> skilllist;      /*星级技能*/
        public CTowerAttackData towerattackdata;        /*弹药伤害数据*/
    }
}
