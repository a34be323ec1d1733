/*
 * Moves one enemy along a scene path. The constructor clones the enemy data, resolves its skill
 * and use count, builds reversed copies of the path and the transfer-point list, and calls
 * InitObj. DownloadCompleteHandleEvent, the ResourceDownLoadInterface callback, configures
 * base.Obj and calls InitData, which sets HP and speed and places the enemy on the first point.
 * Each Update walks the active Path_ with GotoPath, or backwards with RepelGotoPath while Speed_
 * is negative, keeping Distance, TotalDistance and RemainDistance current. OnPathOver then decides
 * whether the enemy loops, hits the crystal, turns round or is removed.
 */
namespace Calratec
{
    using System.Collections.Generic;
    using UnityEngine;

    public class CEnemyAction : CObject, ResourceDownLoadInterface
    {
        /// <summary>
        /// Speed set by InitData; RepelGotoPath and OnPathStrat restore Speed_ to this value.
        /// </summary>
        public float StartSpeed;
        /// <summary>
        /// Units per second along the path. Zero halts movement, and a negative value makes Update
        /// push the enemy back through RepelGotoPath.
        /// </summary>
        public float Speed_;
        /// <summary>
        /// Step for the current frame in GotoPath and RepelGotoPath: Time.deltaTime times Speed_,
        /// times BASE_PARAM when the next point is not horizontal.
        /// </summary>
        public float EnemySpeed;
        public int HP;
        public int HPMax;
        /// <summary>
        /// Path length still ahead of the enemy, rewritten by GetRemainDistance on each GotoPath
        /// call; it stays 100 until the first such call.
        /// </summary>
        public float RemainDistance = 100f;
        public GameObject Blood;
        /// <summary>
        /// The enemy is on the segment from Path_[iCurPathPoint_] to Path_[iCurPathPoint_ + 1].
        /// </summary>
        public int iCurPathPoint_;
        /// <summary>
        /// Summed length of the segments already completed; GotoPath and OnTelePort add or subtract
        /// whole segments.
        /// </summary>
        private float Distance;
        /// <summary>
        /// Distance plus progress into the current segment; OnTelePort also shifts it directly by
        /// the teleport length.
        /// </summary>
        public float TotalDistance;
        /// <summary>
        /// Total length of the path passed to the constructor.
        /// </summary>
        public float AllDistance;
        public bool IsGetEnergy_;
        public CEnemyData Data_ = new CEnemyData();
        public CAction Action;
        /// <summary>
        /// The data object passed in. Data_ holds data.Clone(), and HP, speed and scale are read
        /// from Data_, while OnPathOver takes the crystal damage from here.
        /// </summary>
        public CEnemyData StartData_;
        public CEnemySkillData SkillData_;
        public EEnemySkillType SkillType_;
        public int AllSkillUseNum_;
        public int CurSkillUseNum_;
        private CEnemySkillManager SkillManager_;
        public Transform Root_;
        /// <summary>
        /// Active path. It refers either to OlePath_, the list passed to the constructor, or to
        /// NewPath_, its reversed copy. OnChangeRoadToward swaps between them and IngulfCall
        /// replaces it.
        /// </summary>
        public List<CScenePath> Path_;
        public List<CScenePath> OlePath_;
        public List<CScenePath> NewPath_ = new List<CScenePath>();
        /// <summary>
        /// Active jump list, always swapped together with Path_. The jump tests compare it by
        /// reference with OldTransPointList_ and NewTransPointList_ to know which parity to read.
        /// </summary>
        public List<int> TransPointList_;
        public List<int> OldTransPointList_;
        public List<int> NewTransPointList_ = new List<int>();
        public string Name_;
        /// <summary>
        /// True while Path_ is the forward path; only OnChangeRoadToward changes it.
        /// </summary>
        private bool IsForward_ = true;
        /// <summary>
        /// While set, Update does nothing; SetStop and SetResume toggle it.
        /// </summary>
        public bool IsStop_;
        /// <summary>
        /// Set by IngulfCall. It lets Update move the enemy even at non-positive speed or with y
        /// not zero, and makes OnPathOver remove the enemy instead of looping it or hitting the
        /// crystal.
        /// </summary>
        public bool IsClosedIn;
        public CapsuleCollider Collider_;
        public bool isSealPlay;
        public bool isFlashPlay;
        public int EnemyExistNum_;

        public CEnemyAction(CEnemyData data, int number, Vector3 position, bool isgetenegry, List<CScenePath> path, List<int> translist, int type = 1)
        {
            EnemyExistNum_ = number;
            // The current enemy count as text; DownloadCompleteHandleEvent uses it as the
            // GameObject name.
            Name_ = ISingleton<CObjectDataManager>.Instance().GetEnemyCount().ToString();
            StartData_ = data;
            Data_ = data.Clone();
            this.SkillType_ = (EEnemySkillType) data.templete_.SkillId_;
            // The lookup may give null; the skill fields then keep their defaults.
            this.SkillData_ = ISingleton<CEnemySkillConfig>.Instance().GetEnemySkillByItemID(data.templete_.SkillId_);
            if (this.SkillData_ != null)
            {
                // Default use count taken from the skill's TriggerNumber_; the shield types
                // overwrite it below.
                this.AllSkillUseNum_ = this.SkillData_.TriggerNumber_;
                if ((this.SkillType_ == EEnemySkillType.Shield) || (this.SkillType_ == EEnemySkillType.HighShield))
                {
                    if (this.SkillData_.ParameterList_.Count > 0)
                    {
                        // Shields are capped by the current wave: the use count is the smaller of
                        // iWave and ParameterList_[0]. Example: wave 3 with parameter 5 gives 3,
                        // and wave 8 gives 5.
                        this.AllSkillUseNum_ = (ISingleton<CGameSceneControl>.Instance().iWave < ((int) this.SkillData_.ParameterList_[0])) ? ISingleton<CGameSceneControl>.Instance().iWave : ((int) this.SkillData_.ParameterList_[0]);
                    }
                }
                else if (this.SkillType_ == EEnemySkillType.AttributeImmune)
                {
                    // Prefixes the skill name with a one-character label for the defense
                    // attribute. An unlisted attribute leaves str null, and concatenating null
                    // adds nothing.
                    string str = null;
                    switch (this.Data_.templete_.Attribute_)
                    {
                        case EDefenseAttribute.EN_ATTRIBUTE_JIN:
                            str = "金";
                            break;

                        case EDefenseAttribute.EN_ATTRIBUTE_MU:
                            str = "木";
                            break;

                        case EDefenseAttribute.EN_ATTRIBUTE_TU:
                            str = "土";
                            break;

                        case EDefenseAttribute.EN_ATTRIBUTE_SHUI:
                            str = "水";
                            break;

                        case EDefenseAttribute.EN_ATTRIBUTE_HUO:
                            str = "火";
                            break;

                        case EDefenseAttribute.EN_ATTRIBUTE_YAO:
                            str = "仙";
                            break;
                    }
                    this.SkillData_.Name_ = str + this.SkillData_.Name_;
                }
            }
            base.Interface_ = this;
            this.IsGetEnergy_ = isgetenegry;
            // An object named EnemyRoot must exist in the scene, or reading its transform throws.
            GameObject obj2 = GameObject.Find("EnemyRoot");
            this.Root_ = obj2.transform;
            base.ResourceName = data.templete_.PrefabName_;
            base.SkinName = data.templete_.SkinName_;
            base.initPosition = position;
            base.DownloadType = type;
            this.Path_ = path;
            // Path_ and OlePath_ refer to the same list, which lets OnChangeRoadToward restore the
            // forward path.
            this.OlePath_ = path;
            // Walks the path from its end to build NewPath_ in reverse order with every horizontal
            // flag inverted, and sums the segment lengths into AllDistance. Example: points A, B,
            // C give NewPath_ C, B, A and AllDistance |CB| + |BA|.
            for (int i = this.Path_.Count - 1; i >= 0; i--)
            {
                CScenePath item = new CScenePath {
                    bIsHorizontal_ = !this.Path_[i].bIsHorizontal_
                };
                if (i > 0)
                {
                    float num2 = Mathf.Abs(Vector3.Distance(this.Path_[i].pos, this.Path_[i - 1].pos));
                    this.AllDistance += num2;
                }
                item.pos = this.Path_[i].pos;
                this.NewPath_.Add(item);
            }
            this.TransPointList_ = translist;
            this.OldTransPointList_ = translist;
            // Copies the same index values in reverse order, so in an even-length list every entry
            // changes parity. Example: [2, 3] becomes [3, 2]. Value 2 sits at an even position in
            // the old list and an odd one in the new, and the jump tests read the two lists with
            // opposite parity.
            if (translist.Count > 0)
            {
                for (int j = translist.Count - 1; j >= 0; j--)
                {
                    int num4 = translist[j];
                    this.NewTransPointList_.Add(num4);
                }
            }
            else
            {
                this.NewTransPointList_ = new List<int>();
            }
            // Called only after the resource name, skin, position and download type above are set.
            this.InitObj();
        }

        /// <summary>
        /// Configures the loaded object: name, parent, scale, start position, layer and tag, then
        /// physics, skill manager and animation callbacks, the energy effect and first-sighting
        /// notices, and finally InitData.
        /// </summary>
        public void DownloadCompleteHandleEvent()
        {
            base.Obj.name = this.Name_;
            base.Obj.transform.parent = this.Root_;
            base.Obj.transform.localScale = new Vector3(this.Data_.templete_.ModelScale_, this.Data_.templete_.ModelScale_, this.Data_.templete_.ModelScale_);
            base.Obj.transform.position = this.Path_[0].pos;
            base.Obj.layer = LayerMask.NameToLayer("layer_enemy");
            base.Obj.tag = "Enemy";
            // A trigger capsule plus a kinematic Rigidbody lets Unity report trigger contacts
            // without physics moving the enemy.
            this.Collider_ = base.Obj.AddComponent<CapsuleCollider>();
            this.Collider_.center = new Vector3(0f, 0.5f, 0f);
            this.Collider_.height = 2f;
            this.Collider_.radius = 0.5f;
            this.Collider_.isTrigger = true;
            ParticleScaler component = base.Obj.GetComponent<ParticleScaler>();
            if (component != null)
            {
                component.particleScale = this.Data_.templete_.ModelScale_;
            }
            Rigidbody rigidbody = base.Obj.AddComponent<Rigidbody>();
            rigidbody.isKinematic = true;
            this.SkillManager_ = base.Obj.AddComponent<CEnemySkillManager>();
            this.SkillManager_.enemyAction = this;
            this.Action = base.Obj.GetComponent<CAction>();
            if (this.Action == null)
            {
                this.Action = base.Obj.AddComponent<CAction>();
            }
            // Death completion goes to the skill manager; attack completion removes the enemy
            // through DestroyEnemy.
            this.Action.OnDeadDelegete_ = new OnCompleteStatusHandleEvent(this.SkillManager_.OnDeadCompleteHandleEvent);
            this.Action.OnAttackDelegete_ = new OnCompleteStatusHandleEvent(this.OnAttackCompleteHandleEvent);
            if (this.IsGetEnergy_)
            {
                // For enemies that carry energy, the peach effect is attached under the Model
                // child at unit scale and zero offset.
                GameObject gameObject = base.Obj.transform.FindChild("Model").gameObject;
                if (gameObject != null)
                {
                    GameObject obj3 = Object.Instantiate(ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj("prefab_Effect_Monster_peach_continue")) as GameObject;
                    obj3.transform.parent = gameObject.transform;
                    obj3.transform.localScale = Vector3.one;
                    obj3.transform.localPosition = Vector3.zero;
                }
            }
            // First sighting of an enemy with ID 206 to 299 or above 400: the ID is recorded and a
            // new enemy is announced.
            if (!CGameData.Instance().IsGetLookEnemy(this.Data_.templete_.ID_) && (((this.Data_.templete_.ID_ > 0xcd) && (this.Data_.templete_.ID_ < 300)) || (this.Data_.templete_.ID_ > 400)))
            {
                CGameData.Instance().AddLookEnemy(this.Data_.templete_.ID_);
                ISingleton<CSystemEnemyComeDataManager>.Instance().SetEnemyID(this.Data_.templete_);
                Messenger.Broadcast(ESystemEventType.EN_NEW_ENEMY_COMMING);
            }
            // IDs 301 to 499 open the boss-coming panel on every spawn, not only the first; IDs
            // 401 to 499 also pass the check above.
            if ((this.Data_.templete_.ID_ > 300) && (this.Data_.templete_.ID_ < 500))
            {
                CGameData.Instance().AddLookEnemy(this.Data_.templete_.ID_);
                ISingleton<CSystemEnemyComeDataManager>.Instance().SetEnemyID(this.Data_.templete_);
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_BOSSCOME_PANEL, 0);
            }
            this.InitData();
        }

        public void InitData()
        {
            if (this.Data_ != null)
            {
                CSceneData sceneData = ISingleton<CSceneDataConfig>.Instance().GetSceneByScenId(ISingleton<CGameSceneControl>.Instance().SceneData_.ID);
                // HP scales with the scene's MapDiff and is truncated: Hp_ 100 with MapDiff 1.5
                // gives 150.
                this.HPMax = (int) (this.Data_.Hp_ * sceneData.MapDiff);
                this.HP = this.HPMax;
                this.Speed_ = this.Data_.templete_.Speed_ * CGlobleConfig.SCENE_ITEM_WIDTH;
                this.StartSpeed = this.Speed_;
            }
            // Needs at least two points, because Path_[1] is read. EnemySpeed is only a starting
            // value; GotoPath recomputes it every frame.
            if (this.Path_[0] != null)
            {
                if (this.Path_[0].bIsHorizontal_)
                {
                    this.EnemySpeed = Time.deltaTime * this.Speed_ * CGlobleConfig.BASE_PARAM;
                }
                else
                {
                    this.EnemySpeed = Time.deltaTime * this.Speed_;
                }
                base.Obj.transform.position = this.Path_[0].pos;
                this.iCurPathPoint_ = 0;
                base.Obj.transform.LookAt(this.Path_[1].pos);
            }
            this.Action.OnMove();
        }

        /// <summary>
        /// TransPointList_ holds path indices in pairs. On the old list, back selects odd positions
        /// and !back selects even ones; on the new list the parity is reversed. Example: the old
        /// list [2, 3] gives true for (2, false) and (3, true). OnTelePort passes false when
        /// stepping forward and true when stepping back.
        /// </summary>
        public bool IsThisPointJumpPoint(int value, bool back = true)
        {
            for (int i = 0; i < this.TransPointList_.Count; i++)
            {
                if (value == this.TransPointList_[i])
                {
                    if (this.TransPointList_ == this.OldTransPointList_)
                    {
                        if ((((i % 2) == 0) && !back) || (((i % 2) == 1) && back))
                        {
                            return true;
                        }
                        continue;
                    }
                    if (this.TransPointList_ == this.NewTransPointList_)
                    {
                        if ((((i % 2) == 1) && !back) || (((i % 2) == 0) && back))
                        {
                            return true;
                        }
                        continue;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the same result as IsThisPointJumpPoint(value, false): even positions of the old
        /// list, odd positions of the new. GotoPath steps over a point for which it returns true,
        /// and RepelGotoPath does the same going back.
        /// </summary>
        public bool IsTrueJumpPoint(int value)
        {
            for (int i = 0; i < this.TransPointList_.Count; i++)
            {
                if (value == this.TransPointList_[i])
                {
                    if (this.TransPointList_ == this.OldTransPointList_)
                    {
                        if ((i % 2) == 0)
                        {
                            return true;
                        }
                        continue;
                    }
                    if ((this.TransPointList_ == this.NewTransPointList_) && ((i % 2) == 1))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// isReduce true applies damage and false heals; HP is kept within 0 to HPMax.
        /// </summary>
        public void OnChangeLife(bool isReduce, int value)
        {
            if (isReduce)
            {
                // The value is recorded before any check, so zero or negative values are recorded
                // too.
                ISingleton<CGameSceneControl>.Instance().BattleData.SetAttackValue(value);
                // Any hit while HP still equals HPMax, the first one included, requests a health
                // bar and stores it in Blood; all three boss types use the boss event.
                if (this.HP == this.HPMax)
                {
                    if (((this.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss) || (this.Data_.templete_.EnemyType_ == EnemyType.TowerBoss)) || (this.Data_.templete_.EnemyType_ == EnemyType.RandomBoss))
                    {
                        Messenger.Broadcast<CObject>(EBossEventType.EN_BOSS_CREATE_BLOOD, this);
                        this.Blood = ISingleton<CBattleBloodDataManager>.instance.GetGameObjectByAction(this);
                    }
                    else
                    {
                        Messenger.Broadcast<CObject>(EEnemyEventType.EN_ENEMY_CREATE_BLOOD, this);
                        this.Blood = ISingleton<CBattleBloodDataManager>.instance.GetGameObjectByAction(this);
                    }
                }
                if (value > 0)
                {
                    // HP is clamped at zero, and the death voice plays when HP reaches zero or
                    // already is zero. Example: HP 30 with value 50 gives 0 and plays the voice.
                    // Death itself is not started here.
                    if (this.HP > 0)
                    {
                        if (value < this.HP)
                        {
                            this.HP -= value;
                        }
                        else
                        {
                            this.HP = 0;
                            ISingleton<CAudioManager>.Instance().PlayDeadVioce(this.Data_.templete_.DeadVoice_);
                        }
                    }
                    else
                    {
                        this.HP = 0;
                        ISingleton<CAudioManager>.Instance().PlayDeadVioce(this.Data_.templete_.DeadVoice_);
                    }
                    if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType != ESceneType.EN_SCENE_FORTMODE)
                    {
                        // Only EnemyBoss and TowerBoss send hurt events, and never in fortress
                        // mode.
                        if ((this.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss) || (this.Data_.templete_.EnemyType_ == EnemyType.TowerBoss))
                        {
                            Messenger.Broadcast<int, int>(EBossEventType.EN_BOSS_HURT_EVNET, this.HPMax, this.HP);
                        }
                    }
                }
            }
            else
            {
                // This hurt event is sent before the heal is applied, so it carries the old HP.
                if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType != ESceneType.EN_SCENE_FORTMODE)
                {
                    if ((this.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss) || (this.Data_.templete_.EnemyType_ == EnemyType.TowerBoss))
                    {
                        Messenger.Broadcast<int, int>(EBossEventType.EN_BOSS_HURT_EVNET, this.HPMax, this.HP);
                    }
                }
                // Healing is capped: HPMax 100, HP 90 and value 20 give 100.
                if ((value + this.HP) > this.HPMax)
                {
                    this.HP = this.HPMax;
                }
                else
                {
                    this.HP += value;
                }
            }
        }

        public void OnChangeRoadToward(bool isForward)
        {
            // Acts only when the direction changes. It swaps the path and the jump list, then
            // mirrors the index onto the other list while the position stays where it is.
            if (this.IsForward_ != isForward)
            {
                this.IsForward_ = isForward;
                if (isForward)
                {
                    this.Path_ = this.OlePath_;
                    this.TransPointList_ = this.OldTransPointList_;
                }
                else
                {
                    this.Path_ = this.NewPath_;
                    this.TransPointList_ = this.NewTransPointList_;
                }
                // With N points, segment i to i+1 matches segment N-2-i to N-1-i on the reversed
                // list. Example: N = 5 and i = 1 give 2, and reversed points 2 and 3 are original
                // points 2 and 1, the same segment in the other direction. An enemy on the last
                // point maps to index 0.
                if (this.iCurPathPoint_ == (this.Path_.Count - 1))
                {
                    this.iCurPathPoint_ = (this.Path_.Count - 1) - this.iCurPathPoint_;
                }
                else
                {
                    this.iCurPathPoint_ = (this.Path_.Count - 2) - this.iCurPathPoint_;
                }
                base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
            }
        }

        public void OnChangeReback()
        {
            // Returns to the first point of the active path; Distance and TotalDistance are left
            // unchanged.
            this.iCurPathPoint_ = 0;
            base.Obj.transform.position = this.Path_[this.iCurPathPoint_].pos;
            base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
        }

        public void OnChangeSpeed(bool isReduce, float value)
        {
            // A reduction stops at zero, so a slow alone never turns Speed_ negative and starts
            // RepelGotoPath; increases have no cap. Example: Speed_ 3 reduced by 5 gives 0.
            if (isReduce)
            {
                if (this.Speed_ > value)
                {
                    this.Speed_ -= value;
                }
                else
                {
                    this.Speed_ = 0f;
                }
            }
            else
            {
                this.Speed_ += value;
            }
        }

        /// <summary>
        /// Moves the enemy value units along the active path, forward or back, walking point by
        /// point and updating Distance as whole segments are crossed.
        /// </summary>
        public void OnTelePort(bool isForward, float value)
        {
            int index = this.iCurPathPoint_;
            // TotalDistance is shifted by the full value up front, and clamped at zero going back.
            if (isForward)
            {
                this.TotalDistance += value;
            }
            else
            {
                this.TotalDistance -= value;
                if (this.TotalDistance < 0f)
                {
                    this.TotalDistance = 0f;
                }
            }
            if (isForward)
            {
                while (index < (this.Path_.Count - 1))
                {
                    // Distance from the current position to the next point; if the remaining value
                    // fits into it, the enemy is placed on this segment.
                    float num2 = Vector3.Distance(base.Obj.transform.position, this.Path_[index + 1].pos);
                    if (value <= num2)
                    {
                        // The offset is taken from Path_[index], along z when that point is
                        // horizontal and not only a forward jump point, otherwise along x, toward
                        // Path_[index + 1]. The enemy lands on the segment only when the segment
                        // runs along that axis.
                        if ((this.IsThisPointJumpPoint(index, true) && this.Path_[index].bIsHorizontal_) || (!this.IsThisPointJumpPoint(index, false) && this.Path_[index].bIsHorizontal_))
                        {
                            if (this.Path_[index].pos.z > this.Path_[index + 1].pos.z)
                            {
                                base.Obj.transform.position = this.Path_[index].pos - new Vector3(0f, 0f, value);
                            }
                            else
                            {
                                base.Obj.transform.position = this.Path_[index].pos + new Vector3(0f, 0f, value);
                            }
                        }
                        else if (this.Path_[index].pos.x > this.Path_[index + 1].pos.x)
                        {
                            base.Obj.transform.position = this.Path_[index].pos - new Vector3(value, 0f, 0f);
                        }
                        else
                        {
                            base.Obj.transform.position = this.Path_[index].pos + new Vector3(value, 0f, 0f);
                        }
                        this.iCurPathPoint_ = index;
                        base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
                        return;
                    }
                    // Otherwise the segment is consumed and the index advances, stepping over a
                    // forward jump point. Example: with value 7 and 2 left to the next point, 5
                    // remain to spend from that point on.
                    value -= num2;
                    this.iCurPathPoint_ = ++index;
                    if (this.IsThisPointJumpPoint(index, false))
                    {
                        this.iCurPathPoint_++;
                        this.Distance += num2;
                    }
                    else
                    {
                        this.Distance += Vector3.Distance(this.Path_[this.iCurPathPoint_ - 1].pos, this.Path_[this.iCurPathPoint_].pos);
                    }
                    base.Obj.transform.position = this.Path_[index].pos;
                    index = this.iCurPathPoint_;
                }
                // Running past the last point ends the path as if it had been walked.
                this.OnPathOver();
            }
            else
            {
                while (index >= 0)
                {
                    // Going back, the distance to Path_[index], the point behind the enemy, is
                    // what can be covered.
                    float num3 = Vector3.Distance(base.Obj.transform.position, this.Path_[index].pos);
                    if (value < num3)
                    {
                        // Places the enemy num3 - value from Path_[index], on the side of its
                        // current position. Example: 4 past point 2 with value 1 puts it 3 past
                        // point 2.
                        if ((this.IsThisPointJumpPoint(index, true) && this.Path_[index - 1].bIsHorizontal_) || (!this.IsThisPointJumpPoint(index, true) && this.Path_[index].bIsHorizontal_))
                        {
                            if (this.Path_[index].pos.z > base.Obj.transform.position.z)
                            {
                                base.Obj.transform.position = this.Path_[index].pos - new Vector3(0f, 0f, num3 - value);
                            }
                            else
                            {
                                base.Obj.transform.position = this.Path_[index].pos + new Vector3(0f, 0f, num3 - value);
                            }
                        }
                        else if (this.Path_[index].pos.x > base.Obj.transform.position.x)
                        {
                            base.Obj.transform.position = this.Path_[index].pos - new Vector3(num3 - value, 0f, 0f);
                        }
                        else
                        {
                            base.Obj.transform.position = this.Path_[index].pos + new Vector3(num3 - value, 0f, 0f);
                        }
                        this.iCurPathPoint_ = index;
                        base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
                        return;
                    }
                    // The whole stretch is consumed. At a backward jump point the index drops once
                    // more and the enemy lands on the point before it; otherwise Distance loses
                    // the segment ending here, or resets at the first point.
                    value -= num3;
                    this.iCurPathPoint_ = index;
                    if (this.IsThisPointJumpPoint(this.iCurPathPoint_, true))
                    {
                        this.iCurPathPoint_--;
                    }
                    else if (this.iCurPathPoint_ > 0)
                    {
                        this.Distance -= Vector3.Distance(this.Path_[this.iCurPathPoint_ - 1].pos, this.Path_[this.iCurPathPoint_].pos);
                    }
                    else
                    {
                        this.Distance = 0f;
                    }
                    base.Obj.transform.position = this.Path_[this.iCurPathPoint_].pos;
                    index = this.iCurPathPoint_ - 1;
                }
                // Going back past the first point leaves the enemy at the start, facing point 1,
                // with Distance zero.
                this.iCurPathPoint_ = 0;
                base.Obj.transform.position = this.Path_[this.iCurPathPoint_].pos;
                base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
                this.Distance = 0f;
            }
        }

        public override void Update()
        {
            // No movement while dead or stopped. GotoPath runs when Speed_ is positive and y is
            // zero, or whenever IsClosedIn is set; RepelGotoPath runs when Speed_ is negative and
            // y is zero. At zero speed, or with y not zero, the enemy holds still.
            if ((this.Action.CurStatusType_ != EStatusType.Dead) && !this.IsStop_)
            {
                if (((this.Speed_ <= 0f) || (base.Obj.transform.position.y != 0f)) && !this.IsClosedIn)
                {
                    if ((this.Speed_ < 0f) && (base.Obj.transform.position.y == 0f))
                    {
                        this.RepelGotoPath();
                    }
                }
                else
                {
                    this.GotoPath();
                }
            }
        }

        public void GotoPath()
        {
            if (this.iCurPathPoint_ < this.Path_.Count)
            {
                float num = Vector3.Distance(base.Obj.transform.position, this.Path_[this.iCurPathPoint_].pos);
                if (this.iCurPathPoint_ < (this.Path_.Count - 1))
                {
                    // Reaching the segment length from the current point means the next point has
                    // been reached or passed. The enemy snaps onto it, stepping past a true jump
                    // point, and any overshoot is dropped.
                    if (num >= Vector3.Distance(this.Path_[this.iCurPathPoint_].pos, this.Path_[this.iCurPathPoint_ + 1].pos))
                    {
                        this.iCurPathPoint_++;
                        if (this.IsTrueJumpPoint(this.iCurPathPoint_))
                        {
                            this.iCurPathPoint_++;
                        }
                        base.Obj.transform.position = this.Path_[this.iCurPathPoint_].pos;
                        if (this.iCurPathPoint_ < (this.Path_.Count - 1))
                        {
                            base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
                            // Distance grows by the segment just finished on the forward path,
                            // shrinks by it on the reversed path, and resets to zero at index 0.
                            if (this.iCurPathPoint_ > 0)
                            {
                                if (this.IsForward_)
                                {
                                    this.Distance += Vector3.Distance(this.Path_[this.iCurPathPoint_ - 1].pos, this.Path_[this.iCurPathPoint_].pos);
                                }
                                else
                                {
                                    this.Distance -= Vector3.Distance(this.Path_[this.iCurPathPoint_ - 1].pos, this.Path_[this.iCurPathPoint_].pos);
                                }
                            }
                            else
                            {
                                this.Distance = 0f;
                            }
                        }
                        else
                        {
                            this.OnPathOver();
                        }
                    }
                    else
                    {
                        // Toward a horizontal point the step is Speed_ units per second; toward
                        // any other point BASE_PARAM scales it.
                        if (this.Path_[this.iCurPathPoint_ + 1].bIsHorizontal_)
                        {
                            this.EnemySpeed = Time.deltaTime * this.Speed_;
                            base.Obj.transform.Translate((Vector3) (Vector3.forward * this.EnemySpeed));
                        }
                        else
                        {
                            this.EnemySpeed = (Time.deltaTime * this.Speed_) * CGlobleConfig.BASE_PARAM;
                            base.Obj.transform.Translate((Vector3) (Vector3.forward * this.EnemySpeed));
                        }
                        if (this.iCurPathPoint_ < this.Path_.Count)
                        {
                            // TotalDistance adds the distance from the current point on the
                            // forward path, and the distance to the next point on the reversed
                            // path.
                            if (this.IsForward_)
                            {
                                this.TotalDistance = this.Distance + Vector3.Distance(base.Obj.transform.position, this.Path_[this.iCurPathPoint_].pos);
                            }
                            else
                            {
                                this.TotalDistance = this.Distance + Vector3.Distance(base.Obj.transform.position, this.Path_[this.iCurPathPoint_ + 1].pos);
                            }
                        }
                    }
                    // Refreshed after both the step branch and the arrival branch.
                    this.GetRemainDistance(this.iCurPathPoint_);
                }
                else
                {
                    // Being on the last point ends the path; an index past the end removes the
                    // enemy directly.
                    this.OnPathOver();
                }
            }
            else
            {
                this.DestroyEnemy();
            }
        }

        /// <summary>
        /// Pushes the enemy backward while Speed_ is negative: the forward Translate with a
        /// negative step moves it against its facing.
        /// </summary>
        public void RepelGotoPath()
        {
            if (this.iCurPathPoint_ < this.Path_.Count)
            {
                // Distance to the point ahead. Once it reaches the segment length, the enemy has
                // passed Path_[iCurPathPoint_] going back. Example: on segment 2 to 3 of length 5,
                // at 5 from point 3 the index drops to 1, the enemy snaps onto point 2, and Speed_
                // returns to StartSpeed, so one push crosses at most one point.
                float num = Vector3.Distance(base.Obj.transform.position, this.Path_[this.iCurPathPoint_ + 1].pos);
                if (num >= Vector3.Distance(this.Path_[this.iCurPathPoint_].pos, this.Path_[this.iCurPathPoint_ + 1].pos))
                {
                    this.iCurPathPoint_--;
                    if (this.iCurPathPoint_ < 0)
                    {
                        // Passing the first point resets the enemy to the start.
                        this.OnPathStrat();
                        return;
                    }
                    if (this.IsTrueJumpPoint(this.iCurPathPoint_))
                    {
                        this.iCurPathPoint_--;
                        if (this.iCurPathPoint_ < 0)
                        {
                            this.OnPathStrat();
                            return;
                        }
                    }
                    // After the decrement, Path_[iCurPathPoint_ + 1] is the point just passed.
                    base.Obj.transform.position = this.Path_[this.iCurPathPoint_ + 1].pos;
                    base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
                    this.Speed_ = this.StartSpeed;
                }
                else if (this.Path_[this.iCurPathPoint_ + 1].bIsHorizontal_)
                {
                    this.EnemySpeed = Time.deltaTime * this.Speed_;
                    base.Obj.transform.Translate((Vector3) (Vector3.forward * this.EnemySpeed));
                }
                else
                {
                    this.EnemySpeed = (Time.deltaTime * this.Speed_) * CGlobleConfig.BASE_PARAM;
                    base.Obj.transform.Translate((Vector3) (Vector3.forward * this.EnemySpeed));
                }
            }
            else
            {
                this.DestroyEnemy();
            }
        }

        private void GetRemainDistance(int point)
        {
            // Sums the distance to the next point and every segment after it. Example: with 5
            // points and point 1, RemainDistance is the distance to P2 plus |P2P3| plus |P3P4|. On
            // the second-to-last point only the distance to the last point counts; on the last
            // point the value is left unchanged.
            if (point < (this.Path_.Count - 2))
            {
                float num = 0f;
                for (int i = point; i < (this.Path_.Count - 2); i++)
                {
                    num += Vector3.Distance(this.Path_[i + 1].pos, this.Path_[i + 2].pos);
                }
                this.RemainDistance = Vector3.Distance(base.Obj.transform.position, this.Path_[point + 1].pos) + num;
            }
            else if (point < (this.Path_.Count - 1))
            {
                this.RemainDistance = Vector3.Distance(base.Obj.transform.position, this.Path_[point + 1].pos);
            }
        }

        private void OnPathStrat()
        {
            // Resets the enemy to the first point at StartSpeed; Distance and TotalDistance are
            // left unchanged.
            base.Obj.transform.position = this.Path_[0].pos;
            this.iCurPathPoint_ = 0;
            base.Obj.transform.LookAt(this.Path_[1].pos);
            this.Speed_ = this.StartSpeed;
        }

        public virtual void OnPathOver()
        {
            // Checked in order. Limited-time scenes loop the enemy unless it was swallowed. A
            // swallowed enemy dies, sending full HP to the boss bar and dropping energy if it
            // carries any. An enemy on the forward path damages the crystal by its HurtValue_ and
            // dies. An enemy on the reversed path turns forward and continues.
            if ((ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME) && !this.IsClosedIn)
            {
                this.OnReStartRoad();
            }
            else if (this.IsClosedIn)
            {
                if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneType != ESceneType.EN_SCENE_FORTMODE)
                {
                    if ((this.Data_.templete_.EnemyType_ == EnemyType.EnemyBoss) || (this.Data_.templete_.EnemyType_ == EnemyType.TowerBoss))
                    {
                        Messenger.Broadcast<int, int>(EBossEventType.EN_BOSS_HURT_EVNET, this.HPMax, this.HPMax);
                    }
                }
                if (this.IsGetEnergy_)
                {
                    Messenger.Broadcast<int, Vector3>(EEnemyEventType.EN_ENEMY_DROPOUT_ENERGY, 1, base.Obj.transform.position);
                }
                this.EndPathDead();
                this.DestroyEnemy();
            }
            else if (this.IsForward_)
            {
                Messenger.Broadcast<int>(ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL, this.StartData_.templete_.HurtValue_);
                this.EndPathDead();
                this.DestroyEnemy();
            }
            else
            {
                this.OnChangeRoadToward(true);
            }
        }

        private void OnReStartRoad()
        {
            // Only the index and the facing change; the position stays where the path ended, and
            // the next GotoPath measures from there.
            this.iCurPathPoint_ = 0;
            base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
        }

        public void IngulfCall(GameObject obj)
        {
            // Replaces the path with three points, all non-horizontal: the current position, 4
            // units in front of obj, and obj itself. Speed 15 and IsClosedIn keep the enemy moving
            // until OnPathOver removes it; TransPointList_ is left as it was.
            List<CScenePath> list = new List<CScenePath>(3);
            CScenePath item = new CScenePath {
                bIsHorizontal_ = false
            };
            item.pos = base.Obj.transform.position;
            list.Add(item);
            CScenePath path2 = new CScenePath {
                bIsHorizontal_ = false
            };
            path2.pos = obj.transform.position + (obj.transform.forward * 4f);
            list.Add(path2);
            CScenePath path3 = new CScenePath {
                bIsHorizontal_ = false
            };
            path3.pos = obj.transform.position;
            list.Add(path3);
            this.IsClosedIn = true;
            this.Path_ = list;
            this.iCurPathPoint_ = 0;
            base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
            this.Speed_ = 15f;
            ISingleton<CObjectDataManager>.Instance().SetBySkillKillObj(this);
            this.ReadSkillToSetLayer();
        }

        public void SetStop()
        {
            this.IsStop_ = true;
        }

        public void SetResume()
        {
            this.IsStop_ = false;
        }

        public void OnAttackCompleteHandleEvent()
        {
            // Registered as CAction's attack-completion callback in DownloadCompleteHandleEvent.
            this.DestroyEnemy();
        }

        public void Dead()
        {
            // A second call while the status is Dead does nothing. The collider is removed before
            // OnDead, so no further contacts reach the enemy.
            if (this.Action.CurStatusType_ != EStatusType.Dead)
            {
                this.EndPathDead();
                this.Action.OnDead(1f);
            }
        }

        public void EndPathDead()
        {
            // Drops the trigger collider so no further contacts register, then broadcasts the
            // tower-side delete event.
            if (this.Collider_ != null)
            {
                Object.Destroy(this.Collider_);
            }
            Messenger.Broadcast<CObject>(EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER, this);
        }

        public void DestroyEnemy()
        {
            // Runs the halo check and, when the object exists, broadcasts the deletion before
            // destroying it; the manager entry is removed in every case.
            ISingleton<CEnemySkillInit>.Instance().CheckHalo(this);
            if (base.Obj != null)
            {
                Messenger.Broadcast<CObject>(EEnemyEventType.EN_ENEMY_DELETE_ACTION, this);
                Object.Destroy(base.Obj);
            }
            ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
        }

        public override void Destroy()
        {
            // Same removal as DestroyEnemy, without the halo check or the delete broadcast.
            if (base.Obj != null)
            {
                Object.Destroy(base.Obj);
            }
            ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
        }

        private Vector3 GetVector3(Vector3 vector)
        {
            // Maps a 2D point onto the ground plane: (x, y, z) becomes (x, 0, y).
            Vector3 vector2 = new Vector3(vector.x, 0f, vector.y);
            return vector2;
        }
    }
}
