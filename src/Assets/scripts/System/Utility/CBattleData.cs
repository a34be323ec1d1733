/*
 * Collects statistics for one level run: level and scene ids, start and end times with elapsed
 * seconds, outcome and stars, and counts of towers built, upgraded and sold, skills used and
 * enemies killed. It also tracks items gained and currency spent and earned. Callers feed it
 * through small recording methods as events happen. Per-id tallies for towers, skills and goods
 * are kept in lists that are searched linearly and merged by id. All fields are public, so totals
 * can also be set or read directly.
 */
using System;
using System.Collections.Generic;
using Calratec;

// 战斗信息类数据

public class CBattleData
{
    // 关卡信息统计项
    public int customs_id = 0;
    public string customs_style;
    public int customs_star = 0;
    public int end_state = 0;
    public DateTime start_time;
    public DateTime end_time;
    public int MaxAttackValue = 0;
    /// <summary>
    /// Elapsed seconds, filled in by setCustomEndInfo.
    /// </summary>
    public double duration =0;
    public int cost_yuanbao = 0;
    public int cost_free_yuanabo = 0;
    public int get_free_yuanbao = 0;
    public int get_task_yuanbao = 0;
    public int BuyEnegyNum = 0;
    public List<CSellGoods> GetGoodsList = new List<CSellGoods>();
    public List<CTowerInfo> heroinfomation = new List<CTowerInfo>();


    //新
    public int build_num = 0;
    public int levelup_num = 0;
    public int sell_num = 0;
    public int skill_num = 0;
    public int killmon_num = 0;
    public int killboss_num = 0;
    public int destory_num = 0;
    public int scene_id = 0;
    public int Achievement_customs_star = 0;
    public int Achievement_extra_task = 0;
    public CGetEnergyCost pantao = new CGetEnergyCost();
    /// <summary>
    /// One flag per extra task, indices 0 to 2, where 1 means completed as written by
    /// SetTaskComplete.
    /// </summary>
    public int[] extra_task = new int[3];
    public List<CheroSkill> hero_skill_account = new List<CheroSkill>();

    public void SetCustomsInfo(int id,int Sceneid ,string mode,DateTime starttime)
    {
        this.scene_id = Sceneid;
        this.customs_id = id;
        this.customs_style = mode;
        this.start_time = starttime;
    }
    public void setCustomEndInfo(DateTime endtime)
    {
        this.end_time = endtime;
        // Relies on SetCustomsInfo having set start_time first; otherwise the default DateTime
        // yields a huge span. Example: start 10:00:00 and end 10:02:30 give 150.
        this.duration = this.end_time.Subtract(this.start_time).TotalSeconds;
    }
    public void SetCustomStar(int state,int star,int change)
    {
        this.end_state = state;
        this.customs_star = star;
    }
    public void SetAchievementCustomsStar(int change)
    {
        this.Achievement_customs_star = change;
    }
    public void SetCustomTaskChange(int change)
    {
        this.Achievement_extra_task = change;
    }
    public void CreateTower(int id)
    {
        // build_num counts every build, while heroinfomation keeps one entry per tower id.
        // Building id 5 twice and id 7 once gives build_num 3 with entries 5:2 and 7:1.
        this.build_num++;
        for (int i = 0; i < this.heroinfomation.Count; i++)
        {
            if (this.heroinfomation[i].hero_id == id)
            {
                this.heroinfomation[i].hero_num++;
                return;
            }
        }
        CTowerInfo info = new CTowerInfo();
        info.hero_id = id;
        info.hero_num = 1;
        this.heroinfomation.Add(info);
    }
    public void UpgradeTower()
    {
        this.levelup_num++;
    }
    public void UseSkillTower(int id)
    {
        // Same merge as CreateTower: skill_num counts every use, while hero_skill_account keeps
        // one running count per id.
        this.skill_num++;
        for (int i = 0; i < this.hero_skill_account.Count; i++)
        {
            if (this.hero_skill_account[i].hero_id == id)
            {
                this.hero_skill_account[i].skill_account++;
                return;
            }
        }
        CheroSkill info = new CheroSkill();
        info.hero_id = id;
        info.skill_account = 1;
        this.hero_skill_account.Add(info);
    }
    public void DestroyTower()
    {
        this.sell_num++;
    }
    public void KillEnemy()
    {
        this.killmon_num++;
    }
    public void KillBoss()
    {
        this.killboss_num++;
    }
    public void SetAttackValue(int value)
    {
        // Keeps the highest value seen; reporting 120, 80, then 200 leaves 200. Because the start
        // is 0, values of 0 or below are never stored.
        if (value > this.MaxAttackValue)
        {
            this.MaxAttackValue = value;
        }
    }
    public void DestroyNatureInfo()
    {
        this.destory_num++;
    }
    public void AddGoods(int id, int number)
    {
        // Merges by item id: AddGoods(3, 2) followed by AddGoods(3, 5) leaves one entry for item 3
        // with 7.
        for (int i = 0; i < this.GetGoodsList.Count; i++)
        {
            if (this.GetGoodsList[i].item_id == id)
            {
                this.GetGoodsList[i].item_num += number;
                return;
            }
        }
        CSellGoods goods = new CSellGoods();
        goods.item_id = id;
        goods.item_num = number;
        this.GetGoodsList.Add(goods);
    }
    public void AddBuyEnergy(int number = 1)
    {
        this.BuyEnegyNum += number;
    }
    public void AddCostYuanBao(int number)
    {
        cost_yuanbao += number;
    }
    public void AddCostFreeYuanBao(int number)
    {
        cost_free_yuanabo += number;
    }
    public void AddGainYuanBao(int number)
    {
        get_free_yuanbao += number;
    }
    public int GetBattleTotalYuanBao()
    {
        // Net currency for the run, computed as gains plus task rewards minus both kinds of
        // spending. Gaining 50 plus 5 from tasks, then spending 20 and 10 free, gives 25.
        return this.get_free_yuanbao - this.cost_yuanbao - this.cost_free_yuanabo + this.get_task_yuanbao;
    }
    public void AddTaskYuanBao(int number)
    {
        this.get_task_yuanbao += number;
    }
    public void SetTaskComplete(int index, int state)
    {
        // Only state 2 marks the task done; any other state resets it to 0. An index outside 0 to
        // 2 throws IndexOutOfRangeException.
        if (state == 2)
        {
            this.extra_task[index] = 1;
        }
        else
        {
            this.extra_task[index] = 0;
        }
    }
}
/// <summary>
/// One tower id's skill-use count, created and incremented by UseSkillTower.
/// </summary>
public class CheroSkill
{
    public int hero_id;
    public int skill_account;
}

/// <summary>
/// One tower id's build count, created and incremented by CreateTower.
/// </summary>
public class CTowerInfo
{
    public int hero_id;
    public int hero_num;
}

/// <summary>
/// Energy item counters; no CBattleData method writes them, so callers set them directly through
/// pantao.
/// </summary>
public class CGetEnergyCost
{
    public int pick_pantao;//拾取
    public int buy_pantao;//购买
    public int use_pantao;//使用
    public int lose_pantao;//流失
    public int left_pantao;//最后剩余
}
