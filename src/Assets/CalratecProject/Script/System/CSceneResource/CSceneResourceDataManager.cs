/*
 * Caches loaded Unity objects by string key in separate pools: scene model resources, audio, and
 * six UI groups chosen by EUIWindowType. An add never replaces an existing key, and a lookup
 * returns null on a miss. Clearing a pool destroys each cached object with DestroyImmediate, with
 * asset destruction allowed, before emptying it. AddUIAssetBundle also controls which UI groups
 * may coexist: adding to one group tears down the groups of other screens. Every UIClear ends with
 * Resources.UnloadUnusedAssets. Objects taken from a pool are destroyed once that pool is cleared,
 * so callers must not use them afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    //场景资源管理
    public class CSceneResourceDataManager : ISingleton<CSceneResourceDataManager>
    {
        //场景模型资源列表
        private Dictionary<string, Object> ResourcesList_ = new Dictionary<string, Object>();
        //服务器列表UI
        private Dictionary<string, Object> UILoginList_ = new Dictionary<string, Object>();
        //世界地图
        private Dictionary<string, Object> UIWorldList_ = new Dictionary<string, Object>();
        //战场地图
        private Dictionary<string, Object> UISceneList_ = new Dictionary<string, Object>();
        //游戏界面
        private Dictionary<string, Object> UIGameList_ = new Dictionary<string, Object>();
        //其他UI界面
        private Dictionary<string, Object> UIOtherList_ = new Dictionary<string, Object>();
        //共通的ui界面
        private Dictionary<string, Object> UIResourcesList_ = new Dictionary<string, Object>();
        //音乐资源列表
        private Dictionary<string, Object> AudioResourcesList_ = new Dictionary<string, Object>();

        /// <summary>
        /// The first add wins. A later add with the same key keeps the earlier object and drops the
        /// new one without error.
        /// </summary>
        public void AddAssetBundle(string key, Object bundle)
        {
            if (!ResourcesList_.ContainsKey(key))
            {
                ResourcesList_.Add(key, bundle);
            }
        }

        /// <summary>
        /// Returns null when nothing is cached under the key.
        /// </summary>
        public Object GetAssetBundleObj(string key)
        {
            if (ResourcesList_.ContainsKey(key))
            {
                return ResourcesList_[key];
            }

            return null;
        }

        /// <summary>
        /// Passing true to DestroyImmediate lets it destroy asset objects, not only scene
        /// instances. Unlike UIClear, this does not call Resources.UnloadUnusedAssets afterwards.
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<string, Object> item in ResourcesList_)
            {
                Object.DestroyImmediate(item.Value, true);
            }
            ResourcesList_.Clear();
        }

        /// <summary>
        /// Empties every UI group. Objects in the first five groups are destroyed one by one; the
        /// shared group at the end only drops its references. No UnloadUnusedAssets call follows.
        /// </summary>
        public void ClearUI()
        {
            foreach (KeyValuePair<string, Object> item in UILoginList_)
            {
                Object.DestroyImmediate(item.Value, true);
            }
            UILoginList_.Clear();

            foreach (KeyValuePair<string, Object> item in UIWorldList_)
            {
                Object.DestroyImmediate(item.Value, true);
            }
            UIWorldList_.Clear();

            foreach (KeyValuePair<string, Object> item in UISceneList_)
            {
                Object.DestroyImmediate(item.Value, true);
            }
            UISceneList_.Clear();

            foreach (KeyValuePair<string, Object> item in UIGameList_)
            {
                Object.DestroyImmediate(item.Value, true);
            }
            UIGameList_.Clear();

            foreach (KeyValuePair<string, Object> item in UIOtherList_)
            {
                Object.DestroyImmediate(item.Value, true);
            }
            UIOtherList_.Clear();

            // Shared UI objects are released here without DestroyImmediate, whereas
            // UIClear(EN_UI_Resources) destroys them.
            UIResourcesList_.Clear();
        }

        /// <summary>
        /// Stores the object in the group for uiType, then clears the groups of screens that are
        /// not kept alongside it. Adding Login clears World; World clears Login and Game; Scene
        /// clears World and Game; Game clears Scene. Other and Resources clear nothing, and a type
        /// with no case stores nothing.
        /// </summary>
        public void AddUIAssetBundle(EUIWindowType uiType, string key, Object bundle)
        {
            switch (uiType)
            {
                case EUIWindowType.EN_UI_Login:
                    {
                        if (!UILoginList_.ContainsKey(key))
                        {
                            UILoginList_.Add(key, bundle);
                        }

                        // This clear runs even when the key was already present, so re-adding an
                        // existing key still tears down the other group.
                        UIClear(EUIWindowType.EN_UI_World);
                    }
                    break;
                case EUIWindowType.EN_UI_World:
                    {
                        if (!UIWorldList_.ContainsKey(key))
                        {
                            UIWorldList_.Add(key, bundle);
                        }

                        // Each UIClear call ends with its own Resources.UnloadUnusedAssets, so
                        // this case triggers two unloads.
                        UIClear(EUIWindowType.EN_UI_Login);
                        UIClear(EUIWindowType.EN_UI_Game);
                    }
                    break;
                case EUIWindowType.EN_UI_Scene:
                    {
                        if (!UISceneList_.ContainsKey(key))
                        {
                            UISceneList_.Add(key, bundle);
                        }

                        UIClear(EUIWindowType.EN_UI_World);
                        UIClear(EUIWindowType.EN_UI_Game);
                    }
                    break;
                case EUIWindowType.EN_UI_Game:
                    {
                        if (!UIGameList_.ContainsKey(key))
                        {
                            UIGameList_.Add(key, bundle);
                        }

                        // Only the Scene group is dropped here; World and Login objects stay
                        // cached while Game objects are added.
                        UIClear(EUIWindowType.EN_UI_Scene);
                    }
                    break;
                case EUIWindowType.EN_UI_Other:
                    {
                        if (!UIOtherList_.ContainsKey(key))
                        {
                            UIOtherList_.Add(key, bundle);
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Resources:
                    {
                        if (!UIResourcesList_.ContainsKey(key))
                        {
                            UIResourcesList_.Add(key, bundle);
                        }
                    }
                    break;
            }
        }

        //获取存储的界面列表是否为空
        public bool GetUIList(EUIWindowType uiType)
        {
            // Returns true when the chosen group holds at least one object. It returns false when
            // that group is empty or uiType matches no group.
            switch (uiType)
            {
                case EUIWindowType.EN_UI_Login:
                    {
                        if (UILoginList_.Count > 0)
                        {
                            return true;
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_World:
                    {
                        if (UIWorldList_.Count > 0)
                        {
                            return true;
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Scene:
                    {
                        if (UISceneList_.Count > 0)
                        {
                            return true;
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Game:
                    {
                        if (UIGameList_.Count > 0)
                        {
                            return true;
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Other:
                    {
                        if (UIOtherList_.Count > 0)
                        {
                            return true;
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Resources:
                    {
                        if (UIResourcesList_.Count > 0)
                        {
                            return true;
                        }
                    }
                    break;
                default:
                    break;
            }

            // Reached for an empty group and for any type with no case.
            return false;
        }

        //获取存储的界面
        public Object GetUIAssetBundleObj(EUIWindowType uiType, string key)
        {
            // Looks only in the group for uiType. A key stored in another group is not found, and
            // null is returned.
            switch (uiType)
            {
                case EUIWindowType.EN_UI_Login:
                    {
                        if (UILoginList_.ContainsKey(key))
                        {
                            return UILoginList_[key];
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_World:
                    {
                        if (UIWorldList_.ContainsKey(key))
                        {
                            return UIWorldList_[key];
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Scene:
                    {
                        if (UISceneList_.ContainsKey(key))
                        {
                            return UISceneList_[key];
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Game:
                    {
                        if (UIGameList_.ContainsKey(key))
                        {
                            return UIGameList_[key];
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Other:
                    {
                        if (UIOtherList_.ContainsKey(key))
                        {
                            return UIOtherList_[key];
                        }
                    }
                    break;
                case EUIWindowType.EN_UI_Resources:
                    {
                        if (UIResourcesList_.ContainsKey(key))
                        {
                            return UIResourcesList_[key];
                        }
                    }
                    break;
                default:
                    break;

            }
            return null;
        }

        //清除UI
        public void UIClear(EUIWindowType uiType)
        {
            // Destroys and empties one group, assets included, then asks Unity to unload
            // unreferenced assets. The unload runs even for a type with no case, and it completes
            // asynchronously, so memory may not be freed by the time this returns.
            switch (uiType)
            {
                case EUIWindowType.EN_UI_Login:
                    {
                        foreach (KeyValuePair<string, Object> item in UILoginList_)
                        {
                            Object.DestroyImmediate(item.Value, true);
                        }

                        UILoginList_.Clear();
                    }
                    break;
                case EUIWindowType.EN_UI_World:
                    {
                        foreach (KeyValuePair<string, Object> item in UIWorldList_)
                        {
                            Object.DestroyImmediate(item.Value, true);
                        }

                        UIWorldList_.Clear();
                    }
                    break;
                case EUIWindowType.EN_UI_Scene:
                    {
                        foreach (KeyValuePair<string, Object> item in UISceneList_)
                        {
                            Object.DestroyImmediate(item.Value, true);
                        }

                        UISceneList_.Clear();
                    }
                    break;
                case EUIWindowType.EN_UI_Game:
                    {
                        foreach (KeyValuePair<string, Object> item in UIGameList_)
                        {
                            Object.DestroyImmediate(item.Value, true);
                        }

                        UIGameList_.Clear();
                    }
                    break;
                case EUIWindowType.EN_UI_Other:
                    {
                        foreach (KeyValuePair<string, Object> item in UIOtherList_)
                        {
                            Object.DestroyImmediate(item.Value, true);
                        }
                        UIOtherList_.Clear();
                    }
                    break;
                case EUIWindowType.EN_UI_Resources:
                    {
                        foreach (KeyValuePair<string, Object> item in UIResourcesList_)
                        {
                            Object.DestroyImmediate(item.Value, true);
                        }
                        UIResourcesList_.Clear();
                    }
                    break;
            }
            // Runs after every case, including the Other and Resources groups that
            // AddUIAssetBundle never clears on its own.
            Resources.UnloadUnusedAssets();
        }

        //Sound
        public void AddAudioResource(string name, Object obj)
        {
            // Audio keys follow the same first-add-wins rule as the other pools.
            if (!AudioResourcesList_.ContainsKey(name))
            {
                AudioResourcesList_.Add(name, obj);
            }
        }

        /// <summary>
        /// Returns null when no audio object is cached under the key.
        /// </summary>
        public Object GetAudioAssetBundleObj(string key)
        {
            if (AudioResourcesList_.ContainsKey(key))
            {
                return AudioResourcesList_[key];
            }

            return null;
        }

        //Sound clear
        public void ClearAudio()
        {
            // Destroys each cached audio object, assets included, then empties the pool. No
            // UnloadUnusedAssets call follows.
            foreach (KeyValuePair<string, Object> item in AudioResourcesList_)
            {
                Object.DestroyImmediate(item.Value, true);
            }
            AudioResourcesList_.Clear();
        }

    }
}
