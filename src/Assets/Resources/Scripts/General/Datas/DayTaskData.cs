/*
 * Describes one daily task record: ID, name, description, kind, a data value, two reward lists and
 * a sort flag. The class is marked [System.Serializable], and its integer values sit in
 * ObscuredInt backing fields that convert implicitly in the accessors. The names and reward lists
 * are plain references returned as they are, so a caller that edits a returned list edits the
 * task's own list.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 每日任务数据类
    /// </summary>
    [System.Serializable]
    public class CDayTaskData
    {
        private ObscuredInt id_;
        public int ID
        {
            get
            {
                return id_;
            }
            set
            {
                id_ = value;
            }
        }
        private string name_;
        public string Name
        {
            get
            {
                return name_;
            }
            set
            {
                name_ = value;
            }
        }
        private string desc_;
        public string Desc
        {
            get
            {
                return desc_;
            }
            set
            {
                desc_ = value;
            }
        }
        private ObscuredInt kind_;
        public int Kind
        {
            get
            {
                return kind_;
            }
            set
            {
                kind_ = value;
            }
        }

        private ObscuredInt data_;
        public int Data
        {
            get
            {
                return data_;
            }
            set
            {
                data_ = value;
            }
        }

        /// <summary>
        /// GoodID and GoodNum are separate lists, and both are null until assigned. Nothing here
        /// keeps their lengths equal, so callers that pair entries by index depend on the data
        /// having matching lengths.
        /// </summary>
        private List<int> goodId_;
        public List<int> GoodID
        {
            get
            {
                return goodId_;
            }
            set
            {
                goodId_ = value;
            }
        }
        private List<int> goodNum_;
        public List<int> GoodNum
        {
            get
            {
                return goodNum_;
            }
            set
            {
                goodNum_ = value;
            }
        }
        
        /// <summary>
        /// Starts at 0 unless assigned.
        /// </summary>
        private ObscuredInt sortFlag_ = 0;
        public int SortFlag
        {
            get
            {
                return sortFlag_;
            }
            set
            {
                sortFlag_ = value;
            }
        }
    }
}
