/*
 * Tracks per-scene level progress: unlock state, wins, medals and three task flags per level.
 * UpdateWinLevel rebuilds ProgressList_ from a total win count plus the scene and level counts in
 * CMapConfig. UpdateLevelProcess applies one level's result, and the UpdateScene and UpdateCustom
 * methods overwrite entries with server values. List indexes are zero-based while scene IDs start
 * at 1, and several methods map flat counts onto scenes at 20 levels each.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
	public class CPlayerSceneProgress
	{
		public CPlayerSceneProgress ()
		{			
			iWinLevel_=0;
			UpdateWinLevel();
		}
		
		public int WinScene
		{
			get{ return (int)iWinScene_; } 
			set { iWinScene_ = value; }
		}
		private ObscuredInt iWinScene_ ;
		
		public int WinLevel
		{
			get{ return (int)iWinLevel_; } 
			set { iWinLevel_ = value; }
		}
		private ObscuredInt iWinLevel_ ;
		
		public int MaxScene
		{
			get{ return (int)iMaxScene_; } 
			set { iMaxScene_ = value; }
		}
		private ObscuredInt iMaxScene_;
		
		public List<CSceneMedal> ProgressList_ = new List<CSceneMedal>();

		public void UpdateWinLevel()
		{
			// Example with 20 levels per scene and iWinLevel_ = 25: iWinScene_ is 1. Scene 0 gets
			// 25 clamped to 20 wins, scene 1 gets 25 - 20 = 5, and scenes from index 2 stay
			// locked.
			iWinScene_ = iWinLevel_/20;//20 mapconfig
			iMaxScene_ = ISingleton<CMapConfig>.Instance().GetMapCount();
			ProgressList_.Clear();
			for(int i = 0; i < iMaxScene_; i++)
			{
				CSceneMedal newMed = new CSceneMedal();
				newMed.ID = i+1;
				newMed.Maxlv = ISingleton<CMapConfig>.Instance().GetMapByItemID(i+1).MaxLevel;
				if(iWinScene_ >= i)//大于等于已赢的等于赢完的场景，通关数大于==本场景20场
				{
					int count = iWinLevel_-i*newMed.Maxlv;
					if(count > newMed.Maxlv)
					{
						count = newMed.Maxlv;
					}
					newMed.winlv = count;//本场景赢的场数
					// winM starts at 0, so every completed level built here gets a normal medal,
					// not gold, and all its task flags are false.
					newMed.winM = 0;
					newMed.winT = 0;
					newMed.unlock = true;
					
					for(int j = 0;j < newMed.Maxlv; j++)
					{
						CLevelProcess levelProcess = new CLevelProcess();

						levelProcess.Diff = 1f;//难度
						if(newMed.winlv >= j+1)
						{
							levelProcess.unlock = true;
							levelProcess.isCpl = true;
							levelProcess.isreward = true;
							
							if(newMed.winM > j)
							{
								levelProcess.isGM = EMedalType.EN_MEDAL_GOLD;
							}
							else
							{
								levelProcess.isGM = EMedalType.EN_MEDAL_NORMAL;
							}
							levelProcess.Task[0] = false;
							levelProcess.Task[1] = false;
							levelProcess.Task[2] = false;
							
						}
						else
						{
							levelProcess.isGM = EMedalType.EN_MEDAL_NONE;
						}
						newMed.progress.Add(levelProcess);
					}
				}
				else
				{
					newMed.winlv = 0;
					newMed.winM = 0;
					newMed.unlock = false;
					
					for(int j = 0;j < newMed.Maxlv; j++)
					{
						CLevelProcess levelProcess = new CLevelProcess();
						newMed.progress.Add(levelProcess);
					}
				}
				
				ProgressList_.Add(newMed);
			}
		}

		//取到指定场景时金笑脸的值
		public CSceneMedal GetChoseSceneMedal(int index)
		{
			if(index < ProgressList_.Count)
			{
				return ProgressList_[index];
			}
			return null;
		}
		
		//取到指定场景时指定关卡的值
		public CLevelProcess GetLevelProgress(int scenid, int index)
		{
			// Only the scene index is checked; index must be a valid level index for that scene.
			if(scenid < ProgressList_.Count)
			{
				return ProgressList_[scenid].progress[index];
			}
			return null;
		}
		
		//更新关卡处理流程
		public void	UpdateLevelProcess(int sceneindex, int levelindex, EMedalType type, bool []task, bool iscomplete)
		{
			if(sceneindex >= ProgressList_.Count)
			{
				return;
			}
			
			if(levelindex >= ProgressList_[sceneindex].progress.Count)
			{
				return;
			}
			
			CLevelProcess process = ProgressList_[sceneindex].progress[levelindex];
			
			//本关判断
			if(process.isGM != EMedalType.EN_MEDAL_GOLD && type == EMedalType.EN_MEDAL_GOLD)
			{
				// winM counts gold medals per scene and rises only the first time a level turns
				// gold.
				ProgressList_[sceneindex].winM += 1;
			}
			
			//完成度判断
			bool wasCpl = process.isCpl;
			// Wins count only on a level's first completion, and isCpl never returns to false
			// here. Replaying a level therefore does not inflate winlv or iWinLevel_.
			if(process.isCpl == false)
			{
				if(iscomplete)
				{
					ProgressList_[sceneindex].winlv += 1;
					iWinLevel_++;
				}
			}
			process.isCpl = process.isCpl || iscomplete;
			
			//奖牌等级判断
			if(type > process.isGM)
			{
				// Medals only rise, by enum order; a worse result keeps the better medal.
				process.isGM = type;
			}
			
			//三星判断
			int cplcount = 0;//计算完成度
			int oldCount = 0;
			// task must have at most three entries, the size of Task. Its flags replace the stored
			// ones, even when fewer are true than before.
			for(int i = 0;i<task.Length;i++)
			{
				if(process.Task[i])
				{
					oldCount++;
				}
				if(task[i])
				{
					cplcount++;
				}
				process.Task[i] = task[i];
			}
			//新获取三星情况判断
			if(cplcount == task.Length && oldCount != task.Length)
			{
				// winT rises only when all flags become true after not all were, e.g. old
				// {true,true,false} and new {true,true,true}.
				ProgressList_[sceneindex].winT += 1;
			}
			
			if(ProgressList_[sceneindex].winlv >= ProgressList_[sceneindex].Maxlv)
			{
				if(sceneindex < iMaxScene_-1 )
				{
					ProgressList_[(int)(sceneindex+1)].unlock = true;
				}
				
				// wasCpl stops WinScene from rising again when a level in a finished scene is
				// replayed. WinScene is then capped at 6.
				if(!wasCpl && iscomplete)
				{
					WinScene+=1;
				}
				if(WinScene > 6)//6 mapconfig
				{
					WinScene = 6;//6 mapconfig
				}
			}
		}
		
		//设置历史奖励读取情况
		public void	SetRewards(int sceneindex, int levelindex)
		{
			CLevelProcess process = ProgressList_[sceneindex].progress[levelindex];
			process.isreward = true;
		}

		//用户登录更新本地信息
		public void UpdateSceneInfo(int id, int medal_count, int task_amount)
		{
			for(int i = 0;i < ProgressList_.Count;i++)
			{
				if(id == ProgressList_[i].ID)
				{
					// Example with WinLevel 45: index 1 gets winlv 20 with every level complete,
					// and index 2 gets 45 - 40 = 5 with its first five levels complete. Index 3
					// gets 0 and is locked, though scene ID 1 never is.
					if(WinLevel >= i*20)//20 mapconfig
					{
						ProgressList_[i].unlock = true;
						if(WinLevel > (i+1)*20)//20 mapconfig
						{
							ProgressList_[i].winlv = 20;//20 mapconfig
							for(int j = 0;j < ProgressList_[i].progress.Count;j++)
							{
								ProgressList_[i].progress[j].isCpl = true;
							}
						}
						else
						{
							ProgressList_[i].winlv = WinLevel-i*20;//20 mapconfig
							for(int j = 0;j < ProgressList_[i].progress.Count;j++)
							{
								if(j < ProgressList_[i].winlv)
								{
									ProgressList_[i].progress[j].isCpl = true;
								}
							}
						}
					}
					else
					{
						ProgressList_[i].winlv = 0;
						if(id != 1)
						{
							ProgressList_[i].unlock = false;
						}
					}
					
					// The server's medal and task counts replace the local ones for the matched
					// scene, and the search stops at the first matching ID.
					ProgressList_[i].winM = medal_count;
					ProgressList_[i].winT = task_amount;
					return;
				}
			}
		}
		
		//更新服务器传来的指定自定义关卡的信息
		public void UpdateCustomStarInfo(int customid,int star,bool isget,bool unlock)
		{
			// Splits a flat custom id at 20 levels per scene, so 47 gives scene index 2 and level
			// index 7. A star of 0 marks the level not complete; any other star value becomes the
			// level's medal.
			int sceid = customid/20;//20 mapconfig
			int levelid = customid%20; //20 mapconfig
			ProgressList_[sceid].progress[levelid].isreward = isget;
			ProgressList_[sceid].progress[levelid].isGM = (EMedalType)star;
			if(star==0)
			{
				ProgressList_[sceid].progress[levelid].isCpl = false;
			}
			else
			{
				ProgressList_[sceid].progress[levelid].isCpl = true;
			}
		}

		//更新服务器传来的指定自定义关卡的信息
		public void UpdateCustomInfoTaskInfo(int customid,int index,bool flag=false)
		{
			// Uses the same split as UpdateCustomStarInfo; index picks one of the three task
			// flags.
			int sceid = customid/20;//20 mapconfig
			int levelid = customid%20;//20 mapconfig
			ProgressList_[sceid].progress[levelid].Task[index] = flag;
		}
	}
	
	//CSceneProgress 的内部结构体
	public class CSceneMedal
	{
		/// <summary>
		/// winlv counts won levels, winM gold medals and winT levels with all tasks done.
		/// UpdateWinLevel fills progress with Maxlv level entries.
		/// </summary>
		public int ID ;
		private ObscuredInt winlv_ = 0;
		public int winlv
		{
			get{ return (int)winlv_; } 
			set { winlv_ = value; }
		}
		private ObscuredInt winM_ = 0;
		public int winM
		{
			get{ return (int)winM_; } 
			set { winM_ = value; }
		}
		private ObscuredInt winT_ = 0;
		public int winT
		{
			get{ return (int)winT_; } 
			set { winT_ = value; }
		}
		private ObscuredInt maxlv_ = 0;//这个场景一共有几关
		public int Maxlv
		{
			get{ return (int)maxlv_; } 
			set { maxlv_ = value; }
		}
		public bool unlock;
		
		public List<CLevelProcess> progress = new List<CLevelProcess>();
		
	}
	
	//关卡处理结果
	public class CLevelProcess
	{
		public bool unlock;
		public bool isreward;
		public bool isCpl;
		public EMedalType isGM;
		public float Diff =1F;
		public bool[] Task = new bool[3];
	}
}
