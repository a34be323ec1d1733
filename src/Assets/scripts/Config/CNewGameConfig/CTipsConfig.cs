/*
 * Loads a list of tip strings from a downloaded asset bundle and returns either a random tip or a
 * fixed one. LoadConfig logs an error and returns if the download failed. Otherwise it keeps the
 * second tab-separated column of each row after the header, in file order, and broadcasts
 * EN_CONFIG_COMPLETE.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Calratec;

public class CTipsConfig : ISingleton<CTipsConfig>
{
    private List<string> TipsTable_;
    public string strAssetPath_ = "Tips_config";
    public CTipsConfig()
    {
        TipsTable_ = new List<string>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            Logger.e("没有找到文件" + strAssetPath_);
            return;
        }

        TipsTable_.Clear();
        MemoryStream ms = new MemoryStream(asset);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;
        sr.ReadLine();

        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;
            
            int i = 0;
            string[] strs = line.Split('\t');
            // Skips the first column, so each row needs at least two cells and only the second
            // becomes the tip text.
            i++;
            string strmsg = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            TipsTable_.Add(strmsg);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            Logger.e("没有找到文件" + strAssetPath_);
            return;
        }

        // Cleared so that reloading does not append duplicate tips.
        TipsTable_.Clear();

        TextAsset textue = asset.mainAsset as TextAsset;
        MemoryStream ms = new MemoryStream(textue.bytes);

        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;
        sr.ReadLine();

        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;
            
            int i = 0;
            string[] strs = line.Split('\t');
            i++;
            string strmsg = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            TipsTable_.Add(strmsg);
        }
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    public string GetRandomTips()
    {
        int count = TipsTable_.Count;
        // Random.Range with int arguments excludes the upper bound, so with 5 tips the index is 0
        // to 4. The table must hold at least one tip.
        int num = UnityEngine.Random.Range(0, count);
        return TipsTable_[num];
    }
    /// <summary>
    /// Always returns the eleventh tip loaded, so the table needs at least 11 entries.
    /// </summary>
    public string GetTips()
    {
        return TipsTable_[10];
    }
}
