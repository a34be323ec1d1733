/*
 * Holds one guide set: model name, ID, a PreTask value, a trigger type, a data value and a list of
 * guide node IDs. PreTask and Data sit in ObscuredInt backing fields.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 引导集数据类
    /// </summary>
    public class CGuideModelData
    {
        public string ModelName;
        public int ID;

        private ObscuredInt pretask;
        public int PreTask
        {
            get
            {
                return pretask;
            }
            set
            {
                pretask = value;
            }
        }

        public GuideModelTriggerType Trigger;

        private ObscuredInt data;
        public int Data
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

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<int> GuideNodeList;
    }
}
