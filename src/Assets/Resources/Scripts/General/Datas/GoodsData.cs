/*
 * Pairs an item ID with a count, resolves its CGoodsTemplete on demand and sorts by ID through
 * IComparable.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
namespace Calratec
{
    /// <summary>
    /// 物品数据类
    /// </summary>
    public class CGoodsData : IComparable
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
        private ObscuredInt number_;
        public int Number
        {
            get
            {
                return number_;
            }
            set
            {
                number_ = value;
            }
        }
        private CGoodsTemplete Templete;
        /// <summary>
        /// Looks up the template from CGoodsTempleteConfig on the first call and caches it.
        /// Changing ID afterwards does not refresh the cached template, and a null lookup result is
        /// tried again on the next call.
        /// </summary>
        public CGoodsTemplete GetTemplete()
        {
            if (Templete == null)
            {
                Templete = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(this.ID);
            }
            return Templete;
        }
        /// <summary>
        /// Orders by ID ascending; for example, ID 7 compared with ID 3 returns 4. Any object sorts
        /// after null, and an argument that is not a CGoodsData throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null) return 1;

            if (obj is CGoodsData)
                return id_ - ((CGoodsData)obj).id_;
            else
                throw new ArgumentException("Object is not a CGoodsData");
        }
    }
}
