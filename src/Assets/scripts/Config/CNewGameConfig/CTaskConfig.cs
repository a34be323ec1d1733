/*
 * Loads the tab-separated task table from a downloaded asset bundle into CTaskData objects keyed
 * by ID and answers lookups by ID. LoadResource requests the bundle with the AssetBundle overload
 * of LoadConfig as the callback. That overload skips the header row, parses one task per non-empty
 * line, unloads the bundle and broadcasts EN_CONFIG_COMPLETE with this instance.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Calratec;

public class CTaskConfig : ISingleton<CTaskConfig>
{
	private Dictionary<int, CTaskData> TaskTable_;
	public string strAssetPath_ = "Task_Config";
	public CTaskConfig()
	{
		TaskTable_ = new Dictionary<int, CTaskData>();
	}

	public void LoadResource()
	{
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
	}

    /// <summary>
    /// Same parsing as the AssetBundle overload, but from raw bytes.
    /// </summary>
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null)
            return;
        if (reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        // Cleared so that a repeated load replaces the tasks instead of colliding with the old
        // IDs.
        TaskTable_.Clear();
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
            CTaskData taskData = new CTaskData();
            // Seven positional columns: ID, Desc, Type, TaskData1_, TaskData2_, CompleteTime_ and
            // GetDiamond_.
            taskData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            taskData.Desc = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);

            int Type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            // The integer is cast directly, so the column must hold the enum's numeric value
            // rather than its name.
            taskData.Type = (ETaskType)Type;
            taskData.TaskData1_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            taskData.TaskData2_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            // The invariant culture makes a value like 1.5 parse the same on devices whose locale
            // uses a comma as the decimal separator.
            taskData.CompleteTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            taskData.GetDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            // A repeated ID throws here, which stops the load before the completion broadcast.
            TaskTable_.Add(taskData.ID, taskData);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {      
		if (asset == null)
			return;
		if (reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
			return;

		TaskTable_.Clear();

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
            CTaskData taskData = new CTaskData();
            taskData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            taskData.Desc = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);

            int Type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            taskData.Type = (ETaskType)Type;
            taskData.TaskData1_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            taskData.TaskData2_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            taskData.CompleteTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            taskData.GetDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            TaskTable_.Add(taskData.ID, taskData);
        }
        asset.Unload(true);       
		Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
	}

	/// <summary>
	/// Returns null and logs a warning when the ID is not in the table.
	/// </summary>
	public CTaskData GetTasklByItemID(int itemId)
	{
		if (TaskTable_ == null)
			return null;
		if (TaskTable_.ContainsKey(itemId))
			return TaskTable_[itemId];
		Logger.w("the Task" + itemId + " is error!");
		return null;
	}
}
