/*
 * Holds per-resolution camera sizes, keyed by resolution name, loaded from a tab-separated text
 * asset and extended at run time by CameraManager. The constructor requests the asset with
 * LoadConfig as callback, so the table stays empty until that download succeeds. A failed or null
 * result leaves the table untouched.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.IO;
using System.Text;


public class CameraConfig : ISingleton<CameraConfig>
{
    private Dictionary<String, Cameras> CameraTable_;

    public String strAssetPath_ = "Camera_config";
    public CameraConfig()
    {
        CameraTable_ = new Dictionary<string, Cameras>();
        CDownLoadResources.Instance().ResourcesDownload("Data/",strAssetPath_, LoadConfig);
    }

    private void LoadConfig(UnityEngine.Object asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        Logger.i("CameraTable");
        // Clearing on each load also removes entries added earlier through AddCamreas.
        CameraTable_.Clear();
        TextAsset config_ = (TextAsset)asset;

        MemoryStream ms = new MemoryStream(config_.bytes);
        StreamReader reader = new StreamReader(ms, Encoding.UTF8);

        // The first line is a header and is discarded.
        reader.ReadLine();  //set csv file first line useless
        while (!reader.EndOfStream)
        {
            String records = reader.ReadLine();
            if (records == null || records == string.Empty || records.Length == 0)
                continue;
            int configIndex = 0;
            Cameras camera = new Cameras();
            // Columns are resolution name, scene size, UI size and Q size. Floats parse with the
            // invariant culture, so a '.' decimal works under any device locale. A repeated
            // resolution name makes Dictionary.Add throw.
            String[] field = records.Split('\t');
            camera.resolutionName_ = CUtilityFunction.StringIsNullOrEmpty(field[configIndex++]);
            camera.sceneCameraSize_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(field[configIndex++]), CultureInfo.InvariantCulture);
            camera.uiCameraSize_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(field[configIndex++]), CultureInfo.InvariantCulture);
            camera.QSize_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(field[configIndex++]), CultureInfo.InvariantCulture);

            CameraTable_.Add(camera.resolutionName_, camera);

        }
    }
	
	/// <summary>
	/// 根据分辨率获取对应相机
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
    public Cameras GetCamreasByName(string name)
    {
        // Returns null for a missing table, and logs an error and returns null for an unknown
        // name.
        if (CameraTable_ == null)
            return null;

        if (CameraTable_.ContainsKey(name))
        {
            return CameraTable_[name];
        }

        Logger.e("the camreas " + name + " is error!");
        return null;
    }

    /// <summary>
    /// 添加新的分辨率相机
    /// </summary>
    /// <param name="name"></param>
    /// <param name="camera"></param>
    public void AddCamreas(string name, Cameras camera)
    {
        // The first entry for a name is kept; later ones are ignored.
        if (!CameraTable_.ContainsKey(name))
        {
            CameraTable_.Add(name, camera);
        }
    }
}
