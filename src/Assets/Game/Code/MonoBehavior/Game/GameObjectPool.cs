/*
 * Keeps pools of GameObject clones per integer id: bullets by their raw id, buffs by id / 100. The
 * first request for an id clones the given template four times, then activates and returns the
 * first clone. Later requests return the first inactive clone in the list. When every clone is
 * active, the pool clones list[0] four more times and returns the first new clone, which is still
 * inactive. Objects count as free while inactive, so callers return one to the pool by
 * deactivating it. The two Clear methods destroy every clone and empty their table.
 */
using UnityEngine;
using System.Collections.Generic;
/**
 * @brief 游戏对象池系统
 */
public class CGamePool : ISingleton<CGamePool>
{
    private const int LIST_COUNT = 4;
    /// <summary>
    /// Maps a bullet id to every clone made for it; list[0] also serves as the template when the
    /// pool grows.
    /// </summary>
    private Dictionary<int, List<GameObject>> BulletTable_ = new Dictionary<int, List<GameObject>>();
    private Dictionary<int, List<GameObject>> BuffTable_ = new Dictionary<int, List<GameObject>>();
    /// <summary>
    /// Obj is used only on the first call for an id; later calls ignore it.
    /// </summary>
    public GameObject GetBulletById(int id, GameObject Obj)
    {
        if (BulletTable_.ContainsKey(id))
        {
            return GetBulletInList(id, BulletTable_[id]);
        }
        else
        {
            return AddBullet(id, Obj);
        }
    }

    private GameObject GetBulletInList(int id, List<GameObject> list)
    {
        // The count before growing is also the index of the first new clone. For example, with 4
        // clones all active, clones 4 to 7 are added and list[4], named Bullet_id_4, is returned.
        int index = list.Count;
        for (int i = 0; i < index; ++i)
        {
            if (!list[i].activeSelf)
            {
                return list[i];
            }
        }
        for (int i = 0; i < 4; ++i)
        {
            GameObject GameObj_ = (GameObject)GameObject.Instantiate(list[0]);
            GameObj_.name = "Bullet_" + id + "_" + (index + i).ToString();
            // Deactivated right after cloning, so new clones start inactive whatever the active
            // state of list[0].
            GameObj_.SetActive(false);
            list.Add(GameObj_);
        }

        // The returned clone is inactive, so if the caller does not activate it, the next call
        // finds it inactive and returns it again.
        return list[index];
    }
    private GameObject AddBullet(int id, GameObject obj)
    {
        if (!BulletTable_.ContainsKey(id))
        {
            List<GameObject> List_ = AddBulletToList(id, obj);
            BulletTable_.Add(id, List_);
            // Unlike the growth path, a first request returns an object that is already active.
            List_[0].SetActive(true);
            return List_[0];
        }
        else
        {
            return null;
        }
    }

    private List<GameObject> AddBulletToList(int id, GameObject obj)
    {
        List<GameObject> List_ = new List<GameObject>();
        for (int i = 0; i < 4; ++i)
        {
            GameObject GameObj_ = (GameObject)GameObject.Instantiate(obj);
            GameObj_.name = "Bullet_" + id + "_" + i;
            GameObj_.SetActive(false);
            List_.Add(GameObj_);
        }
        return List_;
    }
    public void ClearAllBullet()
    {
        foreach (var vBulletList in BulletTable_)
        {
            for (int i = 0; i < vBulletList.Value.Count; ++i)
            {
                // Skips entries that have already been destroyed; Unity's equality operator
                // reports destroyed objects as null.
                if (vBulletList.Value[i] != null)
                {
                    GameObject.Destroy(vBulletList.Value[i]);
                }
            }
            vBulletList.Value.Clear();
        }
        // Entries are removed only after the loop, because changing a dictionary while enumerating
        // it throws.
        BulletTable_.Clear();
    }

    public GameObject GetBuffById(int id, GameObject Obj)
    {
        // Integer division groups buff ids: 1203 and 1250 share bucket 12, and the template from
        // the first request in a bucket serves the whole bucket.
        id = id / 100;
        if (BuffTable_.ContainsKey(id))
        {
            return GetBuffInList(id, BuffTable_[id]);
        }
        else
        {
            return AddBuff(id, Obj);
        }
    }

    private GameObject GetBuffInList(int id, List<GameObject> list)
    {
        // Same search-then-grow rule as GetBulletInList; the returned clone may be inactive.
        int index = list.Count;
        for (int i = 0; i < index; ++i)
        {
            if (!list[i].activeSelf)
            {
                return list[i];
            }
        }
        for (int i = 0; i < 4; ++i)
        {
            GameObject GameObj_ = (GameObject)GameObject.Instantiate(list[0]);
            GameObj_.name = "Bullet_" + id + "_" + (index + i).ToString();
            GameObj_.SetActive(false);
            list.Add(GameObj_);
        }

        return list[index];
    }
    private GameObject AddBuff(int id, GameObject obj)
    {
        if (!BuffTable_.ContainsKey(id))
        {
            List<GameObject> List_ = AddBuffToList(id, obj);
            BuffTable_.Add(id, List_);
            List_[0].SetActive(true);
            return List_[0];
        }
        else
        {
            return null;
        }
    }

    private List<GameObject> AddBuffToList(int id, GameObject obj)
    {
        List<GameObject> List_ = new List<GameObject>();
        for (int i = 0; i < 4; ++i)
        {
            GameObject GameObj_ = (GameObject)GameObject.Instantiate(obj);
            GameObj_.name = "Bullet_" + id + "_" + i;
            GameObj_.SetActive(false);
            List_.Add(GameObj_);
        }
        return List_;
    }

    /// <summary>
    /// Mirrors ClearAllBullet for the buff table.
    /// </summary>
    public void ClearAllBuff()
    {
        foreach (var vBulletList in BuffTable_)
        {
            for (int i = 0; i < vBulletList.Value.Count; ++i)
            {
                if (vBulletList.Value[i] != null)
                {
                    GameObject.Destroy(vBulletList.Value[i]);
                }
            }
            vBulletList.Value.Clear();
        }
        BuffTable_.Clear();
    }
}
