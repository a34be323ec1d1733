/*
 * Tracks the player's progress on each achievement. The constructor and InitData both fill
 * AchievementList_ with one zeroed CAchievementCompleteData per achievement from
 * CAchievementConfig, keyed by its ID. AddDataforType then raises the count on every entry of a
 * given kind. It checks each one against that achievement's config Argument list and broadcasts
 * EN_ACHIEVEMENT_COMPLETE once for each entry it newly completes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 成就达成数据类
    /// </summary>
    public class CAchievementCompleteData
    {
        /// <summary>
        /// Count added through AddDataforType; for kinds other than 22 it is compared with
        /// Argument[0] of the achievement's config.
        /// </summary>
        public int Number;
        public EAchievementKind type;
        public bool IsGetDiamond;
        public bool IsComplete;
    }

    /// <summary> 
    /// 管理成就数据
    /// </summary> 
    public class CAchievementDataManager : ISingleton<CAchievementDataManager>
    {
        public Dictionary<int, CAchievementCompleteData> AchievementList_;
        public CAchievementDataManager()
        {
            AchievementList_ = new Dictionary<int, CAchievementCompleteData>();
            List<CAchievementModelData> list = ISingleton<CAchievementConfig>.Instance().GetAchievementByType();
            for (int i = 0; i < list.Count; i++)
            {
                CAchievementCompleteData data;
                data = new CAchievementCompleteData();
                data.Number = 0;
                data.IsComplete = false;
                data.type = (EAchievementKind)list[i].Kind;
                data.IsGetDiamond = false;
                data.IsComplete = false;
                // If the config lists an ID twice, only its first occurrence gets an entry.
                if (!AchievementList_.ContainsKey(list[i].ID))
                {
                    AchievementList_.Add(list[i].ID, data);
                }
            }


        }
        /// <summary>
        /// Adds entries only for IDs not yet present, so existing progress is kept and only new
        /// config achievements start at zero; the dictionary is rebuilt first if it is null.
        /// </summary>
        public void InitData()
        {
            if (AchievementList_ == null)
            {
                AchievementList_ = new Dictionary<int, CAchievementCompleteData>();
            }

            List<CAchievementModelData> list = ISingleton<CAchievementConfig>.Instance().GetAchievementByType();

            for (int i = 0; i < list.Count; i++)
            {
                CAchievementCompleteData data;
                data = new CAchievementCompleteData();
                data.Number = 0;
                data.type = (EAchievementKind)list[i].Kind;
                data.IsComplete = false;
                data.IsGetDiamond = false;
                if (!AchievementList_.ContainsKey(list[i].ID))
                {
                    AchievementList_.Add(list[i].ID, data);
                }
            }
        }
        public void AddDataforType(EAchievementKind type, int num = 1)
        {
            // Changing fields of item.Value during the foreach is allowed because the dictionary
            // itself is not modified, only the objects it holds.
            foreach (var item in AchievementList_)
            {
                if (item.Value.type == type)
                {
                    // Completed entries are skipped, so each ID is counted and broadcast at most
                    // once for the life of the list.
                    if (item.Value.IsComplete)
                        continue;
                    item.Value.Number += num;
                    CAchievementModelData data = ISingleton<CAchievementConfig>.Instance().GetAchievementByItemID(item.Key);
                    // Example: Argument[0] is 10, Number is 9 and num is 1, so Number becomes 10
                    // and the entry completes.
                    if (data.Kind != 22)
                    {
                        if (item.Value.Number >= data.Argument[0])
                        {
                            item.Value.IsComplete = true;
                            Messenger.Broadcast<int>(ESystemEventType.EN_ACHIEVEMENT_COMPLETE, item.Key);
                        }
                    }
                    else
                    {
                        // Kind 22 reads Argument as achievement IDs and completes only when every
                        // listed entry is complete. Each ID must be a key in AchievementList_ or
                        // the indexer throws KeyNotFoundException, and an empty Argument completes
                        // at once. This check runs only when AddDataforType is called for this
                        // entry's own kind.
                        int count = data.Argument.Count;
                        bool isComplete = true;
                        for (int j = 0; j < count; j++)
                        {

                            if (!AchievementList_[data.Argument[j]].IsComplete)
                            {
                                isComplete = false;
                            }
                        }
                        if (isComplete)
                        {
                            item.Value.IsComplete = true;
                            Messenger.Broadcast<int>(ESystemEventType.EN_ACHIEVEMENT_COMPLETE, item.Key);
                        }
                    }

                }
            }
        }



    }
}
