/*
 * Caches loaded main assets by full path and queues requests for assets that are not yet cached.
 * Load answers a cache hit at once through the callback, updating the entry's access time and
 * count. On a miss it queues the request, holding at most five. The Down coroutine fetches
 * _currentRequest.path with WWW, caches the bundle's main asset, and calls back with that asset or
 * with null. It then sets _isBusy from whether requests remain. While PluginManager.needClear is
 * set, FixedUpdate destroys one cached asset per step, unloads unused assets and forces a garbage
 * collection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 资源管理器
/// </summary>
public class BundleManager : MonoBehaviour
{
    /// <summary>
    /// One pending load: the full path, the requested type, and a callback that receives the loaded
    /// object or null.
    /// </summary>
    private class BundleRequest
    {
        public System.Type type;
        public string path;
        public System.Action<Object> callback;
    }

    /// <summary>
    /// Cache entry holding the loaded asset, the Time.time of its last access, and the number of
    /// times it has been accessed.
    /// </summary>
    private class Bundle
    {
        public Object res;
        public float nealyTime;
        public int count;
    }

    private Queue<BundleRequest> _requestQueue;
    private BundleRequest _currentRequest;

    /// <summary>
    /// Keyed by the full prefixed path built in Load, not by the bare asset name.
    /// </summary>
    private Dictionary<string, Bundle> _cache;

    private bool _isBusy;

    private static BundleManager _instance;
    /// <summary>
    /// A second instance destroys its own GameObject and returns before any fields are set, so the
    /// first instance stays in _instance.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        _instance = this;
        // Initial capacity of 5 matches the queue cap enforced in Load.
        _requestQueue = new Queue<BundleRequest>(5);
        _cache = new Dictionary<string, Bundle>();
        _isBusy = true;
    }

    public static BundleManager Instance {
        get
        {
            return _instance;
        }
    }
    void FixedUpdate()
    {
        if (PluginManager.needClear)
        {
            // The key is a constant, and OrderByDescending is a stable sort, so entries keep the
            // dictionary's enumeration order and the first one enumerated is removed.
            var res = _cache.OrderByDescending(bundle => 1f);
            var enumerator = res.GetEnumerator();
            if (enumerator.MoveNext())
            {
                var entry = enumerator.Current;
                Destroy(entry.Value.res);
                _cache.Remove(entry.Key);
            }
            // This runs on every fixed step for as long as needClear stays true, removing one
            // cache entry each time.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            PluginManager.CheckNeedClear();
        }
    }

    /// <summary>
    /// Requires _currentRequest to be set before the coroutine starts, because its path and
    /// callback are read throughout.
    /// </summary>
    IEnumerator Down()
    {
        // load resource bundle.
        WWW www = new WWW(_currentRequest.path);
        yield return www;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            Bundle bundle = new Bundle();
            bundle.nealyTime = Time.time;
            // A fresh entry starts with a count of 0, so after this increment its first access is
            // counted as 1.
            bundle.count++;
            bundle.res = www.assetBundle.mainAsset;
                // The indexer overwrites any existing entry for the same path instead of throwing.
                _cache[_currentRequest.path] = bundle;
            if (_currentRequest.callback != null)
                _currentRequest.callback(bundle.res);
        }
        else if (_currentRequest.callback != null)
        {
            _currentRequest.callback(null);
        }
        www.Dispose();
        www = null;
        // Runs after the callback: _isBusy becomes true when the queue is empty and false when
        // requests remain.
        if (_requestQueue.Count == 0)
        {
            _isBusy = true;
        }
        else
        {
            _isBusy = false;
        }
    }

    public void Load(string name, System.Type type, System.Action<Object> callback)
    {
        // For example, the name "hero" becomes RES_PATH_PRFIX + "asset/hero", which is the form
        // used as the cache key.
        string path = CGlobleConfig.RES_PATH_PRFIX + "asset/" + name;
        Bundle bundle = null;
        if (_cache.TryGetValue(path, out bundle))
        {
            // On a cache hit with a null callback, the access time and count are left unchanged,
            // and the method still returns without queuing.
            if (callback != null)
            {
                bundle.nealyTime = Time.time;
                bundle.count++;
                callback(bundle.res);
            }
            return;
        }
        // With five requests already pending, the new request is dropped with no callback at all.
        if (_requestQueue.Count == 5)
        {
            return;
        }
        _requestQueue.Enqueue(new BundleRequest
        {
            path = path,
            type = type,
            callback = callback,
        });
        // Only the first request into an empty queue flips _isBusy from true to false.
        if (_requestQueue.Count == 1 && _isBusy)
        {
            _isBusy = false;
        }
    }
}
