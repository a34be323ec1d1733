/*
 * Item template built from an SGoodsTemplete, with its type derived from the ID.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 物品的模板类
    /// </summary>
    public class CGoodsTemplete
    {
        public int ID_;
        public string StrName_;
        public EGoodsType Type_;
        public string StrDesc_;

        private ObscuredInt data;
        public int Data_
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        public CGoodsTemplete(SGoodsTemplete sGoodsTemplete)
        {
            ID_ = sGoodsTemplete.id;
            // Integer division by 100 takes the type from the hundreds digit and above; for
            // example, ID 305 gives 3. The result is cast to EGoodsType without a range check.
            Type_ = (EGoodsType)(ID_ / 100);
            StrName_ = sGoodsTemplete.strName;
            StrDesc_ = sGoodsTemplete.strDesc;
            Data_ = sGoodsTemplete.data;
        }
    }
}
