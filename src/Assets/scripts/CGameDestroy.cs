/*
 * Forces a full garbage collection through DestroyAll; construction does nothing.
 */
using System;

public class CGameDestroy
{
    public CGameDestroy()
    {

    }

    public void DestroyAll()
    {
        GC.Collect();
    }
}
