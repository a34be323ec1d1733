/*
 * Runs the enemy preview window. On enable it rebuilds the data manager's list, spawns one item
 * per enemy, selects the first and loads its 3D model from an asset bundle into ModelShow. Item
 * clicks arrive as the EN_UI_ILLUSTRATED_ENEMYINFO message, which reloads the model and moves the
 * selection marker. Dragging spins the model, and disabling destroys the data manager singleton
 * and frees the model, so the next open starts fresh.
 */
using System.Collections.Generic;
using UnityEngine;
using Calratec;

public class CSystemEnemyPreviewUIManager : CBaseWindow
{
    public GameObject CloseButton;
    public GameObject ModelShow;
    public UIPanel EnemyListPanel;
    public UIGrid EnemyListGrid;
    public GameObject EnemyItem;
    public UISprite EnemyFE;
    public UILabel EnemyName;
    public UILabel SkillName;
    public UILabel SkillDesc;
    public GameObject SelectedFlag;

    private SpringPanel SpringPanelTop;
    private Object ModelPrefab;
    private GameObject ModelObj;
    private Animation Animation_;

    private void OnEnable()
    {
        Messenger.AddListener<GameObject>(OnUpdateEnemyInfo, EUIEventType.EN_UI_ILLUSTRATED_ENEMYINFO);
        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;
        UIEventListener.Get(ModelShow).onDrag += OnButtonDragCallBack;

        // A SpringPanel is added when the list panel lacks one, so the field is set from here on.
        SpringPanelTop = EnemyListPanel.GetComponent<SpringPanel>();
        if (SpringPanelTop == null)
        {
            SpringPanelTop = EnemyListPanel.gameObject.AddComponent<SpringPanel>();
        }

        // The data must be built before InitEnemyData, and InitEnemyData must run before
        // InitModelData because it picks the first enemy as the selection.
        ISingleton<CSystemEnemyPreviewDataManager>.Instance().InitData();

        InitEnemyData();
        InitModelData();

        AnimationStart(false);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(OnUpdateEnemyInfo, EUIEventType.EN_UI_ILLUSTRATED_ENEMYINFO);
        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(ModelShow).onDrag -= OnButtonDragCallBack;

        ISingleton<CSystemEnemyPreviewDataManager>.Destroy();

        ReleaseAssets();
    }

    private void Start()
    {
        // Puts the list panel one step above the window panel so the list draws over it.
        EnemyListPanel.depth = gameObject.GetComponent<UIPanel>().depth + 1;
    }

    private void OnButtonClickCallBack(GameObject obj)
    {
        if (obj == CloseButton)
        {
            TweenEnd();
        }
    }

    private void OnButtonDragCallBack(GameObject obj, Vector2 delta)
    {
        if (obj == ModelShow && ModelObj != null)
        {
            // Rotates by -0.5 degrees per pixel of horizontal drag, so a 20-pixel drag to the
            // right turns the model 10 degrees the other way; multiplying on the left applies the
            // turn about the parent's Y axis.
            ModelObj.transform.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * 1f, 0f) * ModelObj.transform.localRotation;
        }
    }


    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_ENEMYPREVIEW_PANEL, true);
    }

    private void InitEnemyData()
    {
        List<CEnemyTemplete> EnemyData = ISingleton<CSystemEnemyPreviewDataManager>.Instance().EnemyList;
        if (EnemyData != null)
        {
            for (int i = 0; i < EnemyData.Count; i++)
            {
                GameObject Obj = Instantiate(EnemyItem) as GameObject;
                // Pads to two digits, but list IDs are at least 201, so names keep their three
                // digits.
                Obj.name = EnemyData[i].ID_.ToString().PadLeft(2, '0');
                Obj.transform.parent = EnemyListGrid.transform;
                Obj.transform.localScale = Vector3.one;
                Obj.transform.localPosition = Vector3.zero;
                Obj.SetActive(true);

                CSystemEnemyItem enemy = Obj.GetComponent<CSystemEnemyItem>();
                if (enemy != null)
                {
                    enemy.InitData(EnemyData[i]);
                    if (i == 0)
                    {
                        ISingleton<CSystemEnemyPreviewDataManager>.Instance().SetSelectEnemy(EnemyData[i]);
                        SelectedFlag.transform.parent = Obj.transform;
                        SelectedFlag.transform.localPosition = Vector3.zero;
                        SelectedFlag.transform.localScale = Vector3.one;
                        SelectedFlag.SetActive(true);
                    }
                }
            }
            EnemyListGrid.Reposition();    
        }
    }

    private void InitModelData()
    {
        CEnemyTemplete Enemy = ISingleton<CSystemEnemyPreviewDataManager>.Instance().GetSelectEnemy();

        // The previous model is destroyed before the new one is requested, so only one model
        // exists at a time.
        ReleaseAssets();

        if (Enemy != null)
        {
            // The yao attribute uses the sprite one index above its enum value; every other
            // attribute uses its value directly.
            if (Enemy.Attribute_ == EDefenseAttribute.EN_ATTRIBUTE_YAO)
            {
                EnemyFE.spriteName = "texture_common_FE_" + ((int)Enemy.Attribute_ + 1);
            }
            else
            {
                EnemyFE.spriteName = "texture_common_FE_" + (int)Enemy.Attribute_;
            }
            EnemyName.text = Enemy.StrName_;
            SkillName.text = Enemy.SkillName_;
            SkillDesc.text = Enemy.StrDesc_;
            // Clicks on list items stay blocked until OnModelInit sets this back to true.
            ISingleton<CSystemEnemyPreviewDataManager>.Instance().IsComplete = false;

            // The last argument is false for enemies IsDownLater accepts and true for the rest.
            if (ISingleton<CSystemEnemyPreviewDataManager>.Instance().IsDownLater(Enemy))
            {
                CDownLoadResources.Instance().AssetBundleDownload(Enemy.PrefabName_, OnModelInit, false);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(Enemy.PrefabName_, OnModelInit, true);
            }
        }
    }

    private void OnModelInit(SAssetResult obj,EDownLoadResult result)
    {
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // The selection is read again here, so the model comes from whichever enemy is
            // selected when the download finishes.
            CEnemyTemplete Enemy = ISingleton<CSystemEnemyPreviewDataManager>.Instance().GetSelectEnemy();
            if (Enemy != null)
            {
                ModelPrefab = obj.AssetBundleObj.Load(Enemy.SkinName_, typeof(GameObject));

                // Unloading with false frees the bundle but keeps the loaded prefab usable.
                obj.AssetBundleObj.Unload(false);

                ModelObj = Instantiate(ModelPrefab) as GameObject;

                ModelObj.transform.parent = ModelShow.transform;
                ModelObj.transform.localPosition = new Vector3(-1080f, -770f, 0f);
                // The scale is 500 times the template factor, so a factor of 0.8 gives 400 on each
                // axis.
                ModelObj.transform.localScale = Vector3.one * 500f * Enemy.IllustratedModelScale_;

                Animation_ = ModelObj.transform.FindChild("Model").GetComponent<Animation>();
                if (Animation_ != null && Animation_["run"] != null)
                {
                    OnPlay("run");
                }

                ModelObj.AddComponent<SpinWithMouse>();
                CapsuleCollider Col = ModelObj.AddComponent<CapsuleCollider>();
                Col.radius = 0.5f;
                Col.height = 1.8f;
                Col.direction = 1;

                // Only the descendants get the layer; the root keeps its own.
                SetObjSkillLayer(ModelObj.transform, LayerMask.NameToLayer("layer_look"));
            }
        }

        // Set whether or not the load worked, so a failed download does not leave the list locked.
        ISingleton<CSystemEnemyPreviewDataManager>.Instance().IsComplete = true;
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

    private void OnUpdateEnemyInfo(GameObject obj)
    {
        InitModelData();
        // obj is the clicked list item sent with the message; the marker becomes its child and is
        // centred on it.
        SelectedFlag.transform.parent = obj.transform;
        SelectedFlag.transform.localPosition = Vector3.zero;
        SelectedFlag.transform.localScale = Vector3.one;
        SelectedFlag.SetActive(true);
    }

    private void OnPlay(string name)
    {
        if (Animation_ != null && Animation_[name] != null)
        {
            // The run clip loops; any other clip plays once.
            if (name == "run")
            {
                Animation_[name].wrapMode = WrapMode.Loop;
            }
            else
            {
                Animation_[name].wrapMode = WrapMode.Once;
            }

            Animation_.CrossFade(name);
        }
    }

    private void ReleaseAssets()
    {
        if (ModelObj != null)
        {
            DestroyObject(ModelObj);
        }
        if (ModelPrefab != null)
        {
            // The second argument lets DestroyImmediate remove an asset loaded from a bundle.
            DestroyImmediate(ModelPrefab, true);
        }
        Resources.UnloadUnusedAssets();
    }
}
