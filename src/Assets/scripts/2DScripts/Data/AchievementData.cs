/*
 * Holds one achievement's configuration record: its identifiers, text, type, kind, level,
 * parameter list, reward and sort flag. There is no logic beyond property access. Numeric values
 * sit in ObscuredInt backing fields from the Anti-Cheat Toolkit, so each getter casts the field
 * back to int and each setter converts an int into it.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec{
    public class CAchievementModelData
    {
        /// <summary>
        /// The constructor does nothing, so the string and list members stay null until their
        /// setters run.
        /// </summary>
        public CAchievementModelData()
        {
        }
        // 成就ID
        public int ID
        {
            get { return (int)id_; }
            set { id_ = value; }
        }
        private ObscuredInt id_;

        // 名称
        public string Name
        {
            get { return name_; }
            set { name_ = value; }
        }
        private string name_;

        // 描述
        public string Desc
        {
            get { return desc_; }
            set { desc_ = value; }
        }
        private string desc_;

        // 成型类型
        public int Type
        {
            get{ return (int)type_; }
            set { type_ = value; }
        }
        private ObscuredInt type_;

        // 成就种类
        public int Kind
        {
            get{ return (int)kind_; } 
            set { kind_ = value; }
        }
        private ObscuredInt kind_;

        // 等级
        public int Level
        {
            get{ return (int)level_; } 
            set { level_ = value; }
        }
        private ObscuredInt level_;

        // 成就参数
		public List<int> Argument
		{
	        get{ return argument_; } 
	         set { argument_ = value; }
        }
        /// <summary>
        /// Null until assigned; the setter keeps the caller's list reference, so later edits to
        /// that list show through Argument.
        /// </summary>
        private List<int> argument_;

        // 奖励类型
        public int RewardKind
        {
            get{ return (int)rewardkind_; } 
            set { rewardkind_ = value; }
        }
        private ObscuredInt rewardkind_;

        // 宝石
        public int Jewel
        {
            get{ return (int)jewel_; } 
            set { jewel_ = value; }
        }
        private ObscuredInt jewel_;

		//--------------排序标志
		public int SortFlag
		{
			get{ return (int)sortFlag_; } 
			set { sortFlag_ = value; }
		}
		private ObscuredInt sortFlag_ = 0;

	}

}
