/*
 * Drives one defensive tower. It keeps lists of enemies and of nature or fortress objects that
 * enter its trigger volume, picks an aim target, turns the model toward it and runs timed attacks
 * through an attack-rule object. Update runs a per-frame state machine over TowerStatusType.
 * Animation-completion callbacks from the CAction component, collider callbacks and Messenger
 * events change the target and status from outside that loop. DownloadCompleteHandleEvent must run
 * once the model exists, because it adds the CAction component that the state machine calls and
 * builds the trigger volume; upgrades rebuild the model at the next level.
 */
using System;
using UnityEngine;

namespace Calratec
{
	public class CTowerAction : CObject, BoxColliderInterface, ResourceDownLoadInterface
	{
		/// <summary>
		/// States dispatched by TowerStatusUpdate. The usual cycle is IDLE, AIM, READY_ATTACK,
		/// ATTACKING, then FINISH_ATTTACK back to IDLE. After a normal attack the tower returns to
		/// READY_ATTACK instead while its target remains.
		/// </summary>
		public enum TowerStatusType
		{
			IDLE = 0,
			AIM,
			READY_ATTACK,
			CHECK_ATTACK_STATY,
			ATTACKING,
			FINISH_ATTTACK,
			DISABLE_ATTACK_BUFF
		}

		public CTowerData BaseData;

		/// <summary>
		/// Result of BaseData.TowerClone(); InitData and the Get* stat methods read the template
		/// through it.
		/// </summary>
		public CTowerData Data;

		public int StatusIndex;

		/// <summary>
		/// Parent for the tower model, taken from the scene object named TowerRoot; it stays null
		/// if none exists.
		/// </summary>
		public Transform Root_;

		/// <summary>
		/// Attack rule the tower delegates to. While it is null, READY_ATTACK never starts an
		/// attack and ATTACKING never deals damage.
		/// </summary>
		public AttackRuleInterface AttackInterface_;

		public Quaternion CurRotation_;

		/// <summary>
		/// Target captured when an attack starts, while AimTarget may change or clear during the
		/// attack.
		/// </summary>
		public GameObject attackTarget;

		public GameObject AimTarget;

		/// <summary>
		/// TowerRotateCheck turns the tower only while this and AimTarget are set; otherwise it
		/// moves straight to READY_ATTACK.
		/// </summary>
		public bool isStartAim;

		/// <summary>
		/// Angle between the probe's facing and the target direction, recorded on the first aiming
		/// frame.
		/// </summary>
		private float lastAngle;

		/// <summary>
		/// Invisible probe that copies the model's transform and turns one step, so the tower
		/// learns whether turning by towerRotateSpeed brings it closer before the real model turns.
		/// </summary>
		private GameObject ImitationObj;

		public GameObject TowerBox_;

		/// <summary>
		/// True on the first aiming frame, when the probe is synced to the model.
		/// </summary>
		public bool recordLast;

		private int lastFrameCount;

		/// <summary>
		/// Degrees per frame about Y. Its sign is the turn direction, ImitationRotateCheck flips
		/// it, and it is not reset between targets.
		/// </summary>
		private float towerRotateSpeed = 15f;

		/// <summary>
		/// While true, aiming turns the probe; once false, TowerRotate turns the real model.
		/// </summary>
		private bool ischeck = true;

		/// <summary>
		/// Frames to wait after syncing the probe before comparing angles.
		/// </summary>
		private int checkIntervalTime = 1;

		public int attackCount;

		/// <summary>
		/// Time the last attack completed; TowerReadyAttack waits intervalTime after it.
		/// </summary>
		private float lastAttackTime;

		public int Level_;

		public int Price_;

		public GameObject BulletRoot;

		public CAction towerAction_;

		public CTowerSkillManager TowerSkillManager_;

		public int AttackValue;

		public CAttackList AttackList = new CAttackList();

		public CAttackNatureList AttackNatureList = new CAttackNatureList();

		public CTowerParts parts;

		/// <summary>
		/// Set when the aim target leaves range during a normal attack, so the target is dropped
		/// when that attack's animation completes instead of mid-attack.
		/// </summary>
		private bool ISNextTowerStatuIdle;

		public float AttackRange_ = 3f;

		public float intervalTime = 1f;

		public float attackHz = 1f;

		/// <summary>
		/// Hits dealt in the current attack. TowerAttackingUpdate deals up to
		/// AttackMaxCountAttactOnece of them, spaced AttackIntervalTimeAttactOnece seconds apart.
		/// </summary>
		public int AttackCountAttactOnece;

		public int AttackMaxCountAttactOnece = 1;

		public float AttackIntervalTimeAttactOnece;

		private float LastAttackTimeAttactOnece;

		public TowerStatusType towerStatus = TowerStatusType.IDLE;

		/// <summary>
		/// Seconds after StartAttackTime_ before the first hit may land.
		/// </summary>
		private float AttackingDelayTime_;

		private float StartAttackTime_;

		/// <summary>
		/// Set once all hits of the current attack are dealt; StartAttack and StartSkill reset it.
		/// </summary>
		private bool bIsAttackDamageComplete_;

		/// <summary>
		/// True while the current attack is a skill. Completion then comes only from
		/// OnCompleteSkill1, and DisableAttackBuff does not pause the damage.
		/// </summary>
		public bool bIsSkillAttack_;

		public bool bIsAttackStrike;

		/// <summary>
		/// When set, the IDLE, AIM, READY_ATTACK and non-skill ATTACKING steps are skipped,
		/// freezing the tower in its current state.
		/// </summary>
		public bool DisableAttackBuff;

		/// <summary>
		/// Subscribes to selection, deletion and kill events first; Destroy removes the same six
		/// listeners. Price and skin come from the template for levels 1 to 3, with level 3 priced
		/// at 0, and any other level leaves both unset. InitData fills AttackRange_, which
		/// DownloadCompleteHandleEvent later uses to size the trigger volume.
		/// </summary>
		public CTowerAction(CTowerData data, Vector3 position, int level = 1, int type = 2)
		{
			Messenger.AddListener<GameObject>(SelectedNatureEvent, ESystemEventType.EN_SELECTED_EVENT_NATURE);
			Messenger.AddListener<GameObject>(SelectedEnemyEvent, ESystemEventType.EN_SELECTED_EVENT_ENEMY);
			Messenger.AddListener<CObject>(DeleteEnemyFromList, EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER);
			Messenger.AddListener<CObject>(DeleteEnemyFromList, EBossEventType.EN_BOSS_DELETE_ACTION);
			Messenger.AddListener<CObject>(DeleteNatureFromList, ENatureEventType.EN_NATURE_DELETE_ACTION);
			Messenger.AddListener<CTowerAction, int>(OnTowerKillEnemy, ETowerEventType.EN_TOWER_KILL_ENEMY);
			Interface_ = this;
			GameObject gameObject = GameObject.Find("TowerRoot");
			if (gameObject != null)
			{
				Root_ = gameObject.transform;
			}
			BaseData = data;
			Data = BaseData.TowerClone();
			ResourceName = data.GetTemplete().PrefabName_;
			initPosition = position;
			DownloadType = type;
			towerStatus = TowerStatusType.IDLE;
			Level_ = level;
			switch (Level_)
			{
			case 1:
				Price_ = (int)data.GetTemplete().CreatPrice_1_;
				SkinName = data.GetTemplete().SkinName_1_;
				break;
			case 2:
				Price_ = (int)data.GetTemplete().CreatPrice_2_;
				SkinName = data.GetTemplete().SkinName_2_;
				break;
			case 3:
				Price_ = 0;
				SkinName = data.GetTemplete().SkinName_3_;
				break;
			}
			InitData();
			InitObj();
		}

		/// <summary>
		/// Called at the end of DownloadCompleteHandleEvent. If the model has no CTowerParts, parts
		/// stays null and the effect methods do nothing.
		/// </summary>
		public virtual void Start()
		{
			parts = Obj.GetComponent<CTowerParts>();
		}

		/// <summary>
		/// Player-selected targets are checked every frame except during an attack, so a selection
		/// cannot cut into an attack in progress. The state machine then runs one step.
		/// </summary>
		public override void Update()
		{
			if (towerStatus != TowerStatusType.ATTACKING)
			{
				OperationSelecteTargetCheck();
			}
			TowerStatusUpdate();
		}

		/// <summary>
		/// Cleanup runs only while Obj exists. With Obj null, the listeners stay registered and the
		/// manager keeps this action.
		/// </summary>
		public override void Destroy()
		{
			if (Obj != null)
			{
				Messenger.RemoveListener<GameObject>(SelectedNatureEvent, ESystemEventType.EN_SELECTED_EVENT_NATURE);
				Messenger.RemoveListener<GameObject>(SelectedEnemyEvent, ESystemEventType.EN_SELECTED_EVENT_ENEMY);
				Messenger.RemoveListener<CObject>(DeleteEnemyFromList, EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER);
				Messenger.RemoveListener<CObject>(DeleteEnemyFromList, EBossEventType.EN_BOSS_DELETE_ACTION);
				Messenger.RemoveListener<CObject>(DeleteNatureFromList, ENatureEventType.EN_NATURE_DELETE_ACTION);
				Messenger.RemoveListener<CTowerAction, int>(OnTowerKillEnemy, ETowerEventType.EN_TOWER_KILL_ENEMY);
				UnityEngine.Object.Destroy(Obj);
				UnityEngine.Object.Destroy(ImitationObj);
				UnityEngine.Object.Destroy(TowerBox_);
				ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
			}
		}

		/// <summary>
		/// Skill animations end here. The target is not kept, so the tower passes through
		/// FINISH_ATTTACK back to IDLE and picks a new one.
		/// </summary>
		public virtual void OnCompleteSkill1()
		{
			towerStatus = TowerStatusType.FINISH_ATTTACK;
		}

		/// <summary>
		/// Completion of a normal attack; skill attacks are ignored so only OnCompleteSkill1 ends
		/// them. A target that left range mid-attack is dropped now. A remaining target sends the
		/// tower to READY_ATTACK, where the cooldown from lastAttackTime gates the next attack.
		/// </summary>
		public virtual void OnCompleteAttack()
		{
			if (towerStatus == TowerStatusType.ATTACKING && bIsSkillAttack_)
			{
				return;
			}
			if (ISNextTowerStatuIdle)
			{
				Logger.i("目标丢失  " + AimTarget);
				AimTarget = null;
				towerStatus = TowerStatusType.FINISH_ATTTACK;
				ISNextTowerStatuIdle = false;
			}
			if (AimTarget != null)
			{
				towerStatus = TowerStatusType.READY_ATTACK;
				towerAction_.OnIdle(1f);
			}
			else
			{
				towerStatus = TowerStatusType.FINISH_ATTTACK;
			}
			lastAttackTime = Time.time;
		}

		/// <summary>
		/// Same flow as OnCompleteAttack, reached through the strike variant of the attack
		/// animation.
		/// </summary>
		public virtual void OnCompleteAttackStrike()
		{
			if (towerStatus == TowerStatusType.ATTACKING && bIsSkillAttack_)
			{
				return;
			}
			if (ISNextTowerStatuIdle)
			{
				Logger.i("目标丢失  " + AimTarget);
				AimTarget = null;
				towerStatus = TowerStatusType.FINISH_ATTTACK;
				ISNextTowerStatuIdle = false;
			}
			if (AimTarget != null)
			{
				towerStatus = TowerStatusType.READY_ATTACK;
				towerAction_.OnIdle(1f);
			}
			else
			{
				towerStatus = TowerStatusType.FINISH_ATTTACK;
			}
			lastAttackTime = Time.time;
		}

		/// <summary>
		/// Trigger-volume entry. Enemy-tagged objects join AttackList, Nature and fortress objects
		/// join AttackNatureList, and other tags are ignored.
		/// </summary>
		public void BoxEnterCollider(GameObject collider)
		{
			if (collider.tag.Equals("Enemy"))
			{
				AttackList.AddAttackObj(collider);
				Logger.i("目标进入 " + collider.name);
			}
			else if (collider.tag.Equals("Nature") || collider.tag.Equals("fortress"))
			{
				AttackNatureList.AddAttackObj(collider);
				Logger.i("目标进入 " + collider.name);
			}
		}

		public void BoxStayCollider(GameObject colloder)
		{
		}

		/// <summary>
		/// Only Enemy exits are handled; in this class nature and fortress entries leave
		/// AttackNatureList only through DeleteNatureFromList.
		/// </summary>
		public void BoxExitCollider(GameObject collider)
		{
			if (collider.tag.Equals("Enemy"))
			{
				if (AimTarget != null && collider.Equals(AimTarget))
				{
					// During an attack the animation is left to finish, and the flag makes
					// OnCompleteAttack drop the target. Skill attacks set nothing, since
					// OnCompleteAttack ignores them.
					if (towerStatus == TowerStatusType.ATTACKING)
					{
						if (!bIsSkillAttack_)
						{
							ISNextTowerStatuIdle = true;
						}
					}
					else
					{
						AimTarget = null;
						Logger.i("目标丢失  " + collider.name);
						towerStatus = TowerStatusType.IDLE;
					}
				}
				AttackList.RemoveAttackObj(collider);
			}
		}

		/// <summary>
		/// Recomputes stats for the level. The attack multiplier is (100 + crystal bonus)/100 plus
		/// (star - 1) times AttackStarHurt_. A bonus of 20, star 3 and AttackStarHurt_ 0.1 give 1.2
		/// + 0.2 = 1.4, turning base power 50 into 70. The bonus is looked up by Attribute_ minus
		/// one, and the result is truncated to int.
		/// </summary>
		public void InitData()
		{
			intervalTime = GetAttackInterval();
			attackHz = GetAttackHz();
			AttackRange_ = GetAttackRange();
			int propertyAdd = CGameData.Instance().GetCrystalData().GetPropertyAdd((int)Data.GetTemplete().Attribute_ - 1);
			AttackValue = GetAttackValue();
			float num = (float)(100 + propertyAdd) / 100f + (float)(CGameData.Instance().GetTowerData(Data.templeteID).TowerStar - 1) * Data.GetTemplete().AttackStarHurt_;
			AttackValue = (int)((float)AttackValue * num);
			bIsAttackStrike = false;
			DisableAttackBuff = false;
		}

		/// <summary>
		/// Levels outside 1 to 3 give range 0, while the interval and rate getters fall back to the
		/// level-1 values.
		/// </summary>
		public float GetAttackRange()
		{
			float result = 0f;
			switch (Level_)
			{
			case 1:
				result = Data.GetTemplete().AtkRange_0_;
				break;
			case 2:
				result = Data.GetTemplete().AtkRange_1_;
				break;
			case 3:
				result = Data.GetTemplete().AtkRange_2_;
				break;
			}
			return result;
		}

		/// <summary>
		/// Template power for levels 1 to 3, truncated to int; any other level gives 0.
		/// </summary>
		public int GetAttackValue()
		{
			if (Level_ == 1)
			{
				return (int)Data.GetTemplete().AtkPower_0_;
			}
			if (Level_ == 2)
			{
				return (int)Data.GetTemplete().AtkPower_1_;
			}
			if (Level_ == 3)
			{
				return (int)Data.GetTemplete().AtkPower_2_;
			}
			return 0;
		}

		public float GetAttackInterval()
		{
			float result = 0f;
			switch (Level_)
			{
			case 1:
				result = Data.GetTemplete().AttackInterval_0_;
				break;
			case 2:
				result = Data.GetTemplete().AttackInterval_1_;
				break;
			case 3:
				result = Data.GetTemplete().AttackInterval_2_;
				break;
			default:
				result = Data.GetTemplete().AttackInterval_0_;
				break;
			}
			return result;
		}

		public float GetAttackHz()
		{
			float result = 0f;
			switch (Level_)
			{
			case 1:
				result = Data.GetTemplete().AttackHz_0_;
				break;
			case 2:
				result = Data.GetTemplete().AttackHz_1_;
				break;
			case 3:
				result = Data.GetTemplete().AttackHz_2_;
				break;
			default:
				result = Data.GetTemplete().AttackHz_0_;
				break;
			}
			return result;
		}

		/// <summary>
		/// Runs once the model is loaded. It wires the CAction animation callbacks to the
		/// completion handlers and adds the skill manager. It then builds the probe and the trigger
		/// volume as siblings of the model under Root_ and calls Start.
		/// </summary>
		public void DownloadCompleteHandleEvent()
		{
			BulletRoot = Obj.transform.Find("BulletRoot").gameObject;
			switch (Level_)
			{
			case 1:
				Obj.transform.localScale = new Vector3(Data.GetTemplete().ModelZoom_0_, Data.GetTemplete().ModelZoom_0_, Data.GetTemplete().ModelZoom_0_);
				break;
			case 2:
				Obj.transform.localScale = new Vector3(Data.GetTemplete().ModelZoom_1_, Data.GetTemplete().ModelZoom_1_, Data.GetTemplete().ModelZoom_1_);
				break;
			case 3:
				Obj.transform.localScale = new Vector3(Data.GetTemplete().ModelZoom_2_, Data.GetTemplete().ModelZoom_2_, Data.GetTemplete().ModelZoom_2_);
				break;
			}
			Obj.transform.parent = Root_;
			towerAction_ = Obj.AddComponent<CAction>();
			TowerSkillManager_ = Obj.AddComponent<CTowerSkillManager>();
			TowerSkillManager_.towerAction = this;
			towerAction_.OnSkill1Delegete_ += new OnCompleteStatusHandleEvent(OnCompleteSkill1);
			towerAction_.OnAttackDelegete_ += new OnCompleteStatusHandleEvent(OnCompleteAttack);
			towerAction_.OnAttackStrikeDelegete_ += new OnCompleteStatusHandleEvent(OnCompleteAttackStrike);
			ImitationObj = new GameObject();
			ImitationObj.transform.parent = Obj.transform.parent;
			ImitationObj.name = Obj.name + "_ImitationObj";
			// The trigger volume sits 0.3 units ahead of the model along world Z and copies its
			// rotation.
			TowerBox_ = new GameObject("TowerBoxcollder");
			TowerBox_.transform.parent = Obj.transform.parent;
			TowerBox_.transform.position = Obj.transform.position + new Vector3(0f, 0f, 0.3f);
			TowerBox_.transform.rotation = Obj.transform.rotation;
			CBoxCollider cBoxCollider = TowerBox_.AddComponent<CBoxCollider>();
			cBoxCollider.Interface_ = this;
			// The capsule scales with AttackRange_ and lies along its local Z axis (direction 2).
			// A range of 3 gives radius 5.7 and height 15.42. As a trigger it reports overlaps
			// without blocking movement.
			if (TowerBox_.GetComponent<Collider>() == null)
			{
				CapsuleCollider capsuleCollider = TowerBox_.AddComponent<CapsuleCollider>();
				capsuleCollider.radius = 1.9f * AttackRange_;
				capsuleCollider.height = 5.14f * AttackRange_;
				capsuleCollider.direction = 2;
				capsuleCollider.isTrigger = true;
			}
			// Unity raises trigger events only when a Rigidbody is involved. Making it kinematic
			// keeps physics from moving the volume.
			if (TowerBox_.GetComponent<Rigidbody>() == null)
			{
				Rigidbody rigidbody = TowerBox_.AddComponent<Rigidbody>();
				rigidbody.isKinematic = true;
			}
			TowerBox_.transform.Rotate(new Vector3(0f, 360f, 0f));
			Start();
		}

		/// <summary>
		/// Moves level 1 to 2 or 2 to 3. It destroys the model, probe and trigger volume, then
		/// rebuilds with the next skin while keeping the model's rotation. The lines after InitObj
		/// dereference Obj, so they rely on InitObj assigning it before returning. At level 3
		/// nothing changes but the effect still plays, and target lists and AimTarget are kept.
		/// </summary>
		public void OnUpgradeTower()
		{
			if (Level_ == 1)
			{
				Level_++;
				Price_ = (int)Data.GetTemplete().CreatPrice_2_;
				towerStatus = TowerStatusType.IDLE;
				if (Obj != null)
				{
					CurRotation_ = Obj.transform.localRotation;
					UnityEngine.Object.Destroy(Obj);
				}
				if (ImitationObj != null)
				{
					UnityEngine.Object.Destroy(ImitationObj);
				}
				if (TowerBox_ != null)
				{
					UnityEngine.Object.Destroy(TowerBox_);
				}
				ImitationObj = null;
				TowerBox_ = null;
				Obj = null;
				SkinName = Data.GetTemplete().SkinName_2_;
				InitObj();
				Obj.transform.localScale = new Vector3(Data.GetTemplete().ModelZoom_1_, Data.GetTemplete().ModelZoom_1_, Data.GetTemplete().ModelZoom_1_);
				Obj.transform.localRotation = CurRotation_;
				InitData();
			}
			else if (Level_ == 2)
			{
				Level_++;
				Price_ = 0;
				if (Obj != null)
				{
					CurRotation_ = Obj.transform.localRotation;
					UnityEngine.Object.Destroy(Obj);
				}
				if (ImitationObj != null)
				{
					UnityEngine.Object.Destroy(ImitationObj);
				}
				if (TowerBox_ != null)
				{
					UnityEngine.Object.Destroy(TowerBox_);
				}
				ImitationObj = null;
				TowerBox_ = null;
				Obj = null;
				towerStatus = TowerStatusType.IDLE;
				SkinName = Data.GetTemplete().SkinName_3_;
				InitObj();
				Obj.transform.localScale = new Vector3(Data.GetTemplete().ModelZoom_2_, Data.GetTemplete().ModelZoom_2_, Data.GetTemplete().ModelZoom_2_);
				Obj.transform.localRotation = CurRotation_;
				InitData();
			}
			InstantiateUpdataGradeEffect();
		}

		/// <summary>
		/// Spawns the upgrade effect 0.2 units above the model and destroys it after one second.
		/// </summary>
		private void InstantiateUpdataGradeEffect()
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj("prefab_Effect_Tower_UpGrade")) as GameObject;
			gameObject.transform.position = Obj.transform.position + new Vector3(0f, 0.2f, 0f);
			UnityEngine.Object.Destroy(gameObject, 1f);
		}

		public void OnDestroyTower()
		{
			Destroy();
		}

		/// <summary>
		/// AIM step. The direction is flattened to the model's height so only yaw matters. The
		/// probe first chooses the turn direction, then TowerRotate turns the real model. With no
		/// target or aiming stopped, the tower moves to READY_ATTACK, where a null target ends the
		/// cycle.
		/// </summary>
		private void TowerRotateCheck()
		{
			if (AimTarget != null && isStartAim)
			{
				Vector3 position = AimTarget.transform.position;
				position.y = Obj.transform.position.y;
				Vector3 vector = position - Obj.transform.position;
				if (ischeck)
				{
					ImitationRotateCheck(vector);
				}
				else
				{
					TowerRotate(vector);
				}
			}
			else
			{
				towerStatus = TowerStatusType.READY_ATTACK;
			}
		}

		/// <summary>
		/// Runs one step per frame. IDLE, FINISH_ATTTACK and DISABLE_ATTACK_BUFF call towerAction_,
		/// which exists only after DownloadCompleteHandleEvent.
		/// </summary>
		private void TowerStatusUpdate()
		{
			switch (towerStatus)
			{
			case TowerStatusType.IDLE:
				towerAction_.OnIdle(1f);
				if (!DisableAttackBuff)
				{
					TowerCheckAttack();
				}
				break;
			case TowerStatusType.AIM:
				if (!DisableAttackBuff)
				{
					TowerRotateCheck();
				}
				break;
			case TowerStatusType.READY_ATTACK:
				if (!DisableAttackBuff)
				{
					TowerReadyAttack();
				}
				break;
			case TowerStatusType.ATTACKING:
				if (bIsSkillAttack_)
				{
					TowerAttackingUpdate();
				}
				else if (!DisableAttackBuff)
				{
					TowerAttackingUpdate();
				}
				break;
			case TowerStatusType.FINISH_ATTTACK:
				TowerAttackFinish();
				break;
			case TowerStatusType.DISABLE_ATTACK_BUFF:
				towerAction_.OnIdle(1f);
				break;
			}
		}

		/// <summary>
		/// On the first frame the probe copies the model, and a target already within two steps (30
		/// degrees at speed 15) makes the model snap to it. Otherwise the probe turns one step per
		/// frame. After checkIntervalTime frames, a grown angle still over the threshold flips the
		/// speed's sign: 90 growing to 105 turns a +15 step into -15. Either way ischeck clears,
		/// and TowerRotate takes over next frame.
		/// </summary>
		private void ImitationRotateCheck(Vector3 targetDir)
		{
			if (recordLast)
			{
				ImitationObj.transform.parent = Obj.transform.parent;
				ImitationObj.transform.position = Obj.transform.position;
				ImitationObj.transform.localScale = Obj.transform.localScale;
				ImitationObj.transform.localRotation = Obj.transform.localRotation;
				lastAngle = Vector3.Angle(targetDir, ImitationObj.transform.forward);
				lastFrameCount = Time.frameCount;
				recordLast = false;
				if (lastAngle <= Mathf.Abs(towerRotateSpeed) * 2f)
				{
					Obj.transform.LookAt(new Vector3(AimTarget.transform.position.x, 0f, AimTarget.transform.position.z));
					ischeck = false;
					towerStatus = TowerStatusType.READY_ATTACK;
					return;
				}
			}
			if (Time.frameCount - lastFrameCount >= checkIntervalTime)
			{
				float f = Vector3.Angle(targetDir, ImitationObj.transform.forward);
				if (f > lastAngle && Mathf.Abs(f) > Mathf.Abs(towerRotateSpeed) * (float)checkIntervalTime * 2f)
				{
					towerRotateSpeed = 0f - towerRotateSpeed;
				}
				ischeck = false;
			}
			ImitationObj.transform.Rotate(new Vector3(0f, towerRotateSpeed, 0f));
		}

		/// <summary>
		/// Turns the model one step per frame. Within two steps of the target it snaps with LookAt
		/// and moves to READY_ATTACK.
		/// </summary>
		private void TowerRotate(Vector3 targetDir)
		{
			float f = Vector3.Angle(targetDir, Obj.transform.forward);
			if (Mathf.Abs(f) <= Mathf.Abs(towerRotateSpeed) * 2f)
			{
				Obj.transform.LookAt(new Vector3(AimTarget.transform.position.x, 0f, AimTarget.transform.position.z));
				towerStatus = TowerStatusType.READY_ATTACK;
			}
			else
			{
				Obj.transform.Rotate(new Vector3(0f, towerRotateSpeed, 0f));
			}
		}

		/// <summary>
		/// Clears the aiming flags and re-sorts AttackList with AttackListSortByDistance before
		/// TowerCheckAttack reads index 0.
		/// </summary>
		private void LostAttackTarget()
		{
			isStartAim = false;
			ischeck = false;
			recordLast = false;
			AttackList.AttackListSortByDistance();
		}

		/// <summary>
		/// Setting ischeck and recordLast makes the next AIM step sync the probe and run it.
		/// </summary>
		private void StratAimTarget()
		{
			Logger.i("得到目标 开始瞄准");
			isStartAim = true;
			ischeck = true;
			recordLast = true;
			towerStatus = TowerStatusType.AIM;
		}

		/// <summary>
		/// IDLE step. With no target it takes entry 0 after sorting; a null entry is removed, so a
		/// later frame can try the next one. An existing target goes straight to AIM.
		/// </summary>
		private void TowerCheckAttack()
		{
			if (AimTarget == null)
			{
				LostAttackTarget();
				AimTarget = AttackList.GetAttackObjByIndex(0);
				if (AimTarget != null)
				{
					StratAimTarget();
				}
				else
				{
					AttackList.RemoveIndex(0);
				}
			}
			else
			{
				towerStatus = TowerStatusType.AIM;
			}
		}

		/// <summary>
		/// Keeps enemies in view during READY_ATTACK; nature and fortress targets are not tracked
		/// here.
		/// </summary>
		private void TowerLookAtTarget()
		{
			if (AimTarget != null && AimTarget.tag.Equals("Enemy"))
			{
				Obj.transform.LookAt(new Vector3(AimTarget.transform.position.x, 0f, AimTarget.transform.position.z));
			}
		}

		/// <summary>
		/// Starts a normal attack. The damage delay shrinks with the attack rate, so a delay of 0.5
		/// at attackHz 2 lands after 0.25 seconds. Resetting LastAttackTimeAttactOnece to 0 lets
		/// the first hit pass the spacing check.
		/// </summary>
		public void StartAttack(float delay_time)
		{
			ISingleton<CAudioManager>.Instance().PlayAttackVioce(Data.GetTemplete().AttackEffect_);
			towerStatus = TowerStatusType.ATTACKING;
			StartAttackTime_ = Time.time;
			AttackingDelayTime_ = delay_time / attackHz;
			bIsAttackDamageComplete_ = false;
			bIsSkillAttack_ = false;
			AttackCountAttactOnece = 0;
			LastAttackTimeAttactOnece = 0f;
		}

		/// <summary>
		/// Skill version of StartAttack. The delay is not divided by attackHz, and bIsSkillAttack_
		/// sends completion to OnCompleteSkill1.
		/// </summary>
		public void StartSkill(float delay_time)
		{
			ISingleton<CAudioManager>.Instance().PlayVioce(Data.GetTemplete().SkillVoice_);
			ISingleton<CAudioManager>.Instance().PlaySkillAttackVioce(Data.GetTemplete().SkillEffect_);
			towerStatus = TowerStatusType.ATTACKING;
			StartAttackTime_ = Time.time;
			AttackingDelayTime_ = delay_time;
			bIsAttackDamageComplete_ = false;
			bIsSkillAttack_ = true;
			AttackCountAttactOnece = 0;
			LastAttackTimeAttactOnece = 0f;
		}

		/// <summary>
		/// ATTACKING step; skill attacks drop AimTarget every frame. After the delay, hits go
		/// through AttackInterface_ until AttackMaxCountAttactOnece is reached, and then the attack
		/// is marked complete. Each skill hit stamps TowerSkillTimeList for this template, and
		/// leaving ATTACKING is left to the animation callbacks.
		/// </summary>
		private void TowerAttackingUpdate()
		{
			if (bIsSkillAttack_)
			{
				AimTarget = null;
			}
			if (!bIsAttackDamageComplete_ && Time.time > StartAttackTime_ + AttackingDelayTime_ && AttackInterface_ != null && Time.time - LastAttackTimeAttactOnece > AttackIntervalTimeAttactOnece)
			{
				if (AttackCountAttactOnece < AttackMaxCountAttactOnece)
				{
					if (bIsSkillAttack_)
					{
						ISingleton<CGameSceneControl>.Instance().TowerSkillTimeList[Data.templeteID] = Time.time;
					}
					AttackInterface_.AttackDamage(bIsSkillAttack_);
					LastAttackTimeAttactOnece = Time.time;
					AttackCountAttactOnece++;
				}
				else
				{
					bIsAttackDamageComplete_ = true;
				}
			}
		}

		/// <summary>
		/// Waits intervalTime since the last completed attack, then plays the attack or strike
		/// animation at attackHz and asks the rule to start. A missing target ends the cycle, and a
		/// missing rule leaves the tower waiting here.
		/// </summary>
		private void TowerReadyAttack()
		{
			TowerLookAtTarget();
			if (Time.time - lastAttackTime >= intervalTime)
			{
				Logger.i("准备攻击");
				isStartAim = false;
				if (AttackInterface_ != null)
				{
					if (AimTarget != null)
					{
						attackCount++;
						attackTarget = AimTarget;
						if (bIsAttackStrike)
						{
							towerAction_.OnAttackStrike(attackHz);
						}
						else
						{
							towerAction_.OnAttack(attackHz);
						}
						AttackInterface_.StartAttackByRule();
					}
					else
					{
						attackTarget = null;
						towerStatus = TowerStatusType.FINISH_ATTTACK;
					}
				}
			}
		}

		/// <summary>
		/// Pass-through state that restores the idle animation and returns to IDLE within one
		/// frame.
		/// </summary>
		private void TowerAttackFinish()
		{
			Logger.i("攻击结束");
			towerStatus = TowerStatusType.IDLE;
			towerAction_.OnIdle(1f);
		}

		/// <summary>
		/// Adopts the shared player selection when it differs from the current target and is in
		/// either range list; out-of-range selections are ignored.
		/// </summary>
		private void OperationSelecteTargetCheck()
		{
			if (ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ != null && AimTarget != ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_)
			{
				GameObject selectAttackTarget_ = ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_;
				if (AttackList.IsExistsAttackObj(selectAttackTarget_) || AttackNatureList.IsExistsAttackObj(selectAttackTarget_))
				{
					AimTarget = selectAttackTarget_;
					StratAimTarget();
				}
			}
		}

		/// <summary>
		/// Every tower receives this event. Reselecting a tower's current target clears both that
		/// target and the shared selection. Any other in-range object becomes the shared selection,
		/// which OperationSelecteTargetCheck adopts on the next Update. When the object is out of
		/// range, a Nature target is dropped.
		/// </summary>
		private void SelectedNatureEvent(GameObject obj)
		{
			if (AttackNatureList.IsExistsAttackObj(obj))
			{
				if (obj.Equals(AimTarget))
				{
					AimTarget = null;
					towerStatus = TowerStatusType.IDLE;
					ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = null;
				}
				else
				{
					ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = obj;
				}
			}
			else
			{
				Logger.i("警告不在攻击范围内");
				if (AimTarget != null && AimTarget.tag == "Nature")
				{
					AimTarget = null;
					towerStatus = TowerStatusType.IDLE;
				}
			}
		}

		/// <summary>
		/// Same as SelectedNatureEvent but checks AttackList; the out-of-range branch still drops
		/// only Nature-tagged targets.
		/// </summary>
		private void SelectedEnemyEvent(GameObject obj)
		{
			if (AttackList.IsExistsAttackObj(obj))
			{
				if (obj.Equals(AimTarget))
				{
					AimTarget = null;
					towerStatus = TowerStatusType.IDLE;
					ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = null;
				}
				else
				{
					ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = obj;
				}
			}
			else
			{
				Logger.i("警告不在攻击范围内");
				if (AimTarget != null && AimTarget.tag == "Nature")
				{
					AimTarget = null;
					towerStatus = TowerStatusType.IDLE;
				}
			}
		}

		/// <summary>
		/// Called for enemy and boss removal. The status is left as is, and the null target is then
		/// handled by the IDLE or READY_ATTACK step.
		/// </summary>
		public void DeleteEnemyFromList(CObject obj)
		{
			if (obj != null && obj.Obj != null)
			{
				AttackList.RemoveAttackObj(obj.Obj);
				if (obj.Obj.Equals(AimTarget))
				{
					AimTarget = null;
				}
			}
		}

		public void DeleteNatureFromList(CObject obj)
		{
			if (obj != null && obj.Obj != null)
			{
				AttackNatureList.RemoveAttackObj(obj.Obj);
				if (obj.Obj.Equals(AimTarget))
				{
					AimTarget = null;
				}
			}
		}

		/// <summary>
		/// Every tower receives kill events. Only the killing tower rebroadcasts its template ID
		/// with the power and informs its attack rule.
		/// </summary>
		private void OnTowerKillEnemy(CTowerAction tower, int power)
		{
			if (tower == this)
			{
				Messenger.Broadcast<int, int>(ETowerEventType.EN_TOWER_GET_POWER, Data.GetTemplete().ID_, power);
				if (AttackInterface_ != null)
				{
					AttackInterface_.OnKillEnemyHandleEvent();
				}
			}
		}

		/// <summary>
		/// With action true each effect is switched off then on, so an already active effect is
		/// re-enabled; with false all are hidden.
		/// </summary>
		public void OnSkill1Effect(bool action = false)
		{
			if (parts != null)
			{
				for (int i = 0; i < parts.Effect_.Length; i++)
				{
					if (action)
					{
						parts.Effect_[i].SetActive(false);
					}
					parts.Effect_[i].SetActive(action);
				}
			}
		}

		/// <summary>
		/// Single-effect version of OnSkill1Effect; index must lie within parts.Effect_.
		/// </summary>
		public void PlayEffect(int index, bool action = false)
		{
			if (parts != null)
			{
				if (action)
				{
					parts.Effect_[index].SetActive(false);
				}
				parts.Effect_[index].SetActive(action);
			}
		}

		/// <summary>
		/// Builds a continuous group buff lasting time seconds (8 by default) that carries the
		/// effect prefab, and returns the action without further setup.
		/// </summary>
		public CBuffAction PlayTowerAttackEffect(string prefab, Vector3 postion, Vector3 offset, float time = 8f)
		{
			CBuffData cBuffData = new CBuffData();
			cBuffData.Type_ = EBuffType.Continue;
			cBuffData.RangeType_ = EBuffRangeType.Group;
			cBuffData.BCKind_ = EBuffContinueKind.None;
			cBuffData.ContinueTime_ = time;
			CBuffAction result = new CBuffAction(prefab, cBuffData, postion, offset, Vector3.zero);
			return result;
		}
	}
}
