/*
 * Downloads one of two resource packages, unpacks it into persistent storage and grants a one-time
 * diamond reward. Start picks the package name from CGlobleConfig.isDownloadOnePackage and
 * launches the download coroutine, while Update polls the shared DownloadWWW each frame to drive
 * the progress label and bar. On success the bytes pass through CGlobleConfig.GetCrypto and load
 * as an asset bundle whose main TextAsset holds a zip archive; the archive is written to disk,
 * unzipped and deleted. The game data is then flagged, saved and logged, and the window closes. On
 * failure an error dialog re-runs Start to retry.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CSystemDownLoadResourceUIManager : CBaseWindow
{
	public class CResourceUrl
	{
		public string url;

		public string name;

		public int size;
	}

	private string RESOURCE_NAME = "Resource.txt";

	private const string DownloadUrl = "http://cdn.example/Resource_ttxy/";

	public UILabel ProgressLabel_;

	public UISprite ProgressSp_;

	private WWW DownloadWWW;

	private List<CResourceUrl> ResourceList_;

	private float TotalResourceSize;

	private float DownResourceSize;

	private int ResourceCount;

	private void Start()
	{
		Screen.sleepTimeout = -1;
		if (CGlobleConfig.isDownloadOnePackage)
		{
			RESOURCE_NAME = "Res1";
		}
		else
		{
			RESOURCE_NAME = "Res2";
		}
		// The remote file has the .sxd extension but is stored locally as a .zip with the same
		// base name, which download writes, unzips and then deletes.
		DownloadResource("http://cdn.example/Resource_ttxy/Android/" + RESOURCE_NAME + ".sxd", RESOURCE_NAME + ".zip");
	}

	public void Update()
	{
		// While the request is running, progress (0..1) is shown as a percentage with one decimal,
		// e.g. 0.4567 → 45.67 → "45.7".
		if (DownloadWWW != null && !DownloadWWW.isDone)
		{
			ProgressLabel_.text = "玩命更新中......" + (DownloadWWW.progress * 100f).ToString("0.0") + "%";
			ProgressSp_.fillAmount = DownloadWWW.progress;
		}
		else
		{
			Debug.Log("---------------------------");
			ProgressSp_.fillAmount = 1f;
		}
	}

	public void DownloadResource(string url, string name)
	{
		StartCoroutine(download(url, name));
	}

	private void DownloadScene()
	{
		// Each call starts the download at ResourceCount and advances the index, so one call per
		// finished download walks the list; once the index reaches the count, the bar is filled
		// and the total size is shown as done.
		if (ResourceCount < ResourceList_.Count)
		{
			DownloadResource(DownloadUrl + ResourceList_[ResourceCount].url, ResourceList_[ResourceCount].name);
			ResourceCount++;
			return;
		}
		ProgressSp_.fillAmount = 1f;
		ProgressLabel_.text = "下载完成..." + TotalResourceSize.ToString("0.00") + "MB/" + TotalResourceSize.ToString("0.00") + "MB";
	}

	private System.Collections.IEnumerator download(string url, string name)
	{
		// Assigning the field lets Update follow this request's progress.
		DownloadWWW = new WWW(url);
		yield return DownloadWWW;
		if (DownloadWWW.isDone)
		{
			if (string.IsNullOrEmpty(DownloadWWW.error))
			{
				byte[] data = DownloadWWW.bytes;
				data = CGlobleConfig.GetCrypto(data);
				AssetBundleCreateRequest acr = AssetBundle.CreateFromMemory(data);
				yield return acr;
				TextAsset mTextAsset = (TextAsset)acr.assetBundle.mainAsset;
				byte[] resdata = mTextAsset.bytes;
				using (FileStream fs = new FileStream(Application.persistentDataPath + "/" + name, FileMode.Create, FileAccess.ReadWrite))
				{
					fs.Write(resdata, 0, resdata.Length);
					fs.Close();
				}
				ZipHelper.UnZip(Application.persistentDataPath + "/" + name, Application.persistentDataPath, "1", true);
				FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/" + name);
				if (fileInfo.Exists)
				{
					fileInfo.Delete();
				}
				// DownLoadGift only rises: package one grants 300 diamonds only below 1 and
				// package two only below 2, so starting from 0, fetching package two first sets it
				// to 2 and a later package one download grants nothing.
				if (CGlobleConfig.isDownloadOnePackage)
				{
					Calratec.CGameData.Instance().IsDownLoadTower = true;
					PlayerPrefs.SetInt("DownloadTower", 1);
					if (Calratec.CGameData.Instance().DownLoadGift < 1)
					{
						Calratec.CGameData.Instance().DownLoadGift = 1;
						Calratec.CGameData.Instance().AddDiamond(300, true);
						Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("DownLoad1", string.Empty, 300);
					}
				}
				else
				{
					Calratec.CGameData.Instance().IsDownLoadLater = true;
					PlayerPrefs.SetInt("DownloadLater", 1);
					if (Calratec.CGameData.Instance().DownLoadGift < 2)
					{
						Calratec.CGameData.Instance().DownLoadGift = 2;
						Calratec.CGameData.Instance().AddDiamond(300, true);
						Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("DownLoad2", string.Empty, 300);
					}
				}
				ISingleton<Calratec.CGameDataConfig>.Instance().WritePlayerData(Calratec.CGameData.Instance());
				Calratec.CGameData.Instance().SaveWriteGameLogData();
				ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
				ISingleton<CSystemChoseSceneDataManager>.Instance().IsOpenPack_ = false;
				ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
			}
			else
			{
				Logger.i(DownloadWWW.error);
				DownloadWWW.Dispose();
				CSimpleDialog cSimpleDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
				cSimpleDialog.ShowDialog("下载出错,是否重新下载！", "提示");
				cSimpleDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON);
				// The button's callback calls Start again, which re-picks the package name and
				// restarts the download from the beginning.
				cSimpleDialog.delegate_ = OnDialogErrorHandleEvent;
				cSimpleDialog.DestoryOnClick(true);
			}
		}
		DownloadWWW.Dispose();
	}

	private void OnDialogErrorHandleEvent(int index)
	{
		Start();
	}
}
