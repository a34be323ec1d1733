/*
 * Fills one task row in the task window. SetInfo writes the description, reward, count and
 * remaining time, and adjusts the titles, icon and layout by task type. SetIsCompleteOrFail shows
 * the flag and background for a status of 0, 1 or 2.
 */
using UnityEngine;
using Calratec;
using CodeStage.AntiCheat.ObscuredTypes;

public class CSystemTaskItemManager: MonoBehaviour
{
    public UISprite TitleBg; //背景
    public UISprite TitleIconSp_;  //标题图片
    public GameObject Tasktype_nature; //植物
    public GameObject Tasktype_notower;  //非英雄

    public UILabel DescLabel_;
    public UILabel GoldLabel_;
    public UILabel GoodsNumberTitle_;
    public UILabel GoodsNumberLabel_;
    public UILabel TimeTitle_;
    public UILabel TimeLabel_;

    public UISprite CompleteSp_;
    public GameObject WinFlag_;
    public GameObject FailFlag_;
    public GameObject NormalFlag_;


    /// <summary>
    /// maxnumber is the target count, and maxid is the item or template ID used for icons and name
    /// lookups.
    /// </summary>
    public void SetInfo(int index, ETaskType type, string desc, int gold, int number, int maxnumber, int maxid, float time)
    {
        // Both type markers are hidden first, so that only the branch below can turn one on.
        Tasktype_nature.SetActive(false);
        Tasktype_notower.SetActive(false);

        DescLabel_.text = desc;
        GoldLabel_.text = gold.ToString();
        // Money tasks show only the amount; other tasks show progress such as 3/5.
        if (type == ETaskType.EN_MONEY_NUM)
            GoodsNumberLabel_.text = number.ToString("0");
        else
            GoodsNumberLabel_.text = number + "/" + maxnumber;

        // Negative remaining time, after the limit has passed, shows as 0. The format rounds to
        // whole seconds.
        if (time < 0)
            time = 0;
        TimeLabel_.text = time.ToString("0");
        TimeTitle_.text = "时间:";
        switch (type)
        {
            case ETaskType.EN_ENEMY_NUM:
                TitleIconSp_.spriteName = "texture_scenetask_enemy";
                GoodsNumberTitle_.text = "妖怪:";
                // Here and in the tower cases, the time row is hidden and the count row moves down
                // 20 units. The shift is added to the current position, so each call on the same
                // row moves it again, and hidden rows stay hidden for later calls.
                TimeTitle_.gameObject.transform.parent.gameObject.SetActive(false);
                GoodsNumberTitle_.transform.parent.transform.localPosition += new Vector3(0, -20f, 0);
                break;
            case ETaskType.EN_HIDDEN_TOWER:
                // The icon name is built from the ID, so ID 1005 gives texture_goods_1005_0.
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Tasktype_nature.SetActive(true);
                // Uses the tower template name as the count title, and falls back to a fixed label
                // when the ID has no template.
                CTowerTemplete ctt = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(maxid);
                if (ctt != null)
                    GoodsNumberTitle_.text = ctt.StrName_ + ":";
                else
                    GoodsNumberTitle_.text = "英雄:";
                break;
            case ETaskType.EN_MONEY_NUM:
                GoodsNumberTitle_.text = "金钱:";
                TitleIconSp_.spriteName = "texture_scenetask_getgold";
                break;
            case ETaskType.EN_NATURE_NUM:
                CNatureData cnd = ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(maxid);
                if (cnd != null)
                    GoodsNumberTitle_.text = cnd.Name_ + ":";
                else
                    GoodsNumberTitle_.text = "植物:";
                TitleIconSp_.spriteName = "texture_scenetask_nature";
                Tasktype_nature.SetActive(true);
                break;
            case ETaskType.EN_TOWER_LESS:
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                // Reuses the ctt variable declared in the hidden-tower case, since all sections of
                // a C# switch share one scope.
                ctt = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(maxid);
                if (ctt != null)
                    GoodsNumberTitle_.text = ctt.StrName_ + ":";
                else
                    GoodsNumberTitle_.text = "英雄:";
                TimeTitle_.gameObject.transform.parent.gameObject.SetActive(false);
                GoodsNumberTitle_.transform.parent.transform.localPosition += new Vector3(0, -20f, 0);
                Tasktype_notower.SetActive(true);
                break;
            case ETaskType.EN_TOWER_OVER:
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                ctt = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(maxid);
                if (ctt != null)
                    GoodsNumberTitle_.text = ctt.StrName_ + ":";
                else
                    GoodsNumberTitle_.text = "英雄:";
                TimeTitle_.gameObject.transform.parent.gameObject.SetActive(false);
                GoodsNumberTitle_.transform.parent.transform.localPosition += new Vector3(0, -20f, 0);
                break;
            case ETaskType.EN_WIN_SCENE:
                // Winning tasks have no count, so the count row is hidden and the time row moves
                // up 10 units instead.
                GoodsNumberTitle_.transform.gameObject.transform.parent.gameObject.SetActive(false);
                TimeTitle_.gameObject.transform.parent.transform.localPosition += new Vector3(0, 10f, 0);
                TitleIconSp_.spriteName = "texture_scenetask_time";
                break;
            case ETaskType.EN_HIDDEN_GOODS:
                TitleIconSp_.spriteName = "texture_scenetask_addtime";
                GoodsNumberTitle_.text = "沙漏:";
                break;
            default:
                break;
        }
    }

    public void SetIsCompleteOrFail(int flag)
    {
        NormalFlag_.SetActive(false);
        WinFlag_.SetActive(false);
        FailFlag_.SetActive(false);
        // Any other value leaves all three flags hidden and the background sprite unchanged.
        switch (flag)
        {
            case 0:
                CompleteSp_.spriteName = "texture_task_fail_bg";
                FailFlag_.SetActive(true);
                break;
            case 1:
                CompleteSp_.spriteName = "texture_task_normal_bg";
                NormalFlag_.SetActive(true);
                break;
            case 2:
                CompleteSp_.spriteName = "texture_task_success_bg";
                WinFlag_.SetActive(true);
                break;
        }
    }

}
