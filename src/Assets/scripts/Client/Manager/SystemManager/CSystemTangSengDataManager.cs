/*
 * Holds the shared crystal record taken from the global game data and prepares it for the TangSeng
 * screens. InitData must run before other code reads TangSengData_, and GetTowerList filters the
 * global tower list by attack attribute into a new list.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Calratec;

public class CSystemTangSengDataManager : ISingleton<CSystemTangSengDataManager>
{
    public CTangSengData TangSengData_;

    public int ChoseIndex_ = 0;

    public CSystemTangSengDataManager()
    {
    }

    public void InitData()
    {
        TangSengData_ = CGameData.Instance().GetCrystalData();

        TangSengData_.InitTemplete();

        TangSengData_.InitSkill();
        TangSengData_.GoodsList.Sort();
    }

    public void SaveData()
    {
        // Stamps local time in the current culture's format; nothing is written to storage here.
        TangSengData_.DataTime = DateTime.Now.ToString();

        TangSengData_.InitTemplete();
        TangSengData_.InitSkill();
    }

    public List<CTowerData> GetTowerList(EAttackAttribute type)
    {
        List<CTowerData> v = new List<CTowerData>();
        for (int i = 0; i < CGameData.Instance().TowerList_.Count; i++)
        {
            if (CGameData.Instance().TowerList_[i].GetTemplete().Attribute_ == type)
            {
                v.Add(CGameData.Instance().TowerList_[i]);
            }
        }
        return v;
    }
}
