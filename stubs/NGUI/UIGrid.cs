// Stand-in for NGUI's UIGrid: lays out its children in cells of cellWidth x cellHeight, left to right (or top to
// bottom) from its origin, y going down, maxPerLine to a line (0: one line). As in NGUI 3, it lays out at Start and
// then turns itself off; repositionNow = true (or enabling it) lays out again in its next Update, Reposition() at once.
// The game names the items of its lists by their sort key, so its grids sort by name (NGUI's Sorting.Alphabetic);
// inactive children take no cell (hideInactive).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.Alphabetic;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    public bool repositionNow { set { if (value) enabled = true; } }

    protected virtual void Start() { Reposition(); enabled = false; }
    protected virtual void Update() { Reposition(); enabled = false; }

    // The children that take a cell, in their cell order.
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeInHierarchy) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) list = list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
        return list;
    }

    // The child in cell `index`, or null.
    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public virtual void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in GetChildList())
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}
