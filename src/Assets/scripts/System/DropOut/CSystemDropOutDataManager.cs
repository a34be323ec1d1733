/*
 * Turns the four drop tables held by the drop-out config into random item picks, and applies
 * granted rewards to the running battle and the saved game data. Each Get…DropOut method passes
 * its list to GetDropOut, which rolls against cumulative Probability thresholds. AddDropOutNumber
 * credits a given kind and amount, and does nothing before the game has started.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Calratec;

public class CSystemDropOutDataManager : ISingleton<CSystemDropOutDataManager> {
    public List<CDropOutData> BossList;
    public List<CDropOutData> RandomBossList;
    public List<CDropOutData> NatureList;
    public List<CDropOutData> EnemyList;

    /// <summary>
    /// The lists are read from the config singleton only here, when this singleton is built; the
    /// getters below use these fields from then on.
    /// </summary>
    public CSystemDropOutDataManager() {
        BossList = ISingleton<CDropOutConfig>.Instance().BossList_;
        RandomBossList = ISingleton<CDropOutConfig>.Instance().RandomBossList_;
        NatureList = ISingleton<CDropOutConfig>.Instance().NatureList_;
        EnemyList = ISingleton<CDropOutConfig>.Instance().EnemyList_;
    }

    /// <summary>
    /// A null list gives null, the same result as a roll that matches no entry, so callers must
    /// handle null from every getter.
    /// </summary>
    public CDropOutData GetBossDropOut() {
        if(BossList != null) {
            return GetDropOut(BossList);
        }

        return null;
    }

    public CDropOutData GetRandomBossDropOut() {
        if(RandomBossList != null) {
            return GetDropOut(RandomBossList);
        }

        return null;
    }

    public CDropOutData GetNatureDropOut() {
        if(NatureList != null) {
            return GetDropOut(NatureList);
        }

        return null;
    }

    public CDropOutData GetEnemyDropOut() {
        if(EnemyList != null) {
            return GetDropOut(EnemyList);
        }

        return null;
	}

    /// <summary>
    /// Credits only while CGlobleConfig.isStartGame_ is true and only for positive amounts. Energy
    /// always adds exactly 1 and time always adds 5 seconds to the scene limit, whatever the
    /// amount. Gold, diamonds and the four goods (IDs 201–204) add the amount both to the battle
    /// tally and to persistent data.
    /// </summary>
    public void AddDropOutNumber(EDropOutKind kind, int number) {
        if(CGlobleConfig.isStartGame_ == false) {
            return;
        }
        if(number > 0) {
            switch(kind) {
                case EDropOutKind.EN_DROPOUT_GOLD: { //金币
                        ISingleton<CGameSceneControl>.Instance().AddGold(number);
                        ISingleton<CGameSceneControl>.Instance().AddGetGold(number);
                        break;
                    }
                case EDropOutKind.EN_DROPOUT_DIAMOND: { //元宝
                        ISingleton<CGameSceneControl>.Instance().BattleData.AddGainYuanBao(number);
                        CGameData.Instance().AddDiamond(number, true);
                        break;
                    }
                case EDropOutKind.EN_DROPOUT_ENERGY: { //体力
                        ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1, false);
                        break;
                    }

                case EDropOutKind.EN_DROPOUT_FOOD1: { //道具1
                        ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(201, number);
                        CGameData.Instance().GetCrystalData().AddGoods(201, number);
                        break;
                    }
                case EDropOutKind.EN_DROPOUT_FOOD2: { //道具2
                        ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(202, number);
                        CGameData.Instance().GetCrystalData().AddGoods(202, number);
                        break;
                    }
                case EDropOutKind.EN_DROPOUT_FOOD3: { //道具3
                        ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(203, number);
                        CGameData.Instance().GetCrystalData().AddGoods(203, number);
                        break;
                    }
                case EDropOutKind.EN_DROPOUT_FOOD4: { //道具4
                        CGoodsData goods = new CGoodsData();
                        goods.ID = 204;
                        goods.Number = number;
                        ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(204, number);
                        CGameData.Instance().GetCrystalData().AddGoods(204, number);
                        break;
                    }
                case EDropOutKind.EN_DROPOUT_TIME: { //时间
                        ISingleton<CGameSceneControl>.Instance().SceneData_.LimitTime_ += 5f;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// 按概率掉出
    /// </summary>
    /// <param name="DropOutList"></param>
    /// <returns></returns>
    private CDropOutData GetDropOut(List<CDropOutData> DropOutList) {
        // Each entry's Probability is a cumulative upper bound in ascending order, and the last
        // entry's value sets the roll range. The list must not be empty, because that last entry
        // is read first.
        if(DropOutList != null) {
            int tempMaxParam = DropOutList[DropOutList.Count - 1].Probability;

            // A top value of 1 or less means no roll, and the result is null.
            if(tempMaxParam > 1) {
                // Integer Random.Range excludes its upper bound, so the roll is 1 to max-1. For
                // example, with thresholds 30, 60 and 100 the roll falls in 1..99: 12 returns
                // entry 0, 45 returns entry 1 and 80 returns entry 2.
                int randomNum = UnityEngine.Random.Range(1, tempMaxParam);
                for(int i = 0; i < DropOutList.Count; i++) {
                    if(i == 0) {
                        if(randomNum >= 1 && randomNum < DropOutList[i].Probability) {
                            return DropOutList[i];
                        }
                    } else {
                        if(randomNum > DropOutList[i - 1].Probability && randomNum <= DropOutList[i].Probability) {
                            return DropOutList[i];
                        }
                    }
                }
            }
        }

        return null;
    }

}
