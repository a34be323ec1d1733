/*
 * Keeps a singleton map from each health-bar GameObject to the CObject it tracks, with lookups
 * both ways. CBattleBloodUIItemManager looks up its own bar every tick and destroys the bar once
 * the entry is gone.
 */
using UnityEngine;
using Calratec;
using System.Collections.Generic;

public class CBattleBloodDataManager: ISingleton<CBattleBloodDataManager>
{

    public Dictionary<GameObject, CObject> BloodList_ = new Dictionary<GameObject, CObject>();

    public CBattleBloodDataManager()
    {
        
    }

    public bool IsExistBlood(CObject aciton)
    {
        if (BloodList_.ContainsValue(aciton))
        {
            return true;
        }
        return false;

    }


    /// <summary>
    /// This reverse lookup by value scans every entry and returns the first match, or null if there
    /// is none. ContainsValue above is likewise a linear scan.
    /// </summary>
    public GameObject GetGameObjectByAction(CObject Obj)
    {
        foreach (KeyValuePair<GameObject, CObject> kvp in BloodList_)
        {
            if (kvp.Value == Obj)
            {
                return kvp.Key;
            }
        }
        return null;
    }

    public CObject GetActionByGameObject(GameObject Obj)
    {
        if (BloodList_.ContainsKey(Obj)) 
        {
            return BloodList_[Obj];
        }

        return null;
    }


    public void ClearAllAction()
    {
        BloodList_.Clear();
    }


}
