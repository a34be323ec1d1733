/*
 * Saves and loads each kind of player data as a LitJson-serialized file under
 * Application.persistentDataPath. The bytes pass through CGlobleConfig crypto helpers on the way
 * in and out. Most paths get a suffix from CheckIsLogin at each call, so the two login modes keep
 * separate file sets, while the login and version files are shared. Every Read method goes through
 * ReadData, which calls CreateFile to write a default object and returns its JSON whenever a file
 * is missing or decodes to empty text. The game log is split into numbered files, tracked by a
 * read index and a write index kept in the log list file.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;
using System;
using System.Collections.Generic;

namespace Calratec {
public class CGameDataConfig : ISingleton<CGameDataConfig> {
    /// <summary>
    /// Base file paths set once in the constructor; apart from the login and version paths, every
    /// use appends CheckIsLogin, and the game log path also gets a file index placed before that
    /// suffix.
    /// </summary>
    private string PlayerPath;
    private string AchievementPath;
    private string SceneProgressPath;
    private string DayTaskPath;
    private string GameLogPath;
    private string GameShopPath;
    private string GameLogListPath;
    private string NewbieGuidePath;
    private string CrystalDataPath;
    /// <summary>
    /// Holds a file path, like the fields above, for the saved order IDs; the next field does the
    /// same for iOS orders.
    /// </summary>
    private string LastOrderIds;
    private string LastIosOrderIds;


    private string GameVesionPath;
    private string LoginDataPath;


    private string PlayerDevicePath;


    /// <summary>
    /// Only fixes the base paths; no file is read or created until a Read or Write method runs.
    /// </summary>
    public CGameDataConfig()
    {
        PlayerPath = Application.persistentDataPath+"/Player.tower";
        AchievementPath = Application.persistentDataPath + "/Achievement.tower";
        SceneProgressPath = Application.persistentDataPath + "/SceneProgress.tower" ;
        DayTaskPath = Application.persistentDataPath + "/DayTask.tower";
        GameLogPath = Application.persistentDataPath + "/PlayerLog.tower";
        GameShopPath =  Application.persistentDataPath + "/GameShopLog.tower";
        GameLogListPath = Application.persistentDataPath + "/PlayerLogDate.tower";
        NewbieGuidePath = Application.persistentDataPath + "/NewbieGuide.tower";
        CrystalDataPath = Application.persistentDataPath + "/CrystalData.tower";
        LoginDataPath = Application.persistentDataPath + "/LoginData.tower";
        GameVesionPath = Application.persistentDataPath + "/Vesion.tower" ;
        LastOrderIds = Application.persistentDataPath + "/OrderID.tower";
        LastIosOrderIds = Application.persistentDataPath + "/OrderIOSID.tower";
        PlayerDevicePath = Application.persistentDataPath + "/PlayerDevice.tower";
        Logger.i("Path == " + PlayerPath);
    }

    /// <summary>
    /// Deletes only the current login mode's files; the other mode's suffixed files, the shared
    /// login file and the version file stay on disk.
    /// </summary>
    public void ClearData()
    {
        FileInfo t = new FileInfo(PlayerPath+CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(AchievementPath + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(SceneProgressPath + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(DayTaskPath + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        // Reading the log list creates a default file if it is missing, and that file is then
        // deleted further down. The loop includes the write index, so read 2 and write 4 removes
        // PlayerLog.tower2, 3 and 4 with the suffix, and files below the read index are left.
        int index = ReadGameLogList().CurReadLogIndex;
        int indexNow = ReadGameLogList().CurWriteLogIndex;

        for (int i = index; i < indexNow+1;i++)
        {
            t = new FileInfo(GameLogPath + i + CheckIsLogin());
            if (t.Exists)
            {
                t.Delete();
            }
        }
        t = new FileInfo(GameLogListPath + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(NewbieGuidePath + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(CrystalDataPath + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(GameShopPath + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(LastOrderIds + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(LastIosOrderIds + CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
        t = new FileInfo(PlayerDevicePath+CheckIsLogin());
        if (t.Exists)
        {
            t.Delete();
        }
    }

    /// <summary>
    /// Suffix for per-mode file names: with CGlobleConfig.IsLoginZenvaLor true, Player.tower
    /// becomes Player.tower_L, otherwise Player.tower_Y. The flag is read at each call, so changing
    /// it switches every later read and write to the other file set.
    /// </summary>
    public string CheckIsLogin()
    {
        if(CGlobleConfig.IsLoginZenvaLor)
        {
            return "_L";
        }
        else
        {
            return "_Y";
        }
    }

    public CLastLoginData ReadLastLoginData()
    { 
        string json = ReadData(LoginDataPath);
        JsonData data = JsonMapper.ToObject(json);
        CLastLoginData d = new CLastLoginData();
        // Fields are read by position, which relies on the stored order matching CLastLoginData's
        // declaration, IsLoginZenvaLor then UserID. UserID goes through ToString and long.Parse so
        // it loads whether LitJson kept it as an int or a long.
        d.UserID = long.Parse(data[1].ToString());
        d.IsLoginZenvaLor = (bool)data[0];
        return d;
    }

    public CVesionInfo ReadVesionData()
    {
        string json = ReadData(GameVesionPath);
        // The version file has no mode suffix, so both login modes share it.
        return JsonMapper.ToObject<CVesionInfo>(json);
    }

    public CPlayerData ReadPlayerDeviceData()
    {
        string json = ReadData(PlayerDevicePath+CheckIsLogin());
        JsonData data = JsonMapper.ToObject(json);
        CPlayerData playerDeviceData = new CPlayerData();
        // Values are taken by key name; UseID goes through long.Parse, so its stored text must be
        // numeric.
        playerDeviceData.Account_id = data["Account_id"].ToString();
        playerDeviceData.Old_Account_id = data["Old_Account_id"].ToString();
        playerDeviceData.UseID = long.Parse(data["UseID"].ToString());
        playerDeviceData.SessionId = data["SessionId"].ToString();
        playerDeviceData.CreateTime = data["CreateTime"].ToString();
        playerDeviceData.LastLogoutTime = data["LastLogoutTime"].ToString();
        playerDeviceData.LoginTime = data["LoginTime"].ToString();
        Debug.Log("player.Accound_id == "+playerDeviceData.Account_id + "   "+data[0].ToString());
        return playerDeviceData;
    }

    public CGameData ReadPlayerData()
    {
        string json = ReadData(PlayerPath+CheckIsLogin());
        return JsonMapper.ToObject<CGameData>(json);
    }

    
    public CGameLogManager ReadGameLog(int index = 0)
    {
        // The file name is base path, index, then suffix, so index 3 in the L mode reads
        // PlayerLog.tower3_L; a missing one is created by CreateFile's fallback branch.
        string json = ReadData(GameLogPath + index+CheckIsLogin());
        return JsonMapper.ToObject<CGameLogManager>(json);
    }
	public CPlayerGameLog ReadGameLogList()
     {
         string json = ReadData(GameLogListPath+CheckIsLogin());
         return JsonMapper.ToObject<CPlayerGameLog>(json);
     }

    public CPlayerGameShopLog ReadGameShopLog()
    {
        string json = ReadData(GameShopPath+CheckIsLogin());
        return JsonMapper.ToObject<CPlayerGameShopLog>(json);
    }
	
	public CNewbieGuideProgress ReadNewbieGuideProgress()
    {
        string json = ReadData(NewbieGuidePath+CheckIsLogin());
        return JsonMapper.ToObject<CNewbieGuideProgress>(json);
    }

    public Dictionary<int, CAchievementCompleteData> ReadAchievementData()
    {
        string json = ReadData(AchievementPath+CheckIsLogin());
        // Stored with string keys because the file is a JSON object, and each key is parsed back
        // to int. int.Parse throws on non-numeric text, and when two keys parse to the same
        // number, such as "01" and "1", the first one met is kept.
        Dictionary<string, CAchievementCompleteData> chengJiuData = JsonMapper.ToObject<Dictionary<string, CAchievementCompleteData>>(json);
        if (chengJiuData == null)
            return null;
        Dictionary<int, CAchievementCompleteData> dictChengJiu = new Dictionary<int, CAchievementCompleteData>();
        foreach (KeyValuePair<string, CAchievementCompleteData> kvp in chengJiuData)
        {
            int key = int.Parse(kvp.Key);
            if (!dictChengJiu.ContainsKey(key))
            {
                dictChengJiu.Add(key, kvp.Value);
            }
        }
         
        return dictChengJiu;
    }

    public Dictionary<int, CDayTaskCompleteData> ReadDayTaskData()
    {
        string json = ReadData(DayTaskPath+CheckIsLogin());
        // Same string-to-int key conversion as ReadAchievementData, with the same null result and
        // duplicate handling.
        Dictionary<string, CDayTaskCompleteData> dayTaskData = JsonMapper.ToObject<Dictionary<string, CDayTaskCompleteData>>(json);
        if (dayTaskData == null)
            return null;
        Dictionary<int, CDayTaskCompleteData> dictDayTask = new Dictionary<int, CDayTaskCompleteData>();
        foreach (KeyValuePair<string, CDayTaskCompleteData> kvp in dayTaskData)
        {
            int key = int.Parse(kvp.Key);
            if (!dictDayTask.ContainsKey(key))
            {
                dictDayTask.Add(key, kvp.Value);
            }
        }
        return dictDayTask;
    }

    public CPlayerSceneProgress ReadSceneProgressData()
    {
        string json = ReadData(SceneProgressPath+CheckIsLogin());
        return JsonMapper.ToObject<CPlayerSceneProgress>(json);
    }

    public CTangSengData ReadCrystalData()
    {
        string json = ReadData(CrystalDataPath+CheckIsLogin());
        return JsonMapper.ToObject<CTangSengData>(json);
    }

    public Queue<string> ReadLastOrderIds()
    {
        string json = ReadData(LastOrderIds+CheckIsLogin());
        // WriteLastOrderIds stores each ID mapped to itself, so the keys rebuild the queue; its
        // order is the map's enumeration order.
        return new Queue<string>(JsonMapper.ToObject<Dictionary<string, string>>(json).Keys);
    }

    public CPlayerIosOrderMessage ReadLastIOSOrderIds()
    {
        string json = ReadData(LastIosOrderIds+CheckIsLogin());
        return JsonMapper.ToObject<CPlayerIosOrderMessage>(json);
    }


    public void DeleteLogFile(int index)
    {
        DeleteFile(GameLogPath + index+CheckIsLogin());
    }
    public void DeleteDayFile()
    {
        DeleteFile(DayTaskPath+CheckIsLogin());
    }

    /// <summary>
    /// Login data has no mode suffix, so this removes the single shared file.
    /// </summary>
    public void DeleteLastLogin()
    {
        DeleteFile(LoginDataPath);
    }

    private void DeleteFile(string path)
    {
        FileInfo f = new FileInfo(path);
        if(f.Exists)
        {
            f.Delete();
        }
    }
    private bool IsFileExist(string path)
    {
        FileInfo f = new FileInfo(path);
        if (!f.Exists)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public bool IsVesionExist()
    {
        return IsFileExist(GameVesionPath);
    }

    /// <summary>
    /// Returns -1 when the log list file is absent, 1 when logs remain unread, and 0 otherwise.
    /// With read index 2 and write index 5 it returns 1 at once; with both at 5 it loads log file 5
    /// and returns 1 only if its LogList has entries.
    /// </summary>
    public int IsHaveGameLog()
    {
        if(IsFileExist(GameLogListPath+CheckIsLogin()))
        {
            CPlayerGameLog logs = ReadGameLogList();
            if(logs.CurReadLogIndex < logs.CurWriteLogIndex)
            {
                return 1;
            }
            else
            {
                CGameLogManager log = ReadGameLog(logs.CurReadLogIndex);
                if (log.LogList.Count > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            return -1;
        }
    }
    public bool isPlayerFileExist()
    {
        return IsFileExist(PlayerPath+CheckIsLogin());
    }
    public bool isAchievementFileExist()
    {
        return IsFileExist(AchievementPath+CheckIsLogin());
    }
    public bool isProgressFileExist()
    {
        return IsFileExist(AchievementPath+CheckIsLogin());
    }

    /// <summary>
    /// Reads the whole file into one buffer, passes it through CGlobleConfig.GetCrypto and decodes
    /// it as UTF-8. A missing file and an empty result both go to CreateFile, so callers receive at
    /// least a default object's JSON, never empty text.
    /// </summary>
    private string ReadData(string path)
    {
        FileInfo f = new FileInfo(path);
        if (!f.Exists)
        {
            return CreateFile(path);
        }
        else
        {
            using (FileStream m_FileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] data = new byte[m_FileStream.Length];
                m_FileStream.Read(data, 0, data.Length);
                m_FileStream.Close();

                data = CGlobleConfig.GetCrypto(data);
                string json = System.Text.Encoding.UTF8.GetString(data);
                if (json != string.Empty)
                {
                    return json;
                }
                else
                {
                    return CreateFile(path);
                }

            }
        }
    }

    /// <summary>
    /// Picks the default by comparing the full path, suffix included, against each known file. Any
    /// path that matches none, such as a numbered game log, falls through to an empty
    /// CGameLogManager. Each branch writes its default to disk before returning the JSON.
    /// </summary>
    private string CreateFile(string path)
    {
        if (path.Equals(GameVesionPath))
        {
            CVesionInfo data = new CVesionInfo();
            string json = WriteGameVesionData(data);
            return json;
        }
        else if (path.Equals(PlayerDevicePath + CheckIsLogin()))
        {
            CPlayerData data = new CPlayerData();
            return WritePlayerDeviceData(data);
        }
        else if (path.Equals(LastOrderIds + CheckIsLogin()))
        {
            Queue<string> data = new Queue<string>();
            return WriteLastOrderIds(data);
        }
        else if (path.Equals(LastIosOrderIds + CheckIsLogin()))
        {
            CPlayerIosOrderMessage data = new CPlayerIosOrderMessage();
            return WriteLastIosOrderIds(data);
        }
        else if (path.Equals(PlayerPath + CheckIsLogin()))
        {
            // Serialized directly instead of through WritePlayerData, so no LastLogoutTime is
            // stamped on the default.
            CGameData data = new CGameData();
            string json = DataToJson(data);
            WriteData(PlayerPath + CheckIsLogin(), json);
            return json;

        }
        else if (path.Equals(AchievementPath + CheckIsLogin()))
        {
            // Only the AchievementList_ of a new manager is stored; WriteAchievementData turns its
            // int keys into strings.
            CAchievementDataManager data = new CAchievementDataManager();
            string json = WriteAchievementData(data.AchievementList_);
            return json;
        }
        else if (path.Equals(DayTaskPath + CheckIsLogin()))
        {
            CDayTaskDataManager data = new CDayTaskDataManager();
            string json = WriteDayTaskData(data.DayTaskList_);
            return json;
        }
        else if (path.Equals(GameLogListPath + CheckIsLogin()))
        {
            CPlayerGameLog data = new CPlayerGameLog();
            string json = WritePlayerGameLogList(data);
            return json;
        }
        else if (path.Equals(GameShopPath + CheckIsLogin()))
        {
            CPlayerGameShopLog data = new CPlayerGameShopLog();
            string json = WritePlayerGameShopLog(data);
            return json;
        }

        else if (path.Equals(NewbieGuidePath + CheckIsLogin()))
        {
            CNewbieGuideProgress data = new CNewbieGuideProgress();
            string json = WriteNewbieGuideProgress(data);
            return json;
        }
        else if (path.Equals(LoginDataPath))
        {
            CLastLoginData data = new CLastLoginData();
            string json = WriteLastLoginData(data);
            return json;
        }
        else if (path.Equals(SceneProgressPath + CheckIsLogin()))
        {
            CPlayerSceneProgress data = new CPlayerSceneProgress();
            string json = WriteSceneProgressData(data);
            return json;
        }
        else if (path.Equals(CrystalDataPath + CheckIsLogin()))
        {
            CTangSengData data = new CTangSengData();
            string json = WriteCrystalData(data);
            return json;
        }
        else
        {
            CGameLogManager data = new CGameLogManager();
            string json = WriteGameLogData(data, path);
            return json;
        }
    }

    public string WriteLastLoginData(CLastLoginData data)
    {
        string json = JsonMapper.ToJson(data);
        WriteData(LoginDataPath, json);
        return json;
    }

    /// <summary>
    /// Returns the base log path without index or mode suffix; callers must add both to reach a log
    /// file.
    /// </summary>
    public string GetGamelogPath()
    {
        return GameLogPath;
    }

    public string WriteGameLogData(CGameLogManager data,string path)
    {
        // The path arrives already complete, since log files carry an index as well as the suffix.
        string json = JsonMapper.ToJson(data);
        WriteData(path, json);
        return json;
    }

    public string WriteGameVesionData(CVesionInfo data)
    {
         string json = JsonMapper.ToJson(data);
        WriteData(GameVesionPath,json);
        return json;
    }

    public void WritePlayerData(CGameData data)
    {
        // Sets LastLogoutTime on the object returned by GetPlayerDeviceData to the current local
        // time in yyyy-MM-dd HH:mm:ss form before serializing, so every save updates it.
        data.GetPlayerDeviceData().LastLogoutTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        string json = DataToJson(data);
        WriteData(PlayerPath + CheckIsLogin(), json);
    }

    public string WriteAchievementData(Dictionary<int, CAchievementCompleteData> data)
    {
        // Keys become strings so LitJson can write the map as a JSON object; ReadAchievementData
        // parses them back to int.
        Dictionary<string, CAchievementCompleteData> dictChengJiu = new Dictionary<string, CAchievementCompleteData>();
        foreach (KeyValuePair<int, CAchievementCompleteData> kvp in data)
        {
            dictChengJiu.Add(kvp.Key.ToString(), kvp.Value);
        }

        string json = JsonMapper.ToJson(dictChengJiu);
        WriteData(AchievementPath + CheckIsLogin(), json);
        dictChengJiu.Clear();
        dictChengJiu = null;
        return json;
    }

    public string WriteDayTaskData(Dictionary<int, CDayTaskCompleteData> data)
    {
        // Same int-to-string key conversion as WriteAchievementData, reversed by ReadDayTaskData.
        Dictionary<string, CDayTaskCompleteData> dictDayTask = new Dictionary<string, CDayTaskCompleteData>();
        foreach (KeyValuePair<int, CDayTaskCompleteData> kvp in data)
        {
            dictDayTask.Add(kvp.Key.ToString(), kvp.Value);
        }

        string json = JsonMapper.ToJson(dictDayTask);
        WriteData(DayTaskPath + CheckIsLogin(), json);
        dictDayTask.Clear();
        dictDayTask = null;
        return json;
    }

    public string WriteCrystalData(CTangSengData data)
    {
        string json = JsonMapper.ToJson(data);
        WriteData(CrystalDataPath + CheckIsLogin(), json);
        return json;
    }

    public string WriteSceneProgressData(CPlayerSceneProgress progress)
    {
        string json = JsonMapper.ToJson(progress);
        WriteData(SceneProgressPath + CheckIsLogin(), json);
        return json;
    }

    public string WriteNewbieGuideProgress(CNewbieGuideProgress progress)
    {
        string json = JsonMapper.ToJson(progress);
        WriteData(NewbieGuidePath+CheckIsLogin(), json);
        return json;
    }
     public string WritePlayerGameLogList(CPlayerGameLog progress)
     {
         string json = JsonMapper.ToJson(progress);
         WriteData(GameLogListPath+CheckIsLogin(), json);
         return json;
     }
     public string WritePlayerGameShopLog(CPlayerGameShopLog log)
     {
         string json = JsonMapper.ToJson(log);
         WriteData(GameShopPath+CheckIsLogin(), json);
         return json;
     }


     public string WritePlayerDeviceData(CPlayerData value)
     {
         string json = JsonMapper.ToJson(value);
         WriteData(PlayerDevicePath+CheckIsLogin(), json);
         return json;
     }

     public string WriteLastIosOrderIds(CPlayerIosOrderMessage value)
     {
         string json = JsonMapper.ToJson(value);
         WriteData(LastIosOrderIds + CheckIsLogin(), json);
         return json;
     }

     /// <summary>
     /// Each ID becomes both key and value; Dictionary.Add throws if the queue holds the same ID
     /// twice, and an empty queue writes an empty object.
     /// </summary>
     public string WriteLastOrderIds(Queue<string> orderIDs)
     {
         Dictionary<string, string> orderMap = new Dictionary<string, string>();
         foreach(string id in orderIDs)
         {
             orderMap.Add(id, id);
         }
         string json = JsonMapper.ToJson(orderMap);
         WriteData(LastOrderIds+CheckIsLogin(), json);
         orderMap.Clear();
         orderMap = null;
         return json;
     }

    /// <summary>
    /// FileMode.Create replaces any existing file, so each write stores the full content. Text is
    /// encoded as UTF-8 and then passed through CGlobleConfig.SetCrypto; ReadData applies GetCrypto
    /// when reading it back.
    /// </summary>
    void WriteData(string path,string Data)
    {
        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite))
        {
            byte[] info = System.Text.Encoding.UTF8.GetBytes(Data);
            info = CGlobleConfig.SetCrypto(info);
            fs.Write(info, 0, info.Length);
            fs.Close();

        }
    }

    string DataToJson(CGameData data)
    {
        return JsonMapper.ToJson(data);
    }

    CGameData JsonToData(string json)
    {
        return JsonMapper.ToObject<CGameData>(json);
    }
}
}
