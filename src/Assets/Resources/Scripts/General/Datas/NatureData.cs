/*
 * Holds one record with an ID, name, prefab name, HP, gold coin and size. HP, GoldCoin and Size
 * sit in ObscuredInt backing fields, while ID is a plain int and the names are plain strings, so
 * only those three values are obscured in memory.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 自然物数据类
    /// </summary>
    public class CNatureData
    {
        /// <summary>
        /// Backed by a plain int, unlike the other numeric values.
        /// </summary>
        private int id_;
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
        public string Name_;
        private string prefabName_;
        public string PrefabName
        {
            get
            {
                return prefabName_;
            }
            set
            {
                prefabName_ = value;
            }
        }
        private ObscuredInt hp_;
        public int HP
        {
            get
            {
                return hp_;
            }
            set
            {
                hp_ = value;
            }
        }
        private ObscuredInt goldCoin_;
        public int GoldCoin
        {
            get
            {
                return goldCoin_;
            }
            set
            {
                goldCoin_ = value;
            }
        }

        private ObscuredInt size_;
        public int Size
        {
            get
            {
                return size_;
            }
            set
            {
                size_ = value;
            }
        }
    }
}
