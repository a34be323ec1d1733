using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 场景Action
    /// </summary>
    public class CSceneAction : CObject,ResourceDownLoadInterface
    {
        public CSceneAction(string name, Vector3 position,int type = (int)CGameDefine.ResourceType.Prefab)
        {
            Interface_ = this;

            GameObject obj = GameObject.Find("SceneRoot");
            Root_ = obj.transform;
            ResourceName = name;
            initPosition = position;
            DownloadType = type;
            InitObj();
        }

        private Transform Root_;

        public void DownloadCompleteHandleEvent()
        {
            Obj.transform.parent = Root_;
        }
    }
}
