/*
 * Turns an enemy's configured special skill into buff requests at set points of a battle: before
 * and after the enemy is hit, before, during and after its death, and when halo-style skills are
 * set up. Each public trigger method looks up the skill's config data from the enemy's SkillType_,
 * checks the use-count gate, and switches on the skill type. It then calls a private Init method
 * that fills an SBattleDamage with a CBuffData and broadcasts it through Messenger; multi-step
 * effects chain further buffs through NextBuffData_. The boolean result tells the caller whether a
 * skill fired. The class keeps no state of its own and reads only the shared enemy list from
 * CObjectDataManager and the scene's road length.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Calratec
{
	/// <summary>
	/// Stateless singleton. Every method works only on its arguments and on the singletons it
	/// queries, so the trigger methods can be called in any order.
	/// </summary>
	public class CEnemySkillInit : ISingleton<CEnemySkillInit> {
		/// <summary>
		/// 受伤前的技能
		/// </summary>
		/// <param name="enemyAction"></param>
		public bool BeforeInjuryInit(CEnemyAction enemyAction, SBattleDamage enemySkillType) {
			// A null result means no config exists for this skill type, so the method falls
			// through and returns false.
			CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
			if (enemySkill != null) {
				// Use-count gate, repeated in every trigger method. -1 means unlimited. Otherwise
				// the cap must be positive and above the current count: with AllSkillUseNum_ = 3,
				// counts 0 to 2 pass and 3 fails, and a cap of 0 never passes. No method in this
				// class changes CurSkillUseNum_.
				if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_)) {
					switch (enemyAction.SkillType_) {
					case EEnemySkillType.Shield:	//护盾
					case EEnemySkillType.HighShield:	//护盾
						// Shield needs no further condition, so it fires on every hit that passes
						// the gate.
						InitShield(enemyAction, enemyAction, enemySkill);
						return true;
					case EEnemySkillType.AttributeImmune:	//属性免疫
						// Attribute immunity applies only to tower attackers. Any other source
						// reaches the break and the method returns false.
						if (enemySkillType.FromAction is CTowerAction) {
							CTowerAction _towerAction = enemySkillType.FromAction as CTowerAction;
							if (_towerAction != null) {
								// Fires only when the tower template's attribute and the enemy
								// template's attribute have the same integer value.
								if ((int)_towerAction.Data.GetTemplete().Attribute_ == (int)enemyAction.Data_.templete_.Attribute_) {
									InitAttributeImmune(enemyAction, enemyAction, enemySkill, _towerAction);
									return true;
								}
							}
						}
						break;
					case EEnemySkillType.Dodge:	//闪避
					case EEnemySkillType.HighDodge:	//高级闪避
						// The Count check keeps the [0] index in range. The first parameter is
						// handed to CSkillDataManager.Ishappen, and dodge fires only when that
						// returns true.
						if (enemySkill.ParameterList_.Count > 0 && ISingleton<CSkillDataManager>.Instance().Ishappen(enemySkill.ParameterList_[0])) {
							InitDodge(enemyAction, enemyAction, enemySkill);
							return true;
						}
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 受伤后的技能
		/// </summary>
		/// <param name="enemyAction"></param>
		public bool AfterInjuryInit(CEnemyAction enemyAction, SBattleDamage enemySkillType) {
			CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
			if (enemySkill != null) {
				if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_)) {
					switch (enemyAction.SkillType_) {
					case EEnemySkillType.Enrage:	//愤怒
					case EEnemySkillType.HighEnrage:	//高级愤怒
						// HP threshold test. With HPMax = 1000 and ParameterList_[0] = 0.3, enrage
						// fires once HP drops below 300. It fires on every later hit too, for as
						// long as the gate allows.
						if (enemySkill.ParameterList_.Count > 0 && enemyAction.HP < enemyAction.HPMax * enemySkill.ParameterList_[0]) {
							InitEnrage(enemyAction, enemyAction, enemySkill);
							return true;	
						}
						break;
					case EEnemySkillType.Defense:	//防御
					case EEnemySkillType.HighDefense:	//高级防御
						if (enemySkill.ParameterList_.Count > 0 && enemyAction.HP < enemyAction.HPMax * enemySkill.ParameterList_[0]) {
							InitDefense(enemyAction, enemyAction, enemySkill);
							return true;
						}
						break;
					case EEnemySkillType.ScorpionVenom:	//蝎毒
						// The attacker, not the enemy, becomes the buff target here.
						// InitScorpionVenom receives FromAction as its 'to' argument.
						InitScorpionVenom(enemyAction, enemySkillType.FromAction, enemySkill);
						return true;
					case EEnemySkillType.Submerge:	//潜水
						if (enemySkill.ParameterList_.Count > 0 && enemyAction.HP < enemyAction.HPMax * enemySkill.ParameterList_[0]) {
							// Submerge reacts only to tower attackers. The tower is passed as
							// 'from' and the enemy as 'to', which is the reverse of the other
							// calls.
							var fromAction = enemySkillType.FromAction as CTowerAction;
							if (fromAction != null) {
								InitSubmerge(fromAction, enemyAction, enemySkill);
								return true;
							}
						}
						break;
					case EEnemySkillType.Teleport:	//传送
						// Teleport has no extra condition and fires after every hit that passes
						// the gate.
						InitTeleport(enemyAction, enemyAction, enemySkill);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 死前的技能
		/// </summary>
		/// <param name="enemyAction"></param>
		public bool BeforeDeadInit(CEnemyAction enemyAction, SBattleDamage enemySkillType) {
			CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
			if (enemySkill != null) {
				if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_)) {
					switch (enemyAction.SkillType_) {
					case EEnemySkillType.Kaiten:	//回天
						InitKaiten(enemyAction, enemyAction, enemySkill);
						return true;
					case EEnemySkillType.Unyielding:    //亡命
						InitUnyielding(enemyAction, enemyAction, enemySkill);
                        return true;
                     default:
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Dry-run check with the same skill cases as InDeadInit, but no buff is sent. The case
		/// lists of the two methods must be kept identical, or callers will get a true here for a
		/// skill that InDeadInit then ignores.
		/// </summary>
		public bool IsExistInDeadInit(CEnemyAction enemyAction) {
			CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
			if (enemySkill != null) {
				if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_)) {
					switch (enemyAction.SkillType_) {
					case EEnemySkillType.Metamorphosis:	//蜕变
						return true;
					case EEnemySkillType.Nirvana:	//涅槃
					case EEnemySkillType.HighNirvana:	//高级涅槃
						return true;
					case EEnemySkillType.Resurgence:	//再生
					case EEnemySkillType.HighResurgence:	//高级再生
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 死时的技能
		/// </summary>
		/// <param name="enemyAction"></param>
		public bool InDeadInit(CEnemyAction enemyAction) {
			CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
			if (enemySkill != null) {
				if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_)) {
					switch (enemyAction.SkillType_) {
					case EEnemySkillType.Metamorphosis:	//蜕变
						InitMetamorphosis(enemyAction, enemyAction, enemySkill);
						return true;
					case EEnemySkillType.Nirvana:	//涅槃
					case EEnemySkillType.HighNirvana:	//高级涅槃
						InitNirvana(enemyAction, enemyAction, enemySkill);
						return true;
					case EEnemySkillType.Resurgence:	//再生
					case EEnemySkillType.HighResurgence:	//高级再生
						InitResurgence(enemyAction, enemyAction, enemySkill);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 死后的技能
		/// </summary>
		/// <param name="enemyAction"></param>
		public bool AfterDeadInit(CEnemyAction enemyAction) {
			CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
			if (enemySkill != null) {
				if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_)) {
					switch (enemyAction.SkillType_) {
					case EEnemySkillType.Treasure:	//宝藏
					case EEnemySkillType.HighTreasure:	//高级宝藏
						InitTreasure(enemyAction, enemyAction, enemySkill);
						return true;
					case EEnemySkillType.Blessing:	//祝福
						// Blessing goes to every enemy in the shared list except the dying one. An
						// empty list still returns true.
						List<CEnemyAction> blessingList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
						for (int i = 0; i < blessingList.Count; i++) {
							if (blessingList[i] == enemyAction) {
								continue;
							}
							InitBlessing(enemyAction, blessingList[i], enemySkill);
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Halo初始化
		/// </summary>
		/// <param name="enemyAction"></param>
		public bool HaloInit(CEnemyAction enemyAction) {
			CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
			if (enemySkill != null) {
				if (enemyAction.AllSkillUseNum_ == -1 || (enemyAction.AllSkillUseNum_ > 0 && enemyAction.AllSkillUseNum_ > enemyAction.CurSkillUseNum_)) {
					switch (enemyAction.SkillType_) {
					case EEnemySkillType.Rebirth:	//重生
					case EEnemySkillType.HighRebirth:	//高级重生
						InitRebirth(enemyAction, enemyAction, enemySkill);
						return true;
					case EEnemySkillType.Cure:	//治疗
					case EEnemySkillType.HighCure:	//高级治疗
						// Unlike Blessing and the other halos, Cure does not skip the carrier, so
						// the healer heals itself as well. InitCure picks a different prefab for
						// that case.
						List<CEnemyAction> cureList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
						for (int i = 0; i < cureList.Count; i++) {
							InitCure(enemyAction, cureList[i], enemySkill);
						}
						return true;
					case EEnemySkillType.Armor:	//护甲
					case EEnemySkillType.HighArmor:	//高级护甲
						InitArmor(enemyAction, enemyAction, enemySkill);
						return true;
					case EEnemySkillType.Bully:	//欺凌
						InitBully(enemyAction, enemyAction, enemySkill);
						return true;
					case EEnemySkillType.GreatLordFate:	//大领主的命运
						// GreatLordFate and WarDrum both skip the carrier itself and buff every
						// other enemy present at this moment.
						List<CEnemyAction> greatLordFateList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
						for (int i = 0; i < greatLordFateList.Count; i++) {
							if (greatLordFateList[i] == enemyAction) {
								continue;
							}
							InitGreatLordFate(enemyAction, greatLordFateList[i], enemySkill);
						}
						return true;
					case EEnemySkillType.WarDrum:	//战鼓
						List<CEnemyAction> warDrumList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
						for (int i = 0; i < warDrumList.Count; i++) {
							if (warDrumList[i] == enemyAction) {
								continue;
							}
							InitWarDrum(enemyAction, warDrumList[i], enemySkill);
						}
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gives one enemy the halo carried by another enemy in the shared list. The scan stops at
		/// the first GreatLordFate or WarDrum carrier, so at most one halo is applied even when
		/// several carriers exist. It skips the use-count gate.
		/// </summary>
		public bool FindHalo(CEnemyAction enemyAction) {
			List<CEnemyAction> enemyActionList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
			for (int i = 0; i < enemyActionList.Count; i++) {
				CEnemySkillData enemySkill = GetCEnemySkillData(enemyActionList[i].SkillType_);
				if (enemySkill != null) {
					// GreatLordFate is tested before WarDrum for each list entry. The list order
					// decides which halo wins when both types are present.
					if (enemyActionList[i].SkillType_ == EEnemySkillType.GreatLordFate) {	//大领主的命运
						InitGreatLordFate(enemyActionList[i], enemyAction, enemySkill);
						return true;
					} else if (enemyActionList[i].SkillType_ == EEnemySkillType.WarDrum) {	//战鼓
						InitWarDrum(enemyActionList[i], enemyAction, enemySkill);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Called for an enemy whose halo may stop. Removal is broadcast only when no other enemy
		/// in the list carries exactly the same SkillType_. For example, with two WarDrum carriers,
		/// losing one sends nothing, while losing the last one sends a delete to every other enemy.
		/// </summary>
		public void CheckHalo(CEnemyAction enemyAction) {
			if (IsExistHalo(enemyAction.SkillType_)) {
				bool isOtherHalo = false;
				List<CEnemyAction> enemyActionList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
				for (int i = 0; i < enemyActionList.Count; i++) {
					// The comparison is by exact enum value, so a Cure carrier and a HighCure
					// carrier do not cover for each other.
					if (enemyActionList[i] != enemyAction && enemyActionList[i].SkillType_ == enemyAction.SkillType_) {
						isOtherHalo = true;
						break;
					}
				}
				if (!isOtherHalo) {
					for (int i = 0; i < enemyActionList.Count; i++) {
						if (enemyActionList[i] != enemyAction) {
							Messenger.Broadcast<EEnemySkillType, CEnemyAction>(EEnemyEventType.EN_ENEMY_DELETE_HALOSKILL, enemyAction.SkillType_, enemyActionList[i]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Lists the skill types treated as halos by CheckHalo. A new halo skill must be added
		/// here, or its buff will not be removed from other enemies.
		/// </summary>
		private bool IsExistHalo(EEnemySkillType skillType) {
			switch (skillType) {
				case EEnemySkillType.GreatLordFate : //大领主的命运
				case EEnemySkillType.WarDrum :	//战鼓
				case EEnemySkillType.Cure:	//治疗
				case EEnemySkillType.HighCure:	//高级治疗
					return true;
				default:
					break;
			}
			return false;
		}

		/// <summary>
		/// 传送
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		private void InitTeleport(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Normal;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.TeleportForward;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage.Buff.BuffValue_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
			}
			battleDamage.Buff.ContinueTime_ = -1;
			battleDamage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
			battleDamage.Buff.OnceTime_ = 1.0f;
			battleDamage.Buff.isRotate_ = true;
			battleDamage.Buff.Angle = new Vector3(0f, 180f, 0f);
			// EnemyBuff_ is the skill's config ID cast back to the enum. This holds because
			// GetCEnemySkillData looks configs up by the enum's integer value.
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 蜕变
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		private void InitMetamorphosis(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Normal;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.Resurrection;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			battleDamage.Buff.ContinueTime_ = -1;
			battleDamage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
			battleDamage.Buff.OnceTime_ = 1.0f;
            battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
			battleDamage.Buff.NextBuffData_ = new CBuffData();
			battleDamage.Buff.NextBuffData_.Type_ = EBuffType.Normal;
			battleDamage.Buff.NextBuffData_.BCKind_ = EBuffContinueKind.TeleportStart;
			battleDamage.Buff.NextBuffData_.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.NextBuffData_.IsRate_ = false;
			battleDamage.Buff.NextBuffData_.ContinueTime_ = -1;
            battleDamage.Buff.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
			battleDamage.Buff.NextBuffData_.NextBuffData_ = new CBuffData();
			battleDamage.Buff.NextBuffData_.NextBuffData_.Type_ = EBuffType.Normal;
			battleDamage.Buff.NextBuffData_.NextBuffData_.BCKind_ = EBuffContinueKind.LifeInc;
			battleDamage.Buff.NextBuffData_.NextBuffData_.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.NextBuffData_.NextBuffData_.IsRate_ = false;
			// The heal amount equals the target's HPMax. If the target is not a CEnemyAction,
			// BuffValue_ keeps its default.
			CEnemyAction _enemyAction = to as CEnemyAction;
			if (_enemyAction != null) {
				battleDamage.Buff.NextBuffData_.NextBuffData_.BuffValue_ = _enemyAction.HPMax;
			}
			battleDamage.Buff.NextBuffData_.NextBuffData_.ContinueTime_ = -1;
			battleDamage.Buff.NextBuffData_.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
			battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_ = new CBuffData();
			battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.Type_ = EBuffType.Continue;
			battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedInc;
			battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.IsRate_ = true;
			// The speed rate comes from the first parameter. With no parameters Rate_ keeps its
			// default while IsRate_ is still true.
			if (EnemySkill.ParameterList_.Count > 0) {
				battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.Rate_ = EnemySkill.ParameterList_[0];
			}
			battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.ContinueTime_ = 0f;
			battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.NextBuffData_.NextBuffData_.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 宝藏
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		private void InitTreasure(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Normal;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.AddGold;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 0) {
				battleDamage.Buff.BuffValue_ = EnemySkill.ParameterList_[0];
			}
			battleDamage.Buff.ContinueTime_ = -1;
			battleDamage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
			battleDamage.Buff.Offset = new Vector3(0f, 1f, 0f);
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 涅槃
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		private void InitNirvana(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Normal;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.Resurrection;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			battleDamage.Buff.ContinueTime_ = -1;
			battleDamage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
			battleDamage.Buff.OnceTime_ = 1.0f;
            battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
			battleDamage.Buff.NextBuffData_ = new CBuffData();
			battleDamage.Buff.NextBuffData_.Type_ = EBuffType.Normal;
			battleDamage.Buff.NextBuffData_.BCKind_ = EBuffContinueKind.LifeInc;
			battleDamage.Buff.NextBuffData_.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.NextBuffData_.IsRate_ = true;
			if (EnemySkill.ParameterList_.Count > 0) {
				battleDamage.Buff.NextBuffData_.Rate_ = EnemySkill.ParameterList_[0];
			}
			battleDamage.Buff.NextBuffData_.ContinueTime_ = -1;	//增加的持续时间
			battleDamage.Buff.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 复活
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		private void InitResurgence(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.Resurrection;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 0) {
				battleDamage.Buff.ContinueTime_ = EnemySkill.ParameterList_[0];
			}
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
			battleDamage.Buff.NextBuffData_ = new CBuffData();
			battleDamage.Buff.NextBuffData_.Type_ = EBuffType.Normal;
			battleDamage.Buff.NextBuffData_.BCKind_ = EBuffContinueKind.LifeInc;
			battleDamage.Buff.NextBuffData_.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.NextBuffData_.IsRate_ = true;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage.Buff.NextBuffData_.Rate_ = EnemySkill.ParameterList_[1];
			}
			battleDamage.Buff.NextBuffData_.ContinueTime_ = -1;
			battleDamage.Buff.NextBuffData_.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
			battleDamage.Buff.NextBuffData_.OnceTime_ = 1.0f;
			battleDamage.Buff.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 重生
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		private void InitRebirth(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.LifeInc;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = true;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage.Buff.Rate_ = EnemySkill.ParameterList_[1];
				// In limited-time scenes the heal rate is scaled to 40 percent: 0.05 becomes 0.02.
				if (ISingleton<CGameSceneControl>.instance.SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME) {
					battleDamage.Buff.Rate_ *= 0.4f;
				}
			}
			battleDamage.Buff.ContinueTime_ = 0f;
			// This index has no Count check, so the skill config must provide at least one
			// parameter or this line throws.
			battleDamage.Buff.IntervalTime_ = EnemySkill.ParameterList_[0];
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 治疗
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		private void InitCure(CEnemyAction from, CEnemyAction to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.LifeInc;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = true;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage.Buff.Rate_ = EnemySkill.ParameterList_[1];
				if (ISingleton<CGameSceneControl>.instance.SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME) {
					battleDamage.Buff.Rate_ *= 0.4f;
				}
			}
			battleDamage.Buff.ContinueTime_ = 0f;
			battleDamage.Buff.IntervalTime_ = EnemySkill.ParameterList_[0];
			// The healer shows the continuous prefab on itself, while healed allies show the hit
			// prefab instead.
			if (from == to) {
				battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			} else {
				battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillHitPrefab_;
			}
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 闪避
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitDodge(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Normal;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.None;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			battleDamage.Buff.ContinueTime_ = -1;
			battleDamage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 增加移动速度
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitEnrage(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.SpeedInc;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = true;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage.Buff.Rate_ = EnemySkill.ParameterList_[1];
			}
			battleDamage.Buff.ContinueTime_ = 0;
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.Offset = new Vector3(0f, 1f, 0f);
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 减少受到的伤害
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitDefense(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.DamageDec;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = true;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage.Buff.Rate_ = EnemySkill.ParameterList_[1];
			}
			battleDamage.Buff.ContinueTime_ = 0;
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 护盾
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitShield(CEnemyAction from, CEnemyAction to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Normal;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.None;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			battleDamage.Buff.ContinueTime_ = -1;
			battleDamage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_;
			battleDamage.Buff.OnceTime_ = 1.0f;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 坚硬
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitArmor(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.DamageDec;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 0) {
				battleDamage.Buff.BuffValue_ = EnemySkill.ParameterList_[0];
			}
			battleDamage.Buff.ContinueTime_ = 0;
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 欺凌
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitBully(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.DamageInc;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 0) {
				battleDamage.Buff.BuffValue_ = EnemySkill.ParameterList_[0];
			}
			battleDamage.Buff.ContinueTime_ = 0;
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 属性免疫
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitAttributeImmune(CEnemyAction from, CEnemyAction to, CEnemySkillData EnemySkill, CObject fromHurt) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.FromAction_ = fromHurt;
			battleDamage.Buff.Type_ = EBuffType.Normal;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.None;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			battleDamage.Buff.ContinueTime_ = -1;
			// The prefab name gets "_" plus the enemy's own attribute appended. BeforeInjuryInit
			// calls this only when that attribute equals the tower's, so the suffix also matches
			// the attacker.
			battleDamage.Buff.SkillHitPrefab_ = EnemySkill.SkillHitPrefab_ + "_" + from.Data_.templete_.Attribute_; //后缀是攻击他们的对象属性
			battleDamage.Buff.OnceTime_ = 1.0f;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 回天
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitKaiten(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage1 = new SBattleDamage();
			battleDamage1.FromAction = from;
			battleDamage1.ToAction = to;
			battleDamage1.Buff = new CBuffData();
			battleDamage1.Buff.Type_ = EBuffType.Continue;
			battleDamage1.Buff.BCKind_ = EBuffContinueKind.SpeedStop_2;
			battleDamage1.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage1.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage1.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
				battleDamage1.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
				battleDamage1.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
				SBattleDamage battleDamage2 = new SBattleDamage();
				battleDamage2.FromAction = from;
				battleDamage2.ToAction = to;
				battleDamage2.Buff = new CBuffData();
				battleDamage2.Buff.Type_ = EBuffType.Continue;
				battleDamage2.Buff.BCKind_ = EBuffContinueKind.DamageToLife;
				battleDamage2.Buff.RangeType_ = EBuffRangeType.Single;
				battleDamage2.Buff.IsRate_ = false;
				if (EnemySkill.ParameterList_.Count > 1) {
					battleDamage2.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
				}
				battleDamage2.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
                Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage1);
                Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage2);
			}
		}

		/// <summary>
		/// 蝎毒
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitScorpionVenom(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.DestroyTower;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 0) {
				battleDamage.Buff.ContinueTime_ = EnemySkill.ParameterList_[0];
			}
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_TO_TOWER_BUFF, battleDamage);
		}

		/// <summary>
		/// 潜水
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitSubmerge(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.SpeedStop_2;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 3) {
				battleDamage.Buff.ContinueTime_ = EnemySkill.ParameterList_[1];
			}
			battleDamage.Buff.NextBuffData_ = new CBuffData();
			battleDamage.Buff.NextBuffData_.Type_ = EBuffType.Continue;
			battleDamage.Buff.NextBuffData_.BCKind_ = EBuffContinueKind.Hide;
			battleDamage.Buff.NextBuffData_.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.NextBuffData_.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 3) {
				battleDamage.Buff.NextBuffData_.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[2] + EnemySkill.ParameterList_[3];
			}
			battleDamage.Buff.NextBuffData_.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 亡命
		/// </summary>
		/// <param name="from">From.</param>
		/// <param name="to">To.</param>
		/// <param name="EnemySkill">Enemy skill.</param>
		private void InitUnyielding(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.Undead;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
			}
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 大领主的命运
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitGreatLordFate(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.Undead;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			battleDamage.Buff.ContinueTime_ = 0;
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 祝福
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitBlessing(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.Invincible;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = false;
			if (EnemySkill.ParameterList_.Count > 1) {
				battleDamage.Buff.ContinueTime_ = ISingleton<CGameSceneControl>.Instance().iRoadLength * EnemySkill.ParameterList_[0] + EnemySkill.ParameterList_[1];
			}
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// 战鼓
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <param name="EnemySkill"></param>
		private void InitWarDrum(CObject from, CObject to, CEnemySkillData EnemySkill) {
			SBattleDamage battleDamage = new SBattleDamage();
			battleDamage.FromAction = from;
			battleDamage.ToAction = to;
			battleDamage.Buff = new CBuffData();
			battleDamage.Buff.Type_ = EBuffType.Continue;
			battleDamage.Buff.BCKind_ = EBuffContinueKind.SpeedInc;
			battleDamage.Buff.RangeType_ = EBuffRangeType.Single;
			battleDamage.Buff.IsRate_ = true;
			if (EnemySkill.ParameterList_.Count > 0) {
				battleDamage.Buff.Rate_ = EnemySkill.ParameterList_[0];
			}
			battleDamage.Buff.ContinueTime_ = 0f;
			battleDamage.Buff.SkillContiPrefab_ = EnemySkill.SkillContiPrefab_;
			battleDamage.Buff.SkillAttackPrefab_ = EnemySkill.SkillAttackPrefab_;
			battleDamage.Buff.EnemyBuff_ = (EEnemySkillType)EnemySkill.ID_;
            OnPlaySkillAttackBuff(battleDamage);
            Messenger.Broadcast<SBattleDamage>(EEnemyEventType.EN_ENEMY_SKILL_BUFF, battleDamage);
		}

		/// <summary>
		/// Skill config is keyed by the enum's integer value, so every EEnemySkillType case used in
		/// this class needs a config item with that ID.
		/// </summary>
		public CEnemySkillData GetCEnemySkillData(EEnemySkillType enemySkillType) {
			return ISingleton<CEnemySkillConfig>.Instance().GetEnemySkillByItemID((int)enemySkillType);
		}

		/// <summary>
		/// Reapplies the Cure halo from one healer to every enemy in the list, including itself. It
		/// skips the use-count gate, so it can fire even when HaloInit would refuse.
		/// </summary>
		public void CheckCureOtherEnemy(CEnemyAction enemyAction) {
			if (enemyAction.SkillType_ == EEnemySkillType.Cure || enemyAction.SkillType_ == EEnemySkillType.HighCure) {
				CEnemySkillData enemySkill = GetCEnemySkillData(enemyAction.SkillType_);
				if (enemySkill != null) {
					List<CEnemyAction> cureList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
					for (int i = 0; i < cureList.Count; i++) {
						InitCure(enemyAction, cureList[i], enemySkill);
					}
				}
			}
		}

		/// <summary>
		/// Tells the UI which skill the carrier used, then plays the carrier's attack effect.
		/// ExistEffect_ ensures the effect is created only once per carrier, so applying WarDrum to
		/// many enemies does not stack copies.
		/// </summary>
		private void OnPlaySkillAttackBuff(SBattleDamage battleDamage) {
            Messenger.Broadcast<EEnemySkillType, CObject>(EEnemyEventType.EN_ENEMY_SKILL_TO_UI, battleDamage.Buff.EnemyBuff_, battleDamage.FromAction);
			if (battleDamage != null && !battleDamage.FromAction.ExistEffect_.isExist(battleDamage.Buff.SkillAttackPrefab_)) {
				CBuffAction skillAttackBuff = new CBuffAction(battleDamage.Buff.SkillAttackPrefab_, battleDamage.Buff, battleDamage.FromAction.Obj, battleDamage.Buff.Offset, battleDamage.Buff.Angle);
				battleDamage.FromAction.ExistEffect_.AddEffect(battleDamage.Buff.SkillAttackPrefab_);
			}
		}
	}
}
