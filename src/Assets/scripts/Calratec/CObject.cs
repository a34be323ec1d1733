using UnityEngine;

namespace Calratec
{
    public class CObject
    {
        GameObject Obj_;

        public CExistEffect ExistEffect_ = new CExistEffect();

        public int ObjLayer_;
        //对象是否已销毁
        public bool IsDelete_;
        //初始化位置
        public Vector3 initPosition;
        public Quaternion initRotation;

        public string ResourceName;
        public string SkinName;
        public int DownloadType;

        public ResourceDownLoadInterface Interface_;
        public CObject()
        {

        }

        public GameObject Obj
        {
            get { return Obj_; }
            set { Obj_ = value; }
        }

        /// <summary>
        /// 对象初始化
        /// </summary>
        public void InitObj()
        {
            if (Obj_ != null)
            {
                Obj_.transform.position = initPosition;
                if (Interface_!=null)
                {
                    Interface_.DownloadCompleteHandleEvent();
                }
            }
            else
            {
                if (DownloadType == (int)CGameDefine.ResourceType.Prefab)
                {
                    if (ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(ResourceName)!= null)
                    {
                        Obj_ = Object.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(ResourceName)) as GameObject;
                        ObjLayer_ = Obj_.layer;
                        Obj_.transform.position = initPosition;
                        if (Interface_!=null)
                        {
                            Interface_.DownloadCompleteHandleEvent();
                        }
                    }
                    else
                    {
                        if (this is CSceneAction)
                        {

                            if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID <= 1)
                            {
                                if (ISingleton<CGameSceneControl>.Instance().SceneData_.Level > 10)
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, true);
                                }
                                else
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, false);
                                }
                            }
                            else
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, true);
                            }
                           
                        }
                        else if (this is CNatureAction)
                        {
                            if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 1)
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, false);
                            }
                            else
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, true);
                            }
                        }
                        else if (this is CEnemyAction)
                        {
                            CEnemyAction act = (CEnemyAction)this;
                            if(act.Data_.templete_.EnemyType_ == EnemyType.Normal_Creeps || act.Data_.templete_.EnemyType_ ==EnemyType.Strong_Creeps)
                            {
                                if (act.Data_.templete_.ID_ % 100 < 8)
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(act.Data_.templete_.PrefabName_, OnDownLoadComplete,false);
                                }
                                else
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(act.Data_.templete_.PrefabName_, OnDownLoadComplete, true);
                                }
                                
                            }
                            else if(act.Data_.templete_.EnemyType_ == EnemyType.RandomBoss)
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(act.Data_.templete_.PrefabName_, OnDownLoadComplete,false);
                            }
                            else if(act.Data_.templete_.EnemyType_ == EnemyType.TowerBoss)
                            {
                                if (act.Data_.templete_.TowerID_ >4 && act.Data_.templete_.TowerID_!= 6 && act.Data_.templete_.TowerID_ != 8 && act.Data_.templete_.TowerID_ != 19 && act.Data_.templete_.TowerID_ != 20 && act.Data_.templete_.TowerID_ != 14 && act.Data_.templete_.TowerID_ != 16)
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(act.Data_.templete_.PrefabName_, OnDownLoadComplete, true);
                                }
                                 else
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(act.Data_.templete_.PrefabName_, OnDownLoadComplete, false);
                                }

                            }
                            else if (act.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss)
                            {
                                if (act.Data_.templete_.ID_ == 401 || act.Data_.templete_.ID_ == 406)
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(act.Data_.templete_.PrefabName_, OnDownLoadComplete,false);                                  
                                }
                                else
                                {
                                    CDownLoadResources.Instance().AssetBundleDownload(act.Data_.templete_.PrefabName_, OnDownLoadComplete, true);
                                    
                                }

                            }

                        }
                        else
                        {
                            CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete,false);
                        }
                    }
                }
                else if (DownloadType == (int)CGameDefine.ResourceType.Skin)
                {
                    if (ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(SkinName) != null)
                    {
                        Obj_ = Object.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(SkinName)) as GameObject;
                        ObjLayer_ = Obj_.layer;
                        Obj_.transform.position = initPosition;
                        if (Interface_ != null)
                        {
                            Interface_.DownloadCompleteHandleEvent();
                        }
                    }
                    else
                    {
                         if (this is CTowerAction)
                        {
                            CTowerAction tower_ = (CTowerAction)this; 
                            if (tower_.Data.GetTemplete().ID_ >4 && tower_.Data.GetTemplete().ID_ != 6 && tower_.Data.GetTemplete().ID_ != 8 && tower_.Data.GetTemplete().ID_ != 19 && tower_.Data.GetTemplete().ID_ != 20 && tower_.Data.GetTemplete().ID_ != 14 && tower_.Data.GetTemplete().ID_ != 16)
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, true);
                            }
                            else
                            {
                                CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete, false);
                            }
                        }
                        else
                        {
                            CDownLoadResources.Instance().AssetBundleDownload(ResourceName, OnDownLoadComplete,false);
                        }
                    }
                }
             }
        }

        void OnDownLoadComplete(SAssetResult obj, EDownLoadResult result)
        {
           
            if (obj.AssetBundleObj != null && (int)result == 0)
            {
                if (DownloadType == (int)CGameDefine.ResourceType.Prefab)
                {
                    Obj_ = Object.Instantiate(obj.AssetBundleObj.mainAsset) as GameObject;
                    Obj_.transform.position = initPosition;
                    ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(obj.strName, obj.AssetBundleObj.mainAsset);
                }
                else if (DownloadType == (int)CGameDefine.ResourceType.Skin)
                {
               
                    string strPrefabName = obj.strName;
                    for (int i = 1;i<4;i++)
                    {
                        if (obj.AssetBundleObj.Contains(strPrefabName + "_" + i))
                        {
                            Object myObj = obj.AssetBundleObj.Load(strPrefabName + "_" + i,typeof(GameObject));
                            if (i == 1)
                            {
                                Obj_ = Object.Instantiate(myObj) as GameObject;
                                Obj_.transform.position = initPosition;
                             }
                            ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(myObj.name, myObj);
                        }
                    }
                   
                        
                    if (obj.AssetBundleObj.Contains(strPrefabName + "_Bullet"))
                    {
                        Object myObj = obj.AssetBundleObj.Load(strPrefabName + "_Bullet", typeof(GameObject));
                        ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(myObj.name, myObj);
                    }

                    string[] str = strPrefabName.Split('_');
                    for(int i = 1;i<4;i++)
                    {
                        string attack = str[0] + "_Effect_" + str[2] + "_Skill1_attack_" +i;
                        if (obj.AssetBundleObj.Contains(attack))
                        {
                            Object myObjs = obj.AssetBundleObj.Load(attack, typeof(GameObject));
                            ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(myObjs.name, myObjs);
                        }
                    }
                    
                }
                obj.AssetBundleObj.Unload(false);
                ObjLayer_ = Obj_.layer;
                if (Interface_ != null)
                {
                    Interface_.DownloadCompleteHandleEvent();
                }
            }
        }

        public virtual void Update()
        {

        }

        /// <summary>
        /// 删除对象
        /// </summary>
        public virtual void Destroy()
        {

        }

        /// <summary>
        /// REad技能时设置光柱为亮色
        /// </summary>
        public void ReadSkillToSetLayer()
        {
            SetSkillLayer(LayerMask.NameToLayer("layer_light"));
        }

        /// <summary>
        /// 给除子弹特效以外的所有子节点恢复原有的Layer
        /// </summary>
        public void ResumeLayer()
        {
            SetSkillLayer(ObjLayer_);
        }

        /// <summary>
        ///  给除子弹特效以外的所有子节点设置Layer
        /// </summary>
        /// <param name="layer"></param>
        public void SetSkillLayer(int layer)
        {
            if (Obj != null)
            {
                SetObjSkillLayer(Obj.transform, layer);
            }

        }
        private void SetObjSkillLayer(Transform parent, int layer)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
               child.gameObject.layer = layer;
               SetObjSkillLayer(child, layer);
            }
        }

        public void SetResourceName(string name)
        {
            ResourceName = name;
        }

    }
}
