/*
 * Drives the logo splash. It waits for the all-config event, downloads the "Audio1" bundle,
 * registers its clips and plays "logo". After that, a coroutine hides the health object and moves
 * on to login. If the common UI bundle is not ready yet, it downloads "UI_Common" and finishes in
 * that download's callback. Otherwise it immediately broadcasts resource completion and requests
 * the Other and Login UI. The listener is tied to OnEnable/OnDisable, so only an enabled logo
 * object reacts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Calratec;
using UnityEngine;

public class CSystemLogoUIManager : MonoBehaviour
{
    public GameObject health;

    private void OnEnable()
    {
        Messenger.AddListener(ResConfigDownLoadCallBack, ESystemEventType.EN_SYSTEM_ALLCONFIG_RESCOURSE_EN_SYSTEM_RESCOURSE_COMPLETE);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(ResConfigDownLoadCallBack, ESystemEventType.EN_SYSTEM_ALLCONFIG_RESCOURSE_EN_SYSTEM_RESCOURSE_COMPLETE);
    }

    private void Start()
    {
    }

    private void ResConfigDownLoadCallBack()
    {
        CDownLoadResources.Instance().AssetBundleDownload("Audio1", OnAudioCompleteCallBack, false);
    }

    /// <summary>
    /// Timeline: health stays visible for 2 seconds, then one more second passes before login
    /// preparation starts.
    /// </summary>
    private IEnumerator ShowLogin()
    {
        yield return new WaitForSeconds(2f);
        health.SetActive(false);
        yield return new WaitForSeconds(1f);
        // IsReadyCommon is set by FontsCompleteCallBack, so a later pass through here skips the
        // "UI_Common" download and goes straight to the else branch.
        if (!CGlobleConfig.IsReadyCommon)
        {
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(3);
            CDownLoadResources.Instance().AssetBundleDownload("UI_Common", FontsCompleteCallBack, false);
        }
        else
        {
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(2);
            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
            CUIWindowManager windowManager = ISingleton<CUIWindowManager>.Instance();
            windowManager.DownloadUIResource(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_NULL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, false, false);
            windowManager.DownloadUIResource(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_LOGIN_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);
        }
    // Runs on both branches without waiting for the "UI_Common" download. Disabling also triggers
    // OnDisable, which removes the config listener.
    gameObject.SetActive(false);
    }

    private void OnAudioCompleteCallBack(SAssetResult obj, EDownLoadResult result)
    {
        // On a failed or empty download, no clips are registered and no sound plays, but the
        // splash still continues below.
        if ((obj.AssetBundleObj != null) && (result == EDownLoadResult.EN_DOWNLOAD_SUCESS))
        {
            foreach (UnityEngine.Object obj2 in obj.AssetBundleObj.LoadAll())
            {
                ISingleton<CSceneResourceDataManager>.Instance().AddAudioResource(obj2.name, obj2);
            }
            // Unload(false) releases the bundle but keeps the loaded objects, which were just
            // registered as audio resources.
            obj.AssetBundleObj.Unload(false);
            ISingleton<CAudioManager>.Instance().PlayAudio("logo");
        }
        // Started regardless of the audio result, so an audio failure only skips the sound.
        StartCoroutine(ShowLogin());
    }

    private void FontsCompleteCallBack(SAssetResult obj, EDownLoadResult result)
    {
        // If this download fails, nothing happens: the Other and Login UI are not requested from
        // here.
        if ((obj.AssetBundleObj != null) && (result == EDownLoadResult.EN_DOWNLOAD_SUCESS))
        {
            CGlobleConfig.IsReadyCommon = true;
            UnityEngine.Object obj2 = obj.AssetBundleObj.Load(obj.strName, typeof(GameObject));
            ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(obj.strName, obj2);
            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
            CUIWindowManager windowManager = ISingleton<CUIWindowManager>.Instance();
            windowManager.DownloadUIResource(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_NULL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, false, false);
            windowManager.DownloadUIResource(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_LOGIN_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);
        }
    }
}
