// Stand-in for NGUI's NGUITools, as far as the game calls it.
using System;
using UnityEngine;

public static class NGUITools
{
    // A box collider on go (its own, or a new one) fitting the active widgets of go and its children, in go's space.
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        bool any = false;
        float minX = 0, minY = 0, minZ = 0, maxX = 0, maxY = 0, maxZ = 0;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
        {
            for (int i = 0; i < 4; i++)
            {
                var corner = new Vector3((i % 2 == 0 ? -0.5f : 0.5f) * w.width, (i < 2 ? -0.5f : 0.5f) * w.height, 0f);
                Vector3 p = go.transform.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any) { minX = maxX = p.x; minY = maxY = p.y; minZ = maxZ = p.z; any = true; continue; }
                minX = Math.Min(minX, p.x); maxX = Math.Max(maxX, p.x);
                minY = Math.Min(minY, p.y); maxY = Math.Max(maxY, p.y);
                minZ = Math.Min(minZ, p.z); maxZ = Math.Max(maxZ, p.z);
            }
        }
        box.center = new Vector3((minX + maxX) / 2f, (minY + maxY) / 2f, (minZ + maxZ) / 2f);
        box.size = new Vector3(maxX - minX, maxY - minY, 0f);
        return box;
    }
}
