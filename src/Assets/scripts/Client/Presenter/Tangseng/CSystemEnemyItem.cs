/*
 * Shows one enemy portrait in the preview list and turns a click into a selection change. A click
 * is ignored while the preview data manager reports that a model load is still running, or when
 * this enemy is already selected. Enemies that need the extra resource pack open a download prompt
 * instead, and confirming leads through one or two dialogs to the later-download panel. A
 * successful selection is stored in the preview data manager and broadcast with this item's
 * object, so the preview window can load the model and move its selection marker.
 */
using UnityEngine;
using Calratec;

public class CSystemEnemyItem : MonoBehaviour
{
    public UISprite Head;
    private CEnemyTemplete EnemyTemplete;


    private void OnEnable()
    {
        UIEventListener.Get(gameObject).onClick += OnButtonClickCallBack;
    }

    private void OnDisable()
    {
        UIEventListener.Get(gameObject).onClick -= OnButtonClickCallBack;
    }


    public void InitData(CEnemyTemplete enemy)
    {
        EnemyTemplete = enemy;

        // Tower bosses take their icon from the tower ID and the rest from the last two digits of
        // the enemy ID, so an enemy boss with ID 412 gives "texture_boss_12".
        if (enemy.EnemyType_ == EnemyType.TowerBoss)
        {
            Head.spriteName = "texture_goods_" + enemy.TowerID_ + "_0";
        }
        else if (enemy.EnemyType_ == EnemyType.EnemyBoss)
        {
            Head.spriteName = "texture_boss_" + enemy.ID_ % 100;
        }
        else if (enemy.EnemyType_ == EnemyType.Strong_Creeps)
        {
            Head.spriteName = "texture_enemy_" + enemy.ID_ % 100;
        }
        else
        {
            Head.spriteName = "texture_enemy_" + enemy.ID_ % 100;
        }
        Head.MakePixelPerfect();
    }

    void OnButtonClickCallBack(GameObject obj)
    {
        if (obj == gameObject)
        {
            // The casts force a reference comparison between the stored template and the current
            // selection.
            if ((object)EnemyTemplete == (object)ISingleton<CSystemEnemyPreviewDataManager>.Instance().GetSelectEnemy())
            {
                return;
            }

            // IsComplete is false from the start of a model load until its callback finishes, so
            // clicks are dropped meanwhile.
            if (!ISingleton<CSystemEnemyPreviewDataManager>.Instance().IsComplete)
            {
                return;
            }

            if (!CGameData.Instance().IsDownLoadTower && !ISingleton<CSystemEnemyPreviewDataManager>.Instance().IsDownLater(EnemyTemplete))
            {
                CSimpleDialog TempDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                TempDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                TempDialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                TempDialog.delegate_ = OnDialogDownloadResourceHandleEvent;
            }
            else
            {
                ISingleton<CSystemEnemyPreviewDataManager>.Instance().SetSelectEnemy(EnemyTemplete);

                Messenger.Broadcast<GameObject>(EUIEventType.EN_UI_ILLUSTRATED_ENEMYINFO, gameObject);
            }
        }
    }

    private void OnDialogDownloadResourceHandleEvent(int index)
    {
        if (index == 1)
        {
            // NetWorkType 1 opens the download panel at once, 0 asks again before using mobile
            // data, and any other value shows a network notice wired to the same confirm handler.
            if (CGlobleConfig.NetWorkType == 1)
            {
                CGlobleConfig.isDownloadOnePackage = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, 0);
            }
            else if (CGlobleConfig.NetWorkType == 0)
            {
                CSimpleDialog TempDialog = null;

                TempDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                TempDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                TempDialog.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？", "提示");
                TempDialog.delegate_ = OnChoseDownloadHandleEvent;
            }
            else
            {
                CSimpleDialog TempDialog = null;

                TempDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                TempDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                TempDialog.ShowDialog("需要连接网络才可以更新!", "提示");
                TempDialog.delegate_ = OnChoseDownloadHandleEvent;
            }
        }
    }

    private void OnChoseDownloadHandleEvent(int index)
    {
        // Only button index 1 flags a single-package download and opens the later-download panel;
        // other indices do nothing here.
        if (index == 1)
        {
            CGlobleConfig.isDownloadOnePackage = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, 0);
        }
    }
}
