/*
 * Fills a grid with one CSystemDevelopFoodItem row per entry from CFoodsConfig each time the
 * window is enabled, and destroys those rows when it is disabled. Each row is named after its food
 * ID, so an empty food list leaves the grid empty.
 */
using UnityEngine;
using System.Collections.Generic;

using Calratec;

public class CSystemDevelopFoodManager : CBaseWindow {
	
      
    public UIGrid FoodGrid;
    public GameObject FoodItem;

    List<GameObject> FoodList = new List<GameObject>();

    void OnEnable()
    {
     
        AnimationStart(false);

        InitData();
    }

    void OnDisable()
    {
        ClearList();

    }

    private void InitData()
    {
       // Clearing first stops repeated enables from stacking duplicate rows, even though OnDisable
       // already clears.
       ClearList();

        List<CFoodData> data = ISingleton<CFoodsConfig>.Instance().GetFoodsList();

        for (int i = 0; i < data.Count; i++)
        {
            GameObject go = Instantiate(FoodItem) as GameObject;
            if (go != null)
            {
                go.name = data[i].ID.ToString();
                go.transform.parent = FoodGrid.transform;
                // The scale is forced to one after parenting, so rows do not inherit the
                // template's scale.
                go.transform.localScale = Vector3.one;
                go.SetActive(true);

                CSystemDevelopFoodItem manager = go.GetComponent<CSystemDevelopFoodItem>();
                if (manager != null)
                {
                    manager.Init(data[i]);
                }

                FoodList.Add(go);
            }
        }

        // Lays out the grid straight away, once every row has been added.
        FoodGrid.Reposition();

    }

    void ClearList()
    {
        for (int i = 0; i < FoodList.Count; i++)
        {
            Destroy(FoodList[i]);
        }

        // The references are dropped only after every row has been queued for destruction.
        FoodList.Clear();
    }
}
