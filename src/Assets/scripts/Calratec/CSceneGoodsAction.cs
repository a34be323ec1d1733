using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 场景物件Action
    /// </summary>
    public class CSceneGoodsAction : CObject,ResourceDownLoadInterface
    {
        public CSceneGoodsData goodsData;

        public CSceneGoodsAction(string name, CSceneGoodsData data,int index, Vector3 position, int type = (int)CGameDefine.ResourceType.Prefab)
        {
            goodsData = data;
            GameObject obj = GameObject.Find("NatureRoot");
            Root_ = obj.transform;
            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            Index_ = index;
            Interface_ = this;
            InitObj();
        }

        private Transform Root_;
        public int HP;
        public int HPMax;
        public int Index_;

        public void DownloadCompleteHandleEvent()
        {
            Obj.transform.position = initPosition;
            Obj.transform.parent = null;
            StartTime = Time.time;
        }
        private float StartTime = 0;
        private float ContinueTime = 2;

        public override void Update()
        {
            
            if (Time.frameCount % 10 == 0 && Time.time > StartTime + ContinueTime)
            {
                CreateBuff();
                Destroy();
            }
        }
        /// <summary>
        /// 生成物件buff
        /// </summary>
        public void CreateBuff()
        {
            CBuffData buff = new CBuffData();
            buff.FromAction_ = this;
            buff.Type_ = EBuffType.Normal;
            buff.RangeType_ = EBuffRangeType.Group;
            buff.BCKind_ = EBuffContinueKind.LifeDec;
            buff.IsRate_ = false;
            buff.BuffValue_ = 0;
            buff.Range_ = 0;
            buff.SkillAttackPrefab_ = goodsData.SkillAttackPrefab_;
            buff.OnceTime_ = 1f;
            CBuffAction buffAction = new CBuffAction(goodsData.SkillAttackPrefab_, buff, Obj.transform.position,
                Vector3.zero, Vector3.zero);
            var natureList = ISingleton<CObjectDataManager>.Instance().GetNatureList();
            float distance = 0;
            for (int i = 0;i<natureList.Count;i++)
            {
                distance = Vector3.Distance(natureList[i].Obj.transform.position, Obj.transform.position);
                if (distance <= goodsData.Range * 2.13f)
                {
                    natureList[i].OnDestroyNature();
                }
            }

        }

        public override void Destroy()
        {
             Object.Destroy(Obj);
            ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
        }

    }
}
