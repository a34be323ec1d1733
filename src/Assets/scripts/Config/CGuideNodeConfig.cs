/*
 * Loads guide-node rows from a tab-separated text asset inside a downloaded asset bundle into a
 * dictionary of CGuideNodeData keyed by ID, and serves lookups by that ID. LoadResource starts the
 * download. The AssetBundle overload of LoadConfig skips the header row, parses eight columns per
 * non-blank line, unloads the bundle and broadcasts EN_CONFIG_COMPLETE with this instance so
 * listeners can tell which table finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

using Calratec;

public class CGuideNodeConfig : ISingleton<CGuideNodeConfig>
{
    Dictionary<int, CGuideNodeData> GuideNodeDataTable_ = null;
    public String strAssetPath_ = "GuideNode_Config";

    public CGuideNodeConfig()
    {
        GuideNodeDataTable_ = new Dictionary<int, CGuideNodeData>();
    }

    public void LoadResource()
    {
        // The delegate type Action<AssetBundle, EDownLoadResult> picks the AssetBundle overload of
        // LoadConfig.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // 下载本地配置表
        if (null == asset ||
            EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        //clear数据
        GuideNodeDataTable_.Clear();

        var stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // 解析表头
        reader.ReadLine();

        // 解析数据
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line ||
                line == String.Empty ||
                line.Length == 0)
            {
                continue;
            }

            int i = 0;
            string[] splits = line.Split('\t');

            //引导节点表
            CGuideNodeData guideNode = new CGuideNodeData();
            guideNode.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.Type = (GuideNodeType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.FrameType = (GuideNodeFrameType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.Name = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            guideNode.TowerID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.FramePosition = (GuideNodeFramePosition)int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.GuideText = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            guideNode.Control = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);

            GuideNodeDataTable_.Add(guideNode.ID, guideNode);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        // 下载本地配置表
        if (null == asset ||
            EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            // A failed download returns before Clear, so any earlier table survives and no
            // completion broadcast is sent.
            return;
        }
        //clear数据
        GuideNodeDataTable_.Clear();

        // Throws InvalidCastException if the bundle's main asset is not a TextAsset.
        TextAsset pObject = (TextAsset)asset.mainAsset;
        var stream = new MemoryStream(pObject.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // 解析表头
        reader.ReadLine();

        // 解析数据
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line ||
                line == String.Empty ||
                line.Length == 0)
            {
                // Only zero-length lines are skipped; whitespace-only lines are still parsed and
                // will fail.
                continue;
            }

            int i = 0;
            string[] splits = line.Split('\t');

            //引导节点表
            CGuideNodeData guideNode = new CGuideNodeData();
            // There are eight fields in fixed order: ID, Type, FrameType, Name, TowerID,
            // FramePosition, GuideText, Control. Fewer fields throw IndexOutOfRangeException, and
            // a non-numeric value in a numeric column throws FormatException, which stops the load
            // before the broadcast.
            guideNode.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            // Casting an int to an enum does not check its range, so a number with no matching
            // GuideNodeType member still loads as that raw value; the same holds for FrameType and
            // FramePosition.
            guideNode.Type = (GuideNodeType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.FrameType = (GuideNodeFrameType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.Name = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            guideNode.TowerID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.FramePosition = (GuideNodeFramePosition)int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideNode.GuideText = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            guideNode.Control = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);

            // A repeated ID makes Dictionary.Add throw ArgumentException, so IDs must be unique.
            GuideNodeDataTable_.Add(guideNode.ID, guideNode);
        }
        // Unload(true) destroys the TextAsset as well, so it must follow the parsing loop.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the node for itemId; an unknown id logs a warning naming it and returns null.
    /// </summary>
    public CGuideNodeData GetGuideNodeDataByItemID(int itemId)
    {
        if (null == GuideNodeDataTable_)
        {
            return null;
        }
        if (GuideNodeDataTable_.ContainsKey(itemId))
        {
            return GuideNodeDataTable_[itemId];
        }
        Logger.w("The GuideNode " + itemId + " Is Error!");
        return null;
    }
}
