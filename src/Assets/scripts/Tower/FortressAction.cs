using UnityEngine;

namespace Calratec
{
    public class CFortressAction : CObject,BoxColliderInterface,ResourceDownLoadInterface
    {
        public CNatureData NatureData;
        Transform Root_;
        public int HP;
        public int HPMax;
        public int Index_;
        Animation Animation_;
        GameObject IdelEffect_;
        GameObject BoomEffect_;
        OnCompleteStatusHandleEvent OnAttackDelegete_;
        OnCompleteStatusHandleEvent OnDeadDelegete_;
        OnCompleteStatusHandleEvent OnBoomDelegete_;
        EStatusType CurStatusType_;
        public CFortressAction(string name,CNatureData data,int index,Vector3 position,int type = 1)
        {
            NatureData =  data;
            GameObject NatureRoot = GameObject.Find("NatureRoot");
            Root_ = NatureRoot.transform;
            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            Index_ = index;
            Interface_ = this;

            InitObj();

        }

        public void DownloadCompleteHandleEvent()
        {
            initPosition = initPosition + new Vector3(CGlobleConfig.SCENE_ITEM_WIDTH*0.5f,0,CGlobleConfig.SCENE_ITEM_HEIGHT*0.5f-1.7f);
            Obj.transform.parent = Root_;
            Obj.transform.position = initPosition;
            Obj.tag = "Nature";
            Obj.name = Index_.ToString();
            Animation_ = Obj.transform.FindChild("Model").GetComponent<Animation>();
            IdelEffect_ = Obj.transform.FindChild("Effect_Idle").gameObject;
            BoomEffect_ = Obj.transform.FindChild("Effect_Boom").gameObject;
            OnAttackDelegete_ = OnAttackCompleteHandleEvent;
            OnDeadDelegete_ = OnDeadCompleteHandleEvent;
            OnBoomDelegete_ = OnBoomCompleteHandleEvent;

            InitData();
        }
        public override void Update()
        {
            switch (CurStatusType_) {
            case EStatusType.Idle:
                break;
            case EStatusType.Attack:
                UpdateAttack ();
                break;
            case EStatusType.Attack2:
                break;
            case EStatusType.Dead:
                UpdateDead ();
                break;
            case EStatusType.Boom:
                UpdateBoom ();
                break;
            case EStatusType.Win:
                break;
            case EStatusType.Vertigo:
                break;
            }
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
            Messenger.AddListener<SBattleDamage>(OnReceiveBuff,ETowerEventType.EN_TOWER_SKILL_BUFF);
            Messenger.AddListener(OnReceiveEnemySart,EEnemyEventType.EN_ENEMY_COME_START);
            Messenger.AddListener(OnReceiveEnemyEnd,EEnemyEventType.EN_ENEMY_COME_END);
            HPMax = (int)(NatureData.HP*0.5f);
            HP = HPMax;
            OnPlay ("Idle");
            IdelEffect_.SetActive (true);
            BoomEffect_.SetActive (false);


        }
        void OnReceiveBuff(SBattleDamage battleDamage)
        {
            if (battleDamage.ToAction != this)
                return;
            if(battleDamage.Buff.Type_ == EBuffType.Normal && battleDamage.Buff.BCKind_ == EBuffContinueKind.LifeDec)
            {
                CBuffAction ctl = new CBuffAction(battleDamage.Buff.SkillHitPrefab_,battleDamage.Buff,Obj,Vector3.zero,Vector3.zero);
                int value = 0;
                if(battleDamage.Buff.IsRate_)
                {
                    float rate = battleDamage.Buff.Rate_;
                    value = (int)((float)(HP)*rate);
                }
                else value = (int)(battleDamage.Buff.BuffValue_);
                ISingleton<CGameSceneControl>.Instance().BattleData.SetAttackValue(value);
        
                if(value > 0)
                {
                    if(HP > 0)
                    {
                        if(value < HP)
                            HP = HP-value;
                        else
                        {
                            HP = 0;
                            OnDestroyNature();
                        }
                    }
                    else
                        OnDestroyNature();
                    //更新血量
                    Messenger.Broadcast<int,int>(EBossEventType.EN_FORTRESS_HURT_EVNET,HPMax,HP);
                }
            }
        }
        void OnReceiveEnemySart()
        {
            OnPlay ("attack");
        }
        void OnReceiveEnemyEnd()
        {
            OnPlay ("dead");
        }
        void OnAttackCompleteHandleEvent()
        {
            OnPlay ("attack2");
        }
        void OnDeadCompleteHandleEvent()
        {
            OnPlay ("Idle");
        }
        void OnBoomCompleteHandleEvent()
        {
            Destroy();
        }
        void OnDestroyNature()
        {
            IdelEffect_.SetActive (false);
            BoomEffect_.SetActive (true);
            Messenger.Broadcast<CObject> (EBossEventType.EN_FORTRESS_DELETE_ACTION, this);
            OnPlay ("boom");
        }
        void OnPlay(string name)
        {
            if (name == "Idle")
                CurStatusType_ = EStatusType.Idle;
            else if(name == "attack")
                CurStatusType_ = EStatusType.Attack;
            else if(name == "attack2")
                CurStatusType_ = EStatusType.Attack2;
            else if(name == "dead")
                CurStatusType_ = EStatusType.Dead;
            else if(name == "boom")
                CurStatusType_ = EStatusType.Boom;
            if(Animation_ != null && Animation_[name] != null)
            {
                if (name == "Idle" || name == "attack2")
                    Animation_[name].wrapMode = WrapMode.Loop;
                else
                    Animation_[name].wrapMode = WrapMode.Once;
                Animation_.CrossFade(name);
            }
        }

        void UpdateAttack()
        {
            if (Animation_ != null && Animation_ ["attack"] != null) {
                if (Animation_.IsPlaying ("attack") == false) {
                    if (OnAttackDelegete_ != null) {
                        OnAttackDelegete_ ();
                    }    
                }
            } else {
                if (OnAttackDelegete_ != null) {
                    OnAttackDelegete_ ();
                }    
            }
        }
        void UpdateDead()
        {
            if (Animation_ != null && Animation_ ["dead"] != null) {
                if (Animation_.IsPlaying ("dead") == false) {
                    if (OnDeadDelegete_ != null) {
                        OnDeadDelegete_ ();
                    }    
                }
            } else {
                if (OnDeadDelegete_ != null) {
                    OnDeadDelegete_ ();
                }    
            }
        }
        void UpdateBoom()
        {
            if (Animation_ != null && Animation_ ["boom"] != null) {
                if (Animation_.IsPlaying ("boom") == false) {
                    if (OnBoomDelegete_ != null) {
                        OnBoomDelegete_ ();
                    }    
                }
            } else {
                if (OnBoomDelegete_ != null) {
                    OnBoomDelegete_ ();
                }    
            }
        }
        public override void Destroy ()
        {
            if (Obj != null) {
                Messenger.RemoveListener<SBattleDamage>(OnReceiveBuff,ETowerEventType.EN_TOWER_SKILL_BUFF);
                Messenger.RemoveListener(OnReceiveEnemySart,EEnemyEventType.EN_ENEMY_COME_START);
                Messenger.RemoveListener(OnReceiveEnemyEnd,EEnemyEventType.EN_ENEMY_COME_END);
                GameObject.Destroy(Obj);
                ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
                ISingleton<CGameSceneControl>.Instance().SetTowerBoxActive(Index_,NatureData.Size,true,false);
                ISingleton<CGameSceneControl>.Instance().AddGold(NatureData.GoldCoin);
                ISingleton<CGameSceneControl>.Instance().AddGetGold(NatureData.GoldCoin);
            }
        }
    }
}
