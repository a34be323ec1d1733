/*
 * Loads assets for the game through a lazily created singleton that lives on a persistent
 * GameObject. Bundle downloads fetch prefix + name + ".sellelio" with WWW and decrypt the bytes
 * through CGlobleConfig.GetCrypto. They then build an AssetBundle from memory and pass it to the
 * caller, either directly or inside an SAssetResult that carries the requested name. The
 * Resources-based methods load synchronously and call back before they return. Every public load
 * starts by clearing Unity's cache.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Dowload resourc for netork platform
/// </summary>
/// 

public struct SAssetResult
{
    /// <summary>
    /// Bundle built from the downloaded bytes, or null when the download failed.
    /// </summary>
    public AssetBundle AssetBundleObj;          //AB
    /// <summary>
    /// Asset name as the caller passed it, so the callback can tell which request finished.
    /// </summary>
    public string strName;          //assetname
};

public class CDownLoadResources : MonoBehaviour
{
    /// <summary>
    /// instance
    /// </summary>
    /// <returns></returns>
    public static CDownLoadResources instance_;
    /// <summary>
    /// A single field reused by every completion; since it is a struct, onComplete receives a copy,
    /// and later downloads do not change a value already handed out.
    /// </summary>
    SAssetResult SAssetResult = new SAssetResult();

    /// <summary>
    /// Creates the "resource_download_manager" object on first use and marks it DontDestroyOnLoad,
    /// so the instance survives scene loads.
    /// </summary>
    public static CDownLoadResources Instance()
    {
        if (instance_ == null)
        {
            GameObject manager_game_object = new GameObject("resource_download_manager");
            instance_ = manager_game_object.AddComponent<CDownLoadResources>();
            DontDestroyOnLoad(manager_game_object);
        }
        return instance_;
    }

    /// <summary>
    /// 下载解密AB资源包
    /// </summary>
    /// <param name="path"></param>
    /// <param name="onComplete"></param>
    /// <param name="version"></param>
    /// <returns></returns>
    IEnumerator DownLoadAssetBundle(string path, System.Action<AssetBundle, EDownLoadResult> onComplete, int version)
    {
        WWW bundle;
        bundle = new WWW(path);
        yield return bundle;
        // The WWW is disposed only after LoadBundle has finished and has already invoked
        // onComplete.
        if (bundle.isDone && string.IsNullOrEmpty(bundle.error))
        {
            Logger.i("下载完成： " + path);
            //解密下载的资源
            byte[] buff = bundle.bytes;
            // The decrypted bytes replace the raw download and are handed to
            // AssetBundle.CreateFromMemory.
            buff = CGlobleConfig.GetCrypto(buff);

            yield return StartCoroutine(LoadBundle(buff, onComplete));
            if (buff != null)
                buff = null;
            if (bundle != null)
            {
                bundle.Dispose();
                bundle = null;
            }
        }
        else
        {
            Logger.i("下载出错" + bundle.error);
            onComplete(null, EDownLoadResult.EN_DOWNLOAD_FAILED);
        }
    }

    /// <summary>
    /// Same flow as the overload above, but the result is wrapped with the requested name.
    /// </summary>
    IEnumerator DownLoadAssetBundle(string name, string path, System.Action<SAssetResult, EDownLoadResult> onComplete, int version)
    {
        WWW bundle;
        bundle = new WWW(path);
        yield return bundle;
        if (bundle.isDone && string.IsNullOrEmpty(bundle.error))
        {
            Logger.i("下载完成： " + path);
            //解密下载的资源
            byte[] buff = bundle.bytes;
            buff = CGlobleConfig.GetCrypto(buff);

            yield return StartCoroutine(LoadBundle(name, buff, onComplete));
            if (buff != null)
                buff = null;
            if (bundle != null)
            {
                bundle.Dispose();
                bundle = null;
            }
        }
        else
        {
            Logger.i("下载出错" + bundle.error);
            // On failure the result still carries the name, so callers can match it to their
            // request.
            SAssetResult.AssetBundleObj = null;
            SAssetResult.strName = name;
            onComplete(SAssetResult, EDownLoadResult.EN_DOWNLOAD_FAILED);
        }
    }

    IEnumerator LoadBundle(byte[] decryptedData, System.Action<AssetBundle, EDownLoadResult> onComplete)
    {
        //一个非常快的处理方式
        AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(decryptedData);
        yield return acr;
        // Success is reported once the request finishes, without checking acr.assetBundle.
        onComplete(acr.assetBundle, EDownLoadResult.EN_DOWNLOAD_SUCESS);
    }

    IEnumerator LoadBundle(string name, byte[] decryptedData, System.Action<SAssetResult, EDownLoadResult> onComplete)
    {
        //一个非常快的处理方式
        AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(decryptedData);
        yield return acr;
        SAssetResult.AssetBundleObj = acr.assetBundle;
        SAssetResult.strName = name;
        onComplete(SAssetResult, EDownLoadResult.EN_DOWNLOAD_SUCESS);
    }

	/// <summary>
	/// Loads the editor resources.
	/// </summary>
	/// <returns>The editor resources.</returns>
	/// <param name="assetname">Assetname.</param>
	/// <param name="onComplete">On complete.</param>
	/// <param name="type">Type.</param>
    IEnumerator DownLoadEditorResources(string assetname, System.Action<Object, EDownLoadResult> onComplete, System.Type type)
    {
        // onComplete runs before the first yield, so the callback fires within the StartCoroutine
        // call itself.
        Object obj = Resources.LoadAssetAtPath(assetname, type);
        onComplete(obj, EDownLoadResult.EN_DOWNLOAD_SUCESS);
        yield return obj;
    }

    /// <summary>
    /// 下载read-only的资源
    /// </summary>
    /// <param name="path"></param>
    public void ResourcesDownload(string path, System.Action<Object, EDownLoadResult> onComplete)
    {
        //清除缓存
        this.ClearCaching();
        //读取read-only资源
        Object obj = Resources.Load(path);
        //调用下载完成函数
        onComplete(obj, EDownLoadResult.EN_DOWNLOAD_SUCESS);
        if (obj != null)
            obj = null;
    }

    /// <summary>
    /// read-only
    /// 下载资源包
    /// </summary>
    /// <param name="path">资源路径</param>
    /// <param name="assetname">资源名</param>
    /// <param name="onComplete">下载结束时执行委托。结束状态由参数给出。using void Complete(Object obj, EN_DOWNLOAD_RESULT result){} </param>
    public void ResourcesDownload(string path, string assetname, System.Action<Object, EDownLoadResult> onComplete)
    {
        //清除缓存
        this.ClearCaching();
        //读取read-only资源
        Object obj = Resources.Load(path + assetname);
        //调用下载完成函数
        onComplete(obj, EDownLoadResult.EN_DOWNLOAD_SUCESS);
        if (obj != null)
            obj = null;
    }

    /// <summary>
    /// 下载非资源包MEI
    /// </summary>
    /// <param name="assetname"></param>
    public void AssetBundleDownload(string assetname, System.Action<AssetBundle, EDownLoadResult> onComplete, bool islater = false)
    {
        //清除缓存
        this.ClearCaching();
        // islater picks LATER_RES_PATH_PRFIX. For example, "hero" becomes RES_PATH_PRFIX +
        // "hero.sellelio" by default.
        if(islater)
            StartCoroutine(DownLoadAssetBundle(CGlobleConfig.LATER_RES_PATH_PRFIX + assetname + ".sellelio", onComplete, 5));
        else
            StartCoroutine(DownLoadAssetBundle(CGlobleConfig.RES_PATH_PRFIX + assetname + ".sellelio", onComplete, 5));
    }

    /// <summary>
    /// 下载非资源包MEI(返回字符串方式)
    /// </summary>
    /// <param name="assetname">Assetname.</param>
    /// <param name="onComplete">On complete.</param>
    public void AssetBundleDownload(string assetname, System.Action<SAssetResult, EDownLoadResult> onComplete, bool islater = false)
    {
        //清除缓存
        this.ClearCaching();
        if (islater)
            StartCoroutine(DownLoadAssetBundle(assetname, CGlobleConfig.LATER_RES_PATH_PRFIX + assetname + ".sellelio", onComplete, 5));
        else
            StartCoroutine(DownLoadAssetBundle(assetname, CGlobleConfig.RES_PATH_PRFIX + assetname + ".sellelio", onComplete, 5));
    }
    /// <summary>
    /// 二进制资源下载
    /// </summary>
    /// <param name="path"></param>
    /// <param name="onComplete"></param>
    public void ByteBundleDownLoad(string path, System.Action<Object, EDownLoadResult> onComplete)
    {
        //清除缓存
        this.ClearCaching();
    }

    //清除缓存
    public void ClearCaching()
    {
        // Deletes Unity's cached bundle data; it runs at the start of every public load here.
        Caching.CleanCache();
    }

}
