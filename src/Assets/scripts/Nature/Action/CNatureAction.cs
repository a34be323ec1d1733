using UnityEngine;

namespace Calratec
{
    public class CNatureAction : CObject, BoxColliderInterface, ResourceDownLoadInterface
    {
        public CNatureData NatureData;
        Transform Root_;
        public int HP;
        public int HPMax;
        public int Index_;
        public CNatureAction(string name, CNatureData data, int index, Vector3 position, int type = 1)
        {
            NatureData = data;
            GameObject root = GameObject.Find("NatureRoot");
            Root_ = root.transform;
            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            this.Index_ = index;
            Interface_ = this;
            InitObj();
        }
        public void DownloadCompleteHandleEvent()
        {

            CBoxCollider obj2 = this.Obj.AddComponent<CBoxCollider>();
            obj2.Interface_ = this;
            Obj.name = Index_.ToString();
            BoxCollider boxCollider = Obj.GetComponent<BoxCollider>();
            if(boxCollider == null)
            {
                boxCollider = Obj.AddComponent<BoxCollider>();
            }
            boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, boxCollider.size.z);
            switch (NatureData.Size)
            {
                case 2:
                    this.initPosition = this.initPosition + new Vector3(CGlobleConfig.SCENE_ITEM_WIDTH * 0.5F, 0F, 0F);
                    break;
                case 3:
                    this.initPosition = this.initPosition + new Vector3(0F, 0F,-(CGlobleConfig.SCENE_ITEM_HEIGHT*0.5F));
                    break;
                case 4:
                    this.initPosition = this.initPosition + new Vector3(CGlobleConfig.SCENE_ITEM_WIDTH * 0.5F, 0F, CGlobleConfig.SCENE_ITEM_HEIGHT*0.5F);
                    break;
            }
           


            this.Obj.transform.parent = this.Root_;
          this.Obj.transform.position = initPosition;
            this.InitData();

        }

        public void BoxEnterCollider(GameObject obj)
        {

        }

        public void BoxStayCollider(GameObject Obj)
        {

        }

        public void BoxExitCollider(GameObject Obj)
        {

        }

        void InitData()
        {
            Messenger.AddListener<SBattleDamage>(new Callback<SBattleDamage>(this.OnReceiveBuff), new System.Enum[]
			{
				ETowerEventType.EN_TOWER_SKILL_BUFF
			});
            HPMax = NatureData.HP;
            HP = HPMax;
        }
        void OnReceiveBuff(SBattleDamage battleDamage)
        {
            if (battleDamage.ToAction != this)
            {
                return;
            }
            if (battleDamage.Buff.BCKind_ == EBuffContinueKind.LifeDec)
            {
                this.OnPlaySkillHitBuff(battleDamage.Buff);
                int num = 0;
                if (battleDamage.Buff.IsRate_)
                {
                    num = (int)(battleDamage.Buff.Rate_ * (float)HP);
                }
                else
                {
                    num = (int)battleDamage.Buff.BuffValue_;
                }
                ISingleton<CGameSceneControl>.Instance().BattleData.SetAttackValue(num);
                if (num>0)
                {
                    if(HP == HPMax)
                    {
                        Messenger.Broadcast<CObject>(ENatureEventType.EN_NATURE_CREATE_BLOOD, this); 
                    }
                    if(HP>0)
                    {
                        if(num<HP)
                        {
                            HP-= num;
                        }
                        else
                        {
                            HP = 0;
                            OnDestroyNature();
                        }
                    }
                    else
                    {
                        OnDestroyNature();
                    }
                }

            }
        }

        public void OnDestroyNature()
        {
            ISingleton<CGameSceneControl>.Instance().OnNatureDestroy(Index_, NatureData.Size);
            Messenger.Broadcast<int, GameObject,int>(ENatureEventType.EN_NATURE_DROPOUT, NatureData.GoldCoin, Obj,0);
            Messenger.Broadcast<CObject>(ENatureEventType.EN_NATURE_DELETE_ACTION, this);
            Destroy();
            ISingleton<CGameSceneControl>.Instance().SetTowerBoxActive(Index_, NatureData.Size, true,false);
            ISingleton<CGameSceneControl>.Instance().AddNatureKillNumber(NatureData.ID);

        }

        public override void Destroy()
        {
            if(Obj != null)
            {
             Messenger.RemoveListener<SBattleDamage>(new Callback<SBattleDamage>(this.OnReceiveBuff), new System.Enum[]
			{
				ETowerEventType.EN_TOWER_SKILL_BUFF
			});
                GameObject.Destroy(this.Obj);
                ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
            }
        }

        private void OnPlaySkillHitBuff( CBuffData Buff)
        {



            if (!ExistEffect_.isExist(Buff.SkillHitPrefab_)||(ExistEffect_.isExist(Buff.SkillHitPrefab_) && Buff.SkillHitPrefab_.Equals(string.Empty)))
            {
                new CBuffAction(Buff.SkillHitPrefab_, Buff, Obj, Buff.Offset, Buff.Angle);
                ExistEffect_.AddEffect(Buff.SkillHitPrefab_);
            }

        }
    }
}
