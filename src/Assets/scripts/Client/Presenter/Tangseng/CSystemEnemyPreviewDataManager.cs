/*
 * Keeps the enemy list and the current selection for the enemy preview window, plus the IsComplete
 * flag that the window clears and sets around each model load. InitData fills the list from the
 * enemy template config. IsDownLater decides for each enemy whether the click handler lets it
 * through without the downloaded tower pack.
 */
using System.Collections.Generic;
using Calratec;

public class CSystemEnemyPreviewDataManager : ISingleton<CSystemEnemyPreviewDataManager>
{
    public List<CEnemyTemplete> EnemyList = new List<CEnemyTemplete>();
    public bool IsComplete;
    private CEnemyTemplete SelectEnemy;

    public CSystemEnemyPreviewDataManager()
    {
    }

    public void InitData()
    {
        List<CEnemyTemplete> Temp = ISingleton<CEnemyTempleteConfig>.Instance().GetEnemyTemplete();
        for (int i = 0; i < Temp.Count; i++)
        {
            // Keeps IDs 201 to 299 and 401 to 499; the Contains check stops repeated calls from
            // adding the same template twice.
            if (Temp[i].ID_ > 200 && Temp[i].ID_ < 300 || Temp[i].ID_ > 400 && Temp[i].ID_ < 500)
            {
                if (!EnemyList.Contains(Temp[i]))
                {
                    EnemyList.Add(Temp[i]);
                }
            }
        }
    }

    public void SetSelectEnemy(CEnemyTemplete data)
    {
        SelectEnemy = data;
    }

    public CEnemyTemplete GetSelectEnemy()
    {
        return SelectEnemy;
    }

    public bool IsDownLater(CEnemyTemplete enemyTemplete)
    {
        // Types not listed below keep the default true. For example, a creep with ID 209 gives 9,
        // which is not below 8, so false; a tower boss with TowerID 7 is above 4 and not in the
        // exception list, so false, while TowerID 6 gives true.
        bool flag = true;
        if (enemyTemplete.EnemyType_ == EnemyType.Normal_Creeps ||
            enemyTemplete.EnemyType_ == EnemyType.Strong_Creeps)
        {
            if (enemyTemplete.ID_ % 100 < 8)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else if (enemyTemplete.EnemyType_ == EnemyType.RandomBoss)
        {
            flag = true;
        }
        else if (enemyTemplete.EnemyType_ == EnemyType.TowerBoss)
        {
            if (enemyTemplete.TowerID_ > 4 && enemyTemplete.TowerID_ != 6 && enemyTemplete.TowerID_ != 8 &&
                enemyTemplete.TowerID_ != 19 && enemyTemplete.TowerID_ != 20 && enemyTemplete.TowerID_ != 16 &&
                enemyTemplete.TowerID_ != 14)
            {
                flag = false;
            }
            else
            {
                flag = true;
            }
        }
        else if (enemyTemplete.EnemyType_ == EnemyType.EnemyBoss)
        {
            if (enemyTemplete.ID_ == 401 || enemyTemplete.ID_ == 406)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        return flag;
    }
}
