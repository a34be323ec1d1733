/*
 * Builds analytics log records for game events and keeps them in memory. Each CGameLogManager
 * Create method makes one record object and calls its ForTest method, which fills it from
 * CGlobleConfig device settings, CGameData player state, the method arguments and the local clock.
 * The record is then wrapped in a CLogItem that holds a timestamp, the type name and the record as
 * LitJson text, and the item is appended to LogList. Some creators call others, so one prepaid,
 * yuanbao gain or guard event adds several items in a fixed order. CLogItem.GetLogData reverses
 * the wrapping by matching the stored type name. CTowerTemplete is a tower config copy that stands
 * apart from the logging flow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using Calratec;

namespace Calratec
{
    /// <summary>
    /// Read-only view of one tower configuration row, built once from an STowerTemplete. Per-level
    /// stats use the suffixes 0 to 2, while skin names use 1 to 3.
    /// </summary>
    public class CTowerTemplete
    {
        public readonly int ID_;						/*ID*/
		public readonly string StrDesc_;				/*描述*/
		public readonly string StrName_;				/*名字*/
		public readonly int GetNeedNumber_;					/*获得所需要碎片数量*/
		public readonly EAttackAttribute Attribute_;		/*弹药属性*/
		public readonly float AtkPower_0_;					/*一级攻击力*/
		public readonly float AtkPower_1_;					/*二级攻击力*/
		public readonly float AtkPower_2_;					/*三级攻击力*/
		public readonly float AtkRange_0_;					/*一级攻击范围*/
		public readonly float AtkRange_1_;					/*二级攻击范围*/
		public readonly float AtkRange_2_;					/*三级攻击范围*/
		public readonly float AttackInterval_0_;			/*一级攻击间隔*/
		public readonly float AttackInterval_1_;			/*二级攻击间隔*/
		public readonly float AttackInterval_2_;            /*三级攻击间隔*/
		public readonly float AttackHz_0_;                  /*一级每分钟攻击频率*/
		public readonly float AttackHz_1_;                  /*二级每分钟攻击频率*/
		public readonly float AttackHz_2_;                  /*三级每分钟攻击频率*/
		/// <summary>
		/// Unlike the other fields in this class, this price is not readonly, so code outside the
		/// constructor can reassign it after construction.
		/// </summary>
		public float CreatPrice_0_;							/*一级建造价格*/
		public readonly float CreatPrice_1_;					/*二级建造价格*/
		public readonly float CreatPrice_2_;					/*三级建造价格*/
		public readonly float AtkDelayTime_;                  /*单次攻击延长时间*/
		public readonly string PrefabName_;					/*预设名称*/
		public readonly string SkinName_1_;					/*炮塔外皮一级*/
		public readonly string SkinName_2_;					/*炮塔外皮二级*/
		public readonly string SkinName_3_;					/*炮塔外皮三级*/
		public readonly string StrGetDesc_;					/*获得描述*/
		public readonly int IsSpecial_;					    /*是否是特殊英雄*/
		public readonly int CoolTime_;						/*冷却时间*/
		public readonly int AttackType_;					/*攻击方式*/
		public readonly string SelectVoice_;				/*选中音效*/
		public readonly string SkillVoice_;				    /*技能音效*/
		public readonly string AttackEffect_;				/*攻击特效*/
		public readonly string SkillEffect_;				/*技能特效*/
		public readonly int InitialStar_;			        /*初始星级*/
		public readonly float TaskKillStrange_;			    /*成就杀怪数量*/
		public readonly float ModelZoom_0_;			        /*模型缩放比例*/
		public readonly float ModelZoom_1_;			        /*模型缩放比例*/
		public readonly float ModelZoom_2_;			        /*模型缩放比例*/
		public readonly float AttackStarHurt_;			    /*一星攻击伤害*/
		public readonly float SkillStarHurt_;				/*一星技能伤害*/
		public readonly string AttackDesc_1_;				/*弹药描述1*/
		public readonly float AttackNumber_;				/*弹药数值*/
		public readonly string AttackDesc_2_;				/*弹药描述2*/
		public readonly string SkillDesc_1_;				/*专属技能描述1*/
		public readonly float SkillNumber_;				    /*专属技能数值*/
		public readonly string SkillDesc_2_;				/*专属技能描述2*/
		public readonly System.Collections.Generic.List<CSkillDataTemplete> SkillList_;/*星级技能*/
        public readonly CTowerAttackData TowerAttackData_;  /*弹药伤害数据*/

      

        /// <summary>
        /// Copies every field one to one from the source row with no checks or conversions. A zero
        /// or unset value in the source therefore stays as it is here.
        /// </summary>
        public CTowerTemplete(STowerTemplete sTowerTemplete)
        {
            ID_ = sTowerTemplete.id;
            StrDesc_ = sTowerTemplete.strdesc;
            StrName_ = sTowerTemplete.strname;
            GetNeedNumber_ = sTowerTemplete.getneednumber;
            Attribute_ = sTowerTemplete.attribute;
            AtkPower_0_ = sTowerTemplete.atkpower_0;
            AtkPower_1_ = sTowerTemplete.atkpower_1;
            AtkPower_2_ = sTowerTemplete.atkpower_2;
            AtkRange_0_ = sTowerTemplete.atkrange_0;
            AtkRange_1_ = sTowerTemplete.atkrange_1;
            AtkRange_2_ = sTowerTemplete.atkrange_2;
            AttackInterval_0_ = sTowerTemplete.attackinterval_0;
            AttackInterval_1_ = sTowerTemplete.attackinterval_1;
            AttackInterval_2_ = sTowerTemplete.attackinterval_2;
            AttackHz_0_ = sTowerTemplete.attackhz_0;
            AttackHz_1_ = sTowerTemplete.attackhz_1;
            AttackHz_2_ = sTowerTemplete.attackhz_2;
            CreatPrice_0_ = sTowerTemplete.creatprice_0;
            CreatPrice_1_ = sTowerTemplete.creatprice_1;
            CreatPrice_2_ = sTowerTemplete.creatprice_2;
            AtkDelayTime_ = sTowerTemplete.atkdelaytime;
            PrefabName_ = sTowerTemplete.prefabname;
            SkinName_1_ = sTowerTemplete.skinname_1;
            SkinName_2_ = sTowerTemplete.skinname_2;
            SkinName_3_ = sTowerTemplete.skinname_3;
            StrGetDesc_ = sTowerTemplete.strgetdesc;
            IsSpecial_ = sTowerTemplete.isspecial;
            CoolTime_ = sTowerTemplete.cooltime;
            AttackType_ = sTowerTemplete.attacktype;
            SelectVoice_ = sTowerTemplete.selectvoice;
            SkillVoice_ = sTowerTemplete.skillvoice;
            AttackEffect_ = sTowerTemplete.attackeffect;
            SkillEffect_ = sTowerTemplete.skilleffect;
            InitialStar_ = sTowerTemplete.initialstar;
            TaskKillStrange_ = sTowerTemplete.taskkillstrange;
            ModelZoom_0_ = sTowerTemplete.modelzoom_0;
            ModelZoom_1_ = sTowerTemplete.modelzoom_1;
            ModelZoom_2_ = sTowerTemplete.modelzoom_2;
            AttackStarHurt_ = sTowerTemplete.attackstarhurt;
            SkillStarHurt_ = sTowerTemplete.skillstarhurt;
            AttackDesc_1_ = sTowerTemplete.attackdesc_1;
            AttackNumber_ = sTowerTemplete.attacknumber;
            AttackDesc_2_ = sTowerTemplete.attackdesc_2;
            SkillDesc_1_ = sTowerTemplete.skilldesc_1;
            SkillNumber_ = sTowerTemplete.skillnumber;
            SkillDesc_2_ = sTowerTemplete.skilldesc_2;
            SkillList_ = sTowerTemplete.skilllist;
            TowerAttackData_ = sTowerTemplete.towerattackdata;
        }
    };

    /// <summary>
    /// Activation record holding device and app details plus the activation time. LitJson
    /// serializes its public fields, so each field name becomes a JSON key.
    /// </summary>
    public class CActivationLog
    {
        public string active_time;
        public string ip;
        public string ipv6;
        public string device_model;
        public string os_name;
        public string os_ver;
        public string mac_addr;
        public string udid;
        public int nation;
        public string app_channel;
        public string app_ver;

        public CActivationLog()
        {
        }

        /// <summary>
        /// Takes a local timestamp to the second in "yyyy-MM-dd HH:mm:ss" form. It then reads
        /// device, network, nation and app values from the static CGlobleConfig as they stand at
        /// call time.
        /// </summary>
        public void ForTest()
        {
            active_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            ip = CGlobleConfig.strIP;
            ipv6 = CGlobleConfig.strIpV6;
            device_model = CGlobleConfig.strDeviceModel;
            os_name = CGlobleConfig.strOSName;
            os_ver = CGlobleConfig.strOSVer;
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            nation = CGlobleConfig.iNation;
            app_channel = CGlobleConfig.App_channel;
            app_ver = CGlobleConfig.App_ver;
        }
    }

    /// <summary>
    /// Account-creation record with the same device block as the activation record, plus the new
    /// and previous account ids and a creation time.
    /// </summary>
    public class CCreateAccountLog
    {
        public string ip;
        public string ipv6;
        public string device_model;
        public string os_name;
        public string os_ver;
        public string mac_addr;
        public string udid;
        public int nation;
        public string app_channel;
        public string app_ver;
        public string account_id;
        public string old_accound_id;
        public string create_time;

        public CCreateAccountLog()
        {
        }

        /// <summary>
        /// aid and old_aid are stored unchanged, so null arguments stay null in the JSON.
        /// create_time is read from the local clock after all other fields are set.
        /// </summary>
        public void ForTest(string aid, string old_aid)
        {
            ip = CGlobleConfig.strIP;
            ipv6 = CGlobleConfig.strIpV6;
            device_model = CGlobleConfig.strDeviceModel;
            os_name = CGlobleConfig.strOSName;
            os_ver = CGlobleConfig.strOSVer;
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            nation = CGlobleConfig.iNation;
            app_channel = CGlobleConfig.App_channel;
            app_ver = CGlobleConfig.App_ver;
            account_id = aid;
            old_accound_id = old_aid;

            create_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }  
    }

    /// <summary>
    /// Collects log items in memory. Each Create method follows the same steps: build a record,
    /// fill it with ForTest, wrap it in a CLogItem and pass it to AddLog. Nothing in this class
    /// removes, sends or saves the entries.
    /// </summary>
    public class CGameLogManager
    {
        /// <summary>
        /// Holds items in the order they were created. The list is public, so other code may read
        /// or clear it.
        /// </summary>
        public List<CLogItem> LogList;
        
        public CGameLogManager()
        {
            LogList = new List<CLogItem>();
        }

        /// <summary>
        /// Adds exactly one CActivationLog item, filled from CGlobleConfig at the moment of the
        /// call.
        /// </summary>
        public void CreateActivationLog()
        {
            // 激活日志
            CActivationLog act_log = new CActivationLog();
            act_log.ForTest();

            CLogItem item = new CLogItem(act_log);
            AddLog(item);
        }

        /// <summary>
        /// Adds one CCreateAccountLog item. Both ids are passed through to the record unchanged.
        /// </summary>
        public void CreateCreateAccountLog(string account_id, string old_account_id)
        {
            // 创建账号日志
            CCreateAccountLog log = new CCreateAccountLog();
            log.ForTest(account_id, old_account_id);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// The login record reads account ids and creation time from CGameData, so the player
        /// device data there must already be loaded before this is called.
        /// </summary>
        public void CreateLoginRoleLog()
        {
            CLoginRoleLog log = new CLoginRoleLog();
            log.ForTest();

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// The logout record captures the player level and the owned tower list as they are at call
        /// time.
        /// </summary>
        public void CreateLogOutRoleLog()
        {
            CLogoutRoleLog log = new CLogoutRoleLog();
            log.ForTest();

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Adds two items in this order: the prepaid record, then an achievement-detail record of
        /// type 4 that carries diamond. The record also stores the current CGameData balances, so
        /// calling this before or after the purchase is credited changes the logged left values.
        /// </summary>
        public void CreatePrepaidLog(int type, int diamond, float money_cash, string method, int paystate, string detail,string paychannel, string sn)
        {
            CPrepaidLog log = new CPrepaidLog();
            log.ForTest(type, diamond, money_cash, method, paystate, detail, paychannel, sn);

            CLogItem item = new CLogItem(log);
            AddLog(item);

            CreateAchievementDetailsLog( 4, diamond ); 
        }

        /// <summary>
        /// Adds a single spend record. Unlike the gain path, no achievement-detail record follows.
        /// </summary>
        public void CreateYuanBaoUseLog(string reason, int cost_yuanbao, int free_yuanbao )
        {
            CYuanbaoUseLog log = new CYuanbaoUseLog();
            log.ForTest(reason, cost_yuanbao, free_yuanbao);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Adds the gain record, then an achievement-detail record of type 2 with the same amount.
        /// Every gain therefore produces two items.
        /// </summary>
        public void CreateYuanBaoGainLog(string reason, string details, int get_gold)
        {
            CYuanBaoGainLog log = new CYuanBaoGainLog();
            log.ForTest(reason, details, get_gold);

            CLogItem item = new CLogItem(log);
            AddLog(item);

            CreateAchievementDetailsLog(2, get_gold); 
        }

        /// <summary>
        /// One battle produces four or five items, in this order: the guard record, an achievement
        /// detail built from data, a resource change, and then either a yuanbao gain (which adds
        /// its own achievement detail) or a yuanbao use record.
        /// </summary>
        public void CreateGuardLog(CBattleData data, bool flag = true )
        {
            CSceneGuardLog log = new CSceneGuardLog();
            log.forTest(data);

            CLogItem item = new CLogItem(log);
            AddLog(item);

            // Uses the CBattleData overload, which tags the detail record with type 1.
            CreateAchievementDetailsLog(data); 
             
             
            // flag only chooses the costlife argument: 1 when true and 0 when false. Both calls
            // pass type 11, an empty description, "[]" as the cost, and the battle goods list
            // serialized to JSON as the gained items.
            if (flag)
                CreateResourceChangeLog(11, "", "[]", 1, 0, JsonMapper.ToJson(data.GetGoodsList), ""); 
            else
                CreateResourceChangeLog(11, "", "[]", 0, 0, JsonMapper.ToJson(data.GetGoodsList), ""); 

            // Example: a battle total of 30 logs a gain of 30 with reason "Guard". A total of 0 or
            // below instead logs data.cost_yuanbao and data.cost_free_yuanabo as a spend, even
            // when both are zero.
            if (data.GetBattleTotalYuanBao() > 0)
            {
                CreateYuanBaoGainLog("Guard", "", data.GetBattleTotalYuanBao());
            }
            else
            {
                CreateYuanBaoUseLog("Guard", data.cost_yuanbao, data.cost_free_yuanabo);
            }
        }

        /// <summary>
        /// Turns the numeric type into a reason word and stores the other values unchanged. By
        /// default no stamina is spent or gained, the gained items are "[]" and no hero is given.
        /// </summary>
        public void CreateResourceChangeLog(int type , string des, string costitem, int costlife = 0, int getlife = 0, string getitem = "[]", string heroid = "")
        {
            CResourceChangeLog log = new CResourceChangeLog();
            string str_reson = "";
            // Each case compares type with a ResourceChage member cast to int. The reason word
            // repeats the member name, except ResReStamina, which logs as "ReStamina".
            switch (type)
            {
                case (int)ResourceChage.Sell: str_reson = "Sell"; break;
                case (int)ResourceChage.BuyStamina: str_reson = "BuyStamina"; break;
                case (int)ResourceChage.ResReStamina: str_reson = "ReStamina"; break;
                case (int)ResourceChage.WeekLogin: str_reson = "WeekLogin"; break;
                case (int)ResourceChage.BuWeekLogin: str_reson = "BuWeekLogin"; break;
                case (int)ResourceChage.Achievement: str_reson = "Achievement"; break;
                case (int)ResourceChage.DailyTask: str_reson = "DailyTask"; break;
                case (int)ResourceChage.Gife: str_reson = "Gife"; break;
                case (int)ResourceChage.Mail: str_reson = "Mail"; break;
                case (int)ResourceChage.Dungeon: str_reson = "Dungeon"; break;
                case (int)ResourceChage.HeroCraft: str_reson = "HeroCraft"; break;
                case (int)ResourceChage.Guard: str_reson = "Guard"; break;
                case (int)ResourceChage.Feed: str_reson = "Feed"; break;
                case (int)ResourceChage.LimitBuy: str_reson = "LimitBuy"; break;
                case (int)ResourceChage.DrawCard: str_reson = "DrawCard"; break;
                case (int)ResourceChage.GM: str_reson = "GM"; break;
                case (int)ResourceChage.Evolution: str_reson = "Evolution"; break;
                case (int)ResourceChage.DailyDungeon: str_reson = "DailyDungeon"; break;
                case (int)ResourceChage.PrepaidPackage: str_reson = "PrepaidPackage"; break;
                case (int)ResourceChage.xinshou: str_reson = "xinshou"; break;
                case (int)ResourceChage.LevelUp: str_reson = "LevelUp"; break;
                case (int)ResourceChage.BuyFood: str_reson = "BuyFood"; break;
                case (int)ResourceChage.BuyHero: str_reson = "BuyHero"; break;
                case (int)ResourceChage.BuyChip: str_reson = "BuyChip"; break;
                case (int)ResourceChage.ZenvalorGift: str_reson = "ZenvalorGift"; break;
                // Any value that matches no member, such as a negative or unlisted number, is
                // logged as "System" instead of failing.
                default: str_reson = "System"; break;
            }

            // des, costitem and getitem are expected to be ready-made text, for example JSON item
            // lists. They are stored unchanged.
            log.ForTest(str_reson, des, costitem, costlife, getlife, getitem, heroid);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Adds one achievement record. Its is_get keeps the ForTest default of 1.
        /// </summary>
        public void CreateAchievementCompleteLog(int achievementid)
        {
            CAchievementLog log = new CAchievementLog();
            log.ForTest(achievementid);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Adds one daily task record. Its is_get also keeps the default of 1.
        /// </summary>
        public void CreateDailyTaskCompleteLog(int dailytaskid)
        {
            CDailyTaskLog log = new CDailyTaskLog();
            log.ForTest(dailytaskid);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Adds one feed record holding only the baoshi amount and the account ids.
        /// </summary>
        public void CreateFeedCompleteLog(int baoshi)
        {
            CFeedLog log = new CFeedLog();
            log.ForTest(baoshi);

            CLogItem item = new CLogItem(log);
            AddLog(item);

        }
        
        /// <summary>
        /// isreset defaults to 0. The detail text and cost are passed through to CAddPointLog
        /// unchanged.
        /// </summary>
        public void CreateAddPointCompletLog(string adddetails, int costpoint, int isreset = 0 )
        {
            CAddPointLog log = new CAddPointLog();
            log.ForTest(adddetails, costpoint, isreset);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Adds one draw card record. How type is interpreted is left to CDrawCardLog.
        /// </summary>
        public void CreateDrawCardLog(int type)
        {
            CDrawCardLog log = new CDrawCardLog();
            log.ForTest(type);
            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// mailid is a long, which keeps the full range of mail ids the caller passes in.
        /// </summary>
        public void CreateGetMailCompleteLog(long mailid)
        {
            CMailDataLog log = new CMailDataLog();
            log.ForTest(mailid);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Passes the level gain, points, baoshi and exp to CLevelUpLog in that order.
        /// </summary>
        public void CreateLevelUpLog(int addlevel, int point_num, int baoshi, int exp)
        {
            CLevelUpLog log = new CLevelUpLog();
            log.ForTest(addlevel, point_num, baoshi, exp);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// General achievement-detail record that stores a type and a number. Callers in this class
        /// use 2 for yuanbao gains and 4 for prepaid diamonds.
        /// </summary>
        public void CreateAchievementDetailsLog(int type, int num)
        {
            CAchievementDetailLog log = new CAchievementDetailLog();
            log.ForTest(type, num);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Battle overload that records the whole battle data under type 1, rather than a single
        /// number.
        /// </summary>
        public void CreateAchievementDetailsLog(CBattleData data)
        {
            CAchievementDetailLog log = new CAchievementDetailLog();
            // Type 1 is fixed here, so battle details are told apart from the numeric overload's
            // types 2 and 4.
            log.ForTest(1, data);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Adds one limited-purchase record keyed by id.
        /// </summary>
        public void CreateLimitBuyLog(int id)
        {
            CLimitBuyLog log = new CLimitBuyLog();
            log.ForTest(id);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Adds one digestion record holding baoshi and exp.
        /// </summary>
        public void CreateDigestionLog(int baoshi, int exp)
        {
            CDigestionLog log = new CDigestionLog();
            log.ForTest(baoshi, exp);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// Records the hero id, the item used and the resulting star in that order.
        /// </summary>
        public void CreateEvolutionLog(int heroid, int itemid, int star)
        {
            CEvolutionLog log = new CEvolutionLog();
            log.ForTest(heroid, itemid, star);

            CLogItem item = new CLogItem(log);
            AddLog(item);
        }

        /// <summary>
        /// The single point where items are appended, and every Create method ends here. Duplicate
        /// items are kept as separate entries.
        /// </summary>
        public void AddLog(CLogItem item)
        {
            LogList.Add(item);
        }
    }

    /// <summary>
    /// Type-tagged envelope that stores a record as JSON text, so records of different classes can
    /// share one list and be serialized the same way.
    /// </summary>
    public class CLogItem
    {
        public string CreateTime;
        public string LogType;
        public string LogData;

        /// <summary>
        /// The parameterless constructor leaves every field null. This lets JsonMapper build an
        /// empty item before filling it from text.
        /// </summary>
        public CLogItem()
        {

        }

        public CLogItem(object data)
        {
            // The time of wrapping, taken from the local clock with the same format used by the
            // records.
            CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Full runtime type name, for example "Calratec.CFeedLog".
            LogType = data.GetType().ToString();
            // Removes the namespace prefix, so "Calratec.CFeedLog" becomes "CFeedLog". That short
            // name is the key GetLogData switches on, so renaming a record class breaks the round
            // trip for stored items.
            LogType = LogType.Replace("Calratec.", string.Empty);
            // Serializes the record's public fields. Nested JSON strings, such as hero_list, end
            // up as escaped text inside this text.
            LogData = JsonMapper.ToJson(data);
        }

        /// <summary>
        /// Rebuilds the typed record from LogData by matching LogType. A new record class needs its
        /// own case here to be read back.
        /// </summary>
        public System.Object GetLogData()
        {
            switch (LogType)
            {
                case "CActivationLog": return JsonMapper.ToObject<CActivationLog>(LogData); 
                case "CCreateAccountLog": return JsonMapper.ToObject<CCreateAccountLog>(LogData); 
                case "CLoginRoleLog": return JsonMapper.ToObject<CLoginRoleLog>(LogData); 
                case "CLogoutRoleLog": return JsonMapper.ToObject<CLogoutRoleLog>(LogData); 
                case "CPrepaidLog": return JsonMapper.ToObject<CPrepaidLog>(LogData); 
                case "CYuanbaoUseLog": return JsonMapper.ToObject<CYuanbaoUseLog>(LogData); 
                case "CYuanBaoGainLog": return JsonMapper.ToObject<CYuanBaoGainLog>(LogData); 
                case "CSceneGuardLog": return JsonMapper.ToObject<CSceneGuardLog>(LogData); 
                case "CResourceChangeLog": return JsonMapper.ToObject<CResourceChangeLog>(LogData);
                case "CAchievementLog": return JsonMapper.ToObject<CAchievementLog>(LogData);
                case "CDailyTaskLog": return JsonMapper.ToObject<CDailyTaskLog>(LogData);
                case "CFeedLog": return JsonMapper.ToObject<CFeedLog>(LogData);
                case "CAddPointLog": return JsonMapper.ToObject<CAddPointLog>(LogData);
                case "CDrawCardLog": return JsonMapper.ToObject<CDrawCardLog>(LogData);
                case "CMailDataLog": return JsonMapper.ToObject<CMailDataLog>(LogData);
                case "CLevelUpLog": return JsonMapper.ToObject<CLevelUpLog>(LogData);
                case "CAchievementDetailLog": return JsonMapper.ToObject<CAchievementDetailLog>(LogData);
                case "CLimitBuyLog": return JsonMapper.ToObject<CLimitBuyLog>(LogData);
                case "CDigestionLog": return JsonMapper.ToObject<CDigestionLog>(LogData);
                case "CEvolutionLog": return JsonMapper.ToObject<CEvolutionLog>(LogData);
            }

            // Any unlisted type name returns null, and so does a null LogType, since a null string
            // matches no case. CItemBuyLog is one such unlisted type.
            return null;   
        }
    }

    /// <summary>
    /// Login record. Account ids and creation time come from CGameData's player device data rather
    /// than from arguments.
    /// </summary>
    public class CLoginRoleLog
    {
        public string ip;
        public string ipv6;
        public string device_model;
        public int device_height;
        public int device_width;        
        public string os_name;
        public string os_ver;
        public string mac_addr;
        public string udid;
        public int nation;
        public string isp;
        public string network;
        public string app_channel;
        public string app_ver;
        public string account_id;
        public string old_accountid;
        public string create_time;
        public string login_time;

        public CLoginRoleLog()
        {
        }

        /// <summary>
        /// Device fields come from CGlobleConfig and account fields from CGameData. login_time is
        /// taken last from the local clock.
        /// </summary>
        public void ForTest()
        {
            ip = CGlobleConfig.strIP;
            ipv6 = CGlobleConfig.strIpV6;
            device_model = CGlobleConfig.strDeviceModel;
            os_name = CGlobleConfig.strOSName;
            os_ver = CGlobleConfig.strOSVer;
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            nation = CGlobleConfig.iNation;
            app_channel = CGlobleConfig.App_channel;
            app_ver = CGlobleConfig.App_ver;
            // GetPlayerDeviceData is called once per field, so the three values come from whatever
            // that call returns at each step.
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
            create_time = CGameData.Instance().GetPlayerDeviceData().CreateTime;
            login_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }  
    }

    /// <summary>
    /// Logout record. It adds the player level, the logout time and the owned tower list to the
    /// login record's fields.
    /// </summary>
    public class CLogoutRoleLog
    {
        public string ip;
        public string ipv6;
        public string device_model;
        public int device_height;
        public int device_width;
        public string os_name;
        public string os_ver;
        public string mac_addr;
        public string udid;
        public int nation;
        public string isp;
        public string network;
        public string app_channel;
        public string app_ver;
        public string account_id;
        public string old_accountid;
        public string create_time;
        public int role_level;
        public string logout_time;
        public string hero_list;

        public CLogoutRoleLog()
        {
        }

        /// <summary>
        /// Fills the same device and account block as the login record, then the level from
        /// GetCrystalData and the current local time.
        /// </summary>
        public void ForTest()
        {
            ip = CGlobleConfig.strIP;
            ipv6 = CGlobleConfig.strIpV6;
            device_model = CGlobleConfig.strDeviceModel;
            os_name = CGlobleConfig.strOSName;
            os_ver = CGlobleConfig.strOSVer;
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            nation = CGlobleConfig.iNation;
            app_channel = CGlobleConfig.App_channel;
            app_ver = CGlobleConfig.App_ver;
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
            create_time = CGameData.Instance().GetPlayerDeviceData().CreateTime;
            role_level = CGameData.Instance().GetCrystalData().Level;
            logout_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // The tower list is stored as a JSON string inside the record. When the record is
            // serialized, it appears as an escaped string rather than as a nested array.
            hero_list = JsonMapper.ToJson(CGameData.Instance().GetHaveTowerList());
        }  
    }

    /// <summary>
    /// Payment record that combines purchase arguments with balances read from CGameData and the
    /// current scene progress.
    /// </summary>
    public class CPrepaidLog
    {
        public string account_id;
        public string old_accountid;
        public string app_channel;
        public string mac_addr;
        public string udid;
        public string pay_channel;
        public int yuanbao;     // 充值元宝
        public int free_yuanbao;     // 赠送元宝
        public float cash;      // 签金额
        public int left_yuanbao;  // 剩余充值元宝
        public int left_free_yuanbao;  // 剩余赠送元宝
        public DateTime pay_time;        // 充值时间
        public string pay_method;  // 充值方式
        public string sn;  // 订单号
        public string prepaid_detail;  // 充值详细
        public int pay_state;  // 充值状态
        public int prepaidtype ;
        public int winlevel; // 当前关卡
        public CPrepaidLog()
        {
        }

        /// <summary>
        /// prepaid is stored as prepaidtype and diamond as yuanbao. The remaining arguments map to
        /// cash, pay method, state, detail, channel and order number.
        /// </summary>
        public void ForTest( int prepaid, int diamond, float money_cash, string method, int paystate, string detail , string paychannel, string _sn)
        {
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            app_channel = CGlobleConfig.App_channel;
            pay_channel = paychannel;
            yuanbao = diamond;
            // The gift amount is always logged as 0 in this record.
            free_yuanbao = 0;
            cash = money_cash;
            // The left balances are read at call time, so they show the player's state when the
            // log is made, not a value computed from diamond.
            left_yuanbao = CGameData.Instance().BuyDiamond;
            left_free_yuanbao = CGameData.Instance().FreeDiamond;
            // pay_time keeps a DateTime value, while every other record here stores its times as
            // formatted strings.
            pay_time = System.DateTime.Now;
            pay_method = method;
            sn = _sn;
            prepaid_detail = detail;
            pay_state = paystate;
            winlevel = CGameData.Instance().GetSceneProgress().WinLevel;
            prepaidtype = prepaid;
        }  
    }

    /// <summary>
    /// Item purchase record with the item id and type, count, unit price and yuanbao spent, plus
    /// the player level and balances.
    /// </summary>
    public class CItemBuyLog
    {
        public string account_id;
        public string old_accountid;
        public string app_channel;
        public int role_level;     // 角色级别
        public string mac_addr;
        public string udid;
        public string item_id;
        public string item_type;
        public string buy_time;        // 购买时间
        public int count;                         // 道具数量
        public int price;                       // 道具单价
        public int yuanbao;     // 购买元宝
        public int free_yuanbao;     // 赠送元宝
        public int left_yuanbao;  // 剩余充值元宝
        public int left_free_yuanbao;  // 剩余赠送元宝

        public CItemBuyLog()
        {
        }

        /// <summary>
        /// cost_yuanbao goes to yuanbao, number to count and buy_price to price. free_yuanbao is
        /// fixed at 0 and the balances are read from CGameData.
        /// </summary>
        public void ForTest(string id, string type, int cost_yuanbao, int number, int buy_price)
        {
            mac_addr = CGlobleConfig.strMACddr;
            udid = CGlobleConfig.strUdid;
            app_channel = CGlobleConfig.App_channel;
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            role_level = CGameData.Instance().GetCrystalData().Level;
            item_id = id;
            item_type = type;
            yuanbao = cost_yuanbao;
            count = number;
            buy_time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            price = buy_price;
            free_yuanbao = 0;
            left_yuanbao = CGameData.Instance().BuyDiamond;
            left_free_yuanbao = CGameData.Instance().FreeDiamond;
        }  
    }

    /// <summary>
    /// Spend record holding a reason, the paid and free amounts used, and the balances left
    /// afterwards.
    /// </summary>
    public class CYuanbaoUseLog
    {
        public string account_id;
        public string old_accountid;
        public int role_level;     // 角色级别
        public string reason;
        public int yuanbao;     // 元宝数量
        public int free_yuanbao; // 免费元宝
        public int left_yuanbao;  // 剩余充值元宝
        public int left_free_yuanbao;  // 剩余赠送元宝

        public CYuanbaoUseLog()
        {
        }

        /// <summary>
        /// The amounts are stored as given. The left values come from CGameData at call time, so
        /// the caller's ordering relative to the actual deduction decides what they show.
        /// </summary>
        public void ForTest( string str_reason, int coust_yuanbao, int freeyuanbao )
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            role_level = CGameData.Instance().GetCrystalData().Level;

            reason = str_reason;
            role_level = CGameData.Instance().GetCrystalData().Level;
            yuanbao = coust_yuanbao;
            free_yuanbao = freeyuanbao;
            left_yuanbao = CGameData.Instance().BuyDiamond;
            left_free_yuanbao = CGameData.Instance().FreeDiamond;
        }  
    }

    /// <summary>
    /// Gain record. The gained amount is stored in free_yuanbao, and the balances are read at call
    /// time.
    /// </summary>
    public class CYuanBaoGainLog
    {     
        public string account_id;
        public string old_accountid;
        public string reason;            // 元宝来源
        public string details;
        public int role_level;                // 角色级别
        public int free_yuanbao;              // 赠送元宝
        public int left_yuanbao;              // 剩余充值元宝
        public int left_free_yuanbao;  // 剩余赠送元宝

        public CYuanBaoGainLog()
        {
        }

        /// <summary>
        /// str_reason and detail pass through unchanged. For battles, reason is "Guard" and detail
        /// is empty.
        /// </summary>
        public void ForTest(string str_reason, string detail, int get_gold)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();

            reason = str_reason;
            details = detail;
            role_level = CGameData.Instance().GetCrystalData().Level;
            free_yuanbao = get_gold;
            left_yuanbao = CGameData.Instance().BuyDiamond;
            left_free_yuanbao = CGameData.Instance().FreeDiamond;
        }  
    }

    /// <summary>
    /// Battle summary built from CBattleData. end_state uses 1 for a win and 2 for a loss.
    /// </summary>
    public class CSceneGuardLog
    {
        public string account_id;
        public string old_accountid;
        public int customs_id;   // 关卡ID   
        public int customs_star;  // 通关星级
        public int end_state; // 战役结束状态   1:胜利 2:失败  
        public List<int> extra_task;      // 额外任务ID 
        public string hero_skill_account; //  攻击次数，使用（普通和技能）次数     
        public string heromessage;   // 关卡中英雄信息
        public int duration;    // 战斗时长
        public int buy_pantao;  // 购买体力
        public int max_harm; // 最大伤害
        public CSceneGuardLog()
        {
        }

        /// <summary>
        /// Copies fields from data into this record. Every element of data.extra_task is copied
        /// into a new list, so the array must not be null; a zero-length array gives an empty list.
        /// </summary>
        public void forTest(CBattleData data)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            end_state = data.end_state;
            extra_task = new List<int>();
            for( int i = 0; i < data.extra_task.Length; i++)
            {
                extra_task.Add(data.extra_task[i]);
            }
            // The skill-use counts and hero details are serialized into JSON strings, not kept as
            // objects.
            hero_skill_account = JsonMapper.ToJson(data.hero_skill_account);
            heromessage = JsonMapper.ToJson(data.heroinfomation);

            customs_id = data.customs_id;
            customs_star = data.customs_star;
            end_state = data.end_state;
            buy_pantao = data.BuyEnegyNum;
            max_harm = data.MaxAttackValue;
            // Writes the battle star and the achievement star to the Unity console each time a
            // battle is logged.
            Debug.Log("Battle.Customs_star === " + data.customs_star + "          Battle.AchievememtStar == " + data.Achievement_customs_star);
        }  
    }

    /// <summary>
    /// Resource change record. cost_item and get_item hold JSON text of item id and count pairs,
    /// and the two stamina fields hold amounts spent and gained.
    /// </summary>
    public class CResourceChangeLog
    {
        public string account_id;
        public string old_accountid;
        public string reason;        // 原因
        public string details;
        public string cost_item;        // 消耗道具 {物品ID:数量}
        public int cost_stamina;     // 消耗体力
        public int stamina;          // 获得体力
        public string get_item;         // 获得道具 {物品ID:数量}
        public string get_hero;         // 获得英雄

        public CResourceChangeLog()
        {

        }

        /// <summary>
        /// reson is the word already chosen by CreateResourceChangeLog. The other arguments are
        /// copied without changes.
        /// </summary>
        public void ForTest(string reson ,string des, string costitem, int costlife, int getlife,  string getitem, string heroid)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            reason = reson;
            details = des;
            cost_item = costitem;
            cost_stamina = costlife;
            stamina = getlife;
            get_item = getitem;
            get_hero = heroid;
        }  
    }


    /// <summary>
    /// Goods entry whose id and count are stored as ObscuredInt values from the anti-cheat library.
    /// </summary>
    public class CSellGoods
    {
        /// <summary>
        /// Backing fields. Their values are reached only through the int properties below.
        /// </summary>
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt item_id_;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt item_num_;

        public CSellGoods()
        {

        }

        /// <summary>
        /// Converts the stored value to and from a plain int on every get and set, so callers and
        /// serializers only ever see ints.
        /// </summary>
        public int item_id
        {
            get { return item_id_; }
            set { item_id_ = value; }
        }

        public int item_num
        {
            get { return item_num_; }
            set { item_num_ = value; }
        }
    }


    /// <summary>
    /// Achievement record with the id and an is_get flag, where 1 means the reward was claimed.
    /// </summary>
    public class CAchievementLog
    {
        public string account_id;
        public string old_accountid;
        public int Achievement_id;          // 成就ID
        public int is_get;                  // 是否领奖 1 领奖    

        public CAchievementLog()
        {
        }

        /// <summary>
        /// get defaults to 1, and the only creator in this class relies on that default.
        /// </summary>
        public void ForTest(int achievementid, int get = 1 )
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            Achievement_id = achievementid;
            is_get = get;
        }  
    }

    /// <summary>
    /// Daily task record with the same shape as the achievement record.
    /// </summary>
    public class CDailyTaskLog
    {
        public string account_id;
        public string old_accountid;
        public int DailyTask_id;
        public int is_get;                  // 是否领奖 1 领奖    

        public CDailyTaskLog()
        {
        }

        /// <summary>
        /// get defaults to 1. task_id is stored unchanged.
        /// </summary>
        public void ForTest(int task_id, int get= 1 )
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            DailyTask_id = task_id;
            is_get = get;
        }  
    }
    
    /// <summary>
    /// Feed record holding the baoshi amount added, plus the account ids.
    /// </summary>
    public class CFeedLog
    {
        public string account_id;
        public string old_accountid;        
        public int add_baoshi;  // 增加的宝石之力

        public CFeedLog()
        {
        }

        /// <summary>
        /// The account ids are read from CGameData. baoshi is stored as given, with no range check.
        /// </summary>
        public void ForTest(int baoshi)
        {
            account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
            old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            add_baoshi = baoshi;
        }  
    }
}
