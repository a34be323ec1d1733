namespace Calratec
{
    /// <summary>
    /// 成就详情日志: 成就统计项的增量
    /// Detail_style 1 关卡结算 2 获得元宝 3 获得英雄碎片 4 充值元宝
    /// </summary>
    public class CAchievementDetailLog
    {
        public int Detail_style;        // 详情类型
        public int SceneId;             // 场景(章节)ID
        public int customs_star;        // 新得的关卡星数
        public int extra_task;          // 新完成的额外任务数
        public int build_num;           // 建塔次数
        public int levelup_num;         // 升级塔次数
        public int sell_num;            // 卖塔次数
        public int skill_num;           // 使用技能次数
        public int killmon_num;         // 杀怪数
        public int killboss_num;        // 杀boss数
        public int destory_num;         // 砸掉的自然物数
        public int free_yuanbao;        // 获得的赠送元宝
        public int item_num;            // 获得的英雄碎片数
        public int yuanbao;             // 充值获得的元宝

        public CAchievementDetailLog()
        {
        }

        public void ForTest(int type, int num)
        {
            Detail_style = type;
            switch (type)
            {
                case 2: free_yuanbao = num; break;
                case 3: item_num = num; break;
                case 4: yuanbao = num; break;
            }
        }

        public void ForTest(int type, CBattleData data)
        {
            Detail_style = type;
            SceneId = data.scene_id;
            customs_star = data.Achievement_customs_star;
            extra_task = data.Achievement_extra_task;
            build_num = data.build_num;
            levelup_num = data.levelup_num;
            sell_num = data.sell_num;
            skill_num = data.skill_num;
            killmon_num = data.killmon_num;
            killboss_num = data.killboss_num;
            destory_num = data.destory_num;
        }
    }
}
