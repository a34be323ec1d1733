/*
 * Shows floating reward popups, skill-name popups and flying pickup icons in the UI layer in
 * response to Messenger events, and credits each reward as it is shown. Handlers subscribe in
 * Start and unsubscribe in OnDestroy. Gold and rolled items go through OnShowNumberBar, while
 * energy and time go through OnShowSpriteMove; both clone a template, place it over the source's
 * screen position and hand it to tweens. The tween finish callbacks destroy each clone, and the
 * EnergyObj field marks the latest flying clone so those callbacks can treat it specially.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Calratec;

public class CSystemDropOutUIManager : MonoBehaviour {
    /// <summary>
    /// Template cloned for each numeric popup. If it is unassigned, OnShowNumberBar shows nothing
    /// and credits nothing.
    /// </summary>
    public UISprite KindSprite;
    /// <summary>
    /// Template for the flying energy icon; its own local position is where each clone flies to.
    /// </summary>
    public GameObject EnergyPeach;
    /// <summary>
    /// Template cloned for each skill-name popup.
    /// </summary>
    public UILabel SkillName;
    /// <summary>
    /// Template for the flying time icon, and also the point each time clone flies to.
    /// </summary>
    public UISprite TimeSprite;
    /// <summary>
    /// Last clone made by OnShowSpriteMove. It is overwritten on each spawn, so the tween callbacks
    /// only recognize the newest one.
    /// </summary>
    private GameObject EnergyObj;//桃子
    // Use this for initialization
    void Start() {
        // Each delegate type must match the argument list the event is broadcast with; every
        // listener here is removed with the same signature in OnDestroy.
        Messenger.AddListener<int, GameObject ,int>(OnEnemyDropOut, EEnemyEventType.EN_ENEMY_DROPOUT);
        Messenger.AddListener<int, GameObject ,int>(OnBossDropOut, EBossEventType.EN_BOSS_DROPOUT);
        Messenger.AddListener<int, GameObject ,int>(OnRandomBossDropOut, EBossEventType.EN_RANDOMBOSS_DROPOUT);
        Messenger.AddListener<int, GameObject ,int>(OnNatureDropOut, ENatureEventType.EN_NATURE_DROPOUT);
        Messenger.AddListener<int, Vector3>(OnTimeDropOut, ENatureEventType.EN_TIME_DROPOUT);
        Messenger.AddListener<int, Vector3>(OnTowerDropOut, ENatureEventType.EN_TOWER_DROPOUT);
        Messenger.AddListener<int, Vector3>(OnSkillDropOut, ENatureEventType.EN_BUY_SKILL_DROPOUT);
        Messenger.AddListener<int, Vector3>(OnEnemyDropOutEnergy, EEnemyEventType.EN_ENEMY_DROPOUT_ENERGY);
        Messenger.AddListener<EEnemySkillType, CObject>(OnShowSkillName, EEnemyEventType.EN_ENEMY_SKILL_TO_UI);
    }

    /// <summary>
    /// 显示Boss掉落物
    /// </summary>
    /// <param name="number"></param>
    /// <param name="obj"></param>
    void OnBossDropOut(int number, GameObject obj ,int dropcolor) {
        GameObject BossObj = obj;
        ObscuredInt GainGold = number;
        // A null source object skips both popups. Otherwise the gold amount is shown if positive,
        // then the boss table is rolled, and a null roll shows no item.
        if(BossObj != null) {
            if(GainGold > 0) {
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, GainGold, BossObj.transform.position ,dropcolor);
            }

            CDropOutData DropOutModel = new CDropOutData();
            DropOutModel = ISingleton<CSystemDropOutDataManager>.Instance().GetBossDropOut();
            SetDropOutModel(DropOutModel, BossObj);
        }
    }

    /// <summary>
    /// 显示塔防掉落
    /// </summary>
    /// <param name="number"></param>
    /// <param name="position"></param>
    void OnTowerDropOut(int number, Vector3 position) {
        // Tower drops give gold only, with no table roll and the default label colour.
        int GainGold = number;
        if(GainGold > 0) {
            OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, GainGold, position);
        }
    }

    /// <summary>
    /// 显示购买技能掉落
    /// </summary>
    /// <param name="number"></param>
    /// <param name="position"></param>
    void OnSkillDropOut(int number, Vector3 position) {
        // There is no positivity check here: OnShowNumberBar skips zero, and a negative amount is
        // shown without a plus sign but not credited, because AddDropOutNumber ignores
        // non-positive values.
        int GainDiamond = number;
        OnShowNumberBar(EDropOutKind.EN_DROPOUT_DIAMOND, GainDiamond, position);
    }

    /// <summary>
    /// 显示时间掉落
    /// </summary>
    /// <param name="number"></param>
    /// <param name="obj"></param>
    void OnTimeDropOut(int number, Vector3 obj) {
        Vector3 Pos = obj;
        // The time icon flies back to TimeSprite's own position, and the credit always adds 5
        // seconds, whatever number is.
        OnShowSpriteMove(Pos, EDropOutKind.EN_DROPOUT_TIME, number, TimeSprite.gameObject);
    }

    void OnRandomBossDropOut(int number, GameObject obj ,int dropcolor) {
        GameObject BossObj = obj;
        int GainGold = number;
        // Same flow as the boss handler, but rolls the random-boss table.
        if(BossObj != null) {
            if(GainGold > 0) {
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, GainGold, BossObj.transform.position, dropcolor);
            }

            CDropOutData DropOutModel = new CDropOutData();
            DropOutModel = ISingleton<CSystemDropOutDataManager>.Instance().GetRandomBossDropOut();
            SetDropOutModel(DropOutModel, BossObj);
        }
    }

    /// <summary>
    /// 显示自然掉落物
    /// </summary>
    /// <param name="number"></param>
    /// <param name="obj"></param>
    void OnNatureDropOut(int number, GameObject obj ,int dropcolor) {
        GameObject BossObj = obj;
        int GainGold = number;
        // Same flow as the boss handler, but rolls the nature table.
        if(BossObj != null) {
            if(GainGold > 0) {
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, GainGold, BossObj.transform.position, dropcolor);
            }

            CDropOutData DropOutModel = new CDropOutData();
            DropOutModel = ISingleton<CSystemDropOutDataManager>.Instance().GetNatureDropOut();
            SetDropOutModel(DropOutModel, BossObj);
        }
    }

    /// <summary>
    /// 显示小怪掉落物
    /// </summary>
    /// <param name="number"></param>
    /// <param name="obj"></param>
    void OnEnemyDropOut(int number, GameObject obj ,int dropcolor) {
        GameObject BossObj = obj;
        int GainGold = number;
        // Same flow as the boss handler, but rolls the enemy table.
        if(BossObj != null) {
            if(GainGold > 0) {
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_GOLD, GainGold, BossObj.transform.position, dropcolor);
            }

            CDropOutData DropOutModel = new CDropOutData();
            DropOutModel = ISingleton<CSystemDropOutDataManager>.Instance().GetEnemyDropOut();
            SetDropOutModel(DropOutModel, BossObj);
        }
    }

    /// <summary>
    /// 显示体力字体掉落
    /// </summary>
    /// <param name="number"></param>
    void OnEnemyDropOutEnergy(int number, Vector3 obj) {
        Vector3 Pos = obj;
        // The energy credit is always 1, whatever number is passed.
        OnShowSpriteMove(Pos, EDropOutKind.EN_DROPOUT_ENERGY, number, EnergyPeach);
    }

    /// <summary>
    /// Maps a rolled entry's Kind code to a popup: 101 is diamonds and 201–204 are the four goods,
    /// matching the goods IDs credited in the data manager. Any other code, or a null entry, shows
    /// and credits nothing. Items use the default label colour even when the gold popup used
    /// another.
    /// </summary>
    void SetDropOutModel(CDropOutData DropOutModel, GameObject obj) {
        if(DropOutModel != null) {
            if(DropOutModel.Kind == 101) {  //元宝
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_DIAMOND, DropOutModel.Number, obj.transform.position);
            } else if(DropOutModel.Kind == 201) {  //食物1
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_FOOD1, DropOutModel.Number, obj.transform.position);
            } else if(DropOutModel.Kind == 202) {  //食物2
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_FOOD2, DropOutModel.Number, obj.transform.position);
            } else if(DropOutModel.Kind == 203) {  //食物3
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_FOOD3, DropOutModel.Number, obj.transform.position);
            } else if(DropOutModel.Kind == 204) {  //食物4
                OnShowNumberBar(EDropOutKind.EN_DROPOUT_FOOD4, DropOutModel.Number, obj.transform.position);
            }
        }
    }

    /// <summary>
    /// 显示掉落物数值
    /// </summary>
    /// <param name="kind"></param>
    /// <param name="number"></param>
    /// <param name="Pos"></param>
    void OnShowNumberBar(EDropOutKind kind, int number, Vector3 Pos, int dropcolor = 0) {
        // Showing is what grants the reward, because the AddDropOutNumber call sits inside this
        // method. A missing KindSprite or a zero amount skips both the popup and the credit.
        if(KindSprite != null && number != 0) {
            GameObject NumBar = (GameObject)Instantiate(KindSprite.gameObject);

            if(NumBar != null) {
                //--调整位置大小，显示一个数值动画到界面
                Vector3 WorldPos = Camera.main.WorldToScreenPoint(Pos);
                Vector2 UIPos = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(WorldPos.x - 20, WorldPos.y + 35, 0));
                // Reparenting keeps the world scale and so changes localScale; saving and
                // restoring it keeps the template's own scale under this panel.
                Vector3 TempScale = NumBar.transform.localScale;
                NumBar.transform.parent = this.transform;
                NumBar.transform.localScale = TempScale;
                NumBar.transform.position = UIPos;
                // Tween positions are local to the parent, so the start is read back after the
                // world position is set. This default end point is used only for kinds the switch
                // does not handle.
                Vector3 BegPos = NumBar.transform.localPosition;
                Vector3 EndPos = new Vector3(BegPos.x, BegPos.y + 10);

                if(NumBar.activeSelf == false) {
                    NumBar.SetActive(true);
                }

                UISprite DropOutKindSprite = NumBar.GetComponent<UISprite>();
                if(DropOutKindSprite != null) {
                    switch(kind) {
                        case EDropOutKind.EN_DROPOUT_GOLD: { //金币
                                DropOutKindSprite.spriteName = "texture_common_coin";
                                // Gold starts 10 above the placed point and rises 30 more; the
                                // other kinds start 25 above and rise 10.
                                BegPos = new Vector3(BegPos.x, BegPos.y + 10);
                                EndPos = new Vector3(BegPos.x, BegPos.y + 30);
                                ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_GOLD, number);
                                break;
                            }
                        case EDropOutKind.EN_DROPOUT_DIAMOND: { //元宝
                                DropOutKindSprite.spriteName = "texture_goods_101";
                                BegPos = new Vector3(BegPos.x, BegPos.y + 25);
                                EndPos = new Vector3(BegPos.x, BegPos.y + 10);
                                ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_DIAMOND, number);
                                break;
                            }

                        case EDropOutKind.EN_DROPOUT_FOOD1: { //食物1
                                DropOutKindSprite.spriteName = "texture_goods_201";
                                BegPos = new Vector3(BegPos.x, BegPos.y + 25);
                                EndPos = new Vector3(BegPos.x, BegPos.y + 10);
                                ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_FOOD1, number);
                                break;
                            }
                        case EDropOutKind.EN_DROPOUT_FOOD2: { //食物2
                                DropOutKindSprite.spriteName = "texture_goods_202";
                                BegPos = new Vector3(BegPos.x, BegPos.y + 25);
                                EndPos = new Vector3(BegPos.x, BegPos.y + 10);
                                ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_FOOD2, number);
                                break;
                            }
                        case EDropOutKind.EN_DROPOUT_FOOD3: { //食物3
                                DropOutKindSprite.spriteName = "texture_goods_203";
                                BegPos = new Vector3(BegPos.x, BegPos.y + 25);
                                EndPos = new Vector3(BegPos.x, BegPos.y + 10);
                                ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_FOOD3, number);
                                break;
                            }
                        case EDropOutKind.EN_DROPOUT_FOOD4: { //食物4
                                DropOutKindSprite.spriteName = "texture_goods_204";
                                BegPos = new Vector3(BegPos.x, BegPos.y + 25);
                                EndPos = new Vector3(BegPos.x, BegPos.y + 10);
                                ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_FOOD4, number);
                                break;
                            }
                        case EDropOutKind.EN_DROPOUT_TIME: { //时间
                                DropOutKindSprite.spriteName = "texture_scenetask_addtime";
                                BegPos = new Vector3(BegPos.x, BegPos.y + 25);
                                EndPos = new Vector3(BegPos.x, BegPos.y + 10);
                                ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(EDropOutKind.EN_DROPOUT_TIME, number);
                                break;
                            }
                    }

                    // Label format: 25 gives +25, and -3 gives -3.
                    UILabel DropOutLabel = NumBar.GetComponentInChildren<UILabel>();

                    if(DropOutLabel != null) {
                        if(number > 0) {
                            DropOutLabel.text = "+" + number.ToString();
                        } else {
                            DropOutLabel.text = number.ToString();
                        }
                        // dropcolor 0 is white text with a dark brown outline, 1 is green text
                        // with the same outline, and 2 is white text with a red outline. Any other
                        // value keeps the template's styling.
                        if(dropcolor == 0) {
                            DropOutLabel.applyGradient = false;
                            DropOutLabel.effectStyle = UILabel.Effect.Outline;
                            DropOutLabel.effectColor = new Color(77f /255f, 50f /255f, 31f /255f );
                            DropOutLabel.effectDistance = new Vector2(1f, 1f);
                            DropOutLabel.color = Color.white;
                        } else if(dropcolor == 1) {
                            DropOutLabel.applyGradient = false;
                            DropOutLabel.effectStyle = UILabel.Effect.Outline;
                            DropOutLabel.effectColor = new Color(77f /255f, 50f /255f, 31f /255f);
                            DropOutLabel.effectDistance = new Vector2(1f, 1f);
                            DropOutLabel.color = new Color(102f /255f, 255f /255f, 0);
                        } else if(dropcolor == 2) {
                            DropOutLabel.applyGradient = false;
                            DropOutLabel.effectStyle = UILabel.Effect.Outline;
                            DropOutLabel.effectColor = new Color(255f /255f, 63f /255f, 48f /255f);
                            DropOutLabel.effectDistance = new Vector2(1f, 1f);
                            DropOutLabel.color = Color.white;
                        }
                    }
                }

                // Both tweens end at 1.5 s: the rise runs from 0 to 1.5 s and the fade from 0.5 to
                // 1.5 s, after which OnTweenAlphaFinished destroys the popup.
                AddToweenPosition(NumBar, BegPos, EndPos, 1.5f, 0f, UITweener.Method.EaseOut);
                AddToweenAlpha(NumBar, 1f, 0f, 1f, 0.5f, UITweener.Method.EaseOut);

            }
        }
    }

    /// <summary>
    /// Spawns a clone of the given icon under the template's own parent and lifts it from a point
    /// 25 px right and 55 px up of the source. It credits the reward, then either fades the clone
    /// out in place or flies it to the template's position.
    /// </summary>
    void OnShowSpriteMove(Vector3 obj, EDropOutKind kind, int num, GameObject sprite) {
        if(sprite != null) {
            // Each call overwrites EnergyObj, for time icons too, so the callbacks' special energy
            // handling applies to whichever clone was spawned last.
            EnergyObj = (GameObject)Instantiate(sprite);
            if(EnergyObj != null) {
                //--调整位置大小，显示一个数值动画到界面
                Vector3 WorldPos = Camera.main.WorldToScreenPoint(obj);
                Vector2 UIPos = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(WorldPos.x + 25, WorldPos.y + 55, 0));
                Vector3 TempScale = EnergyObj.transform.localScale;
                EnergyObj.transform.parent = sprite.transform.parent;
                EnergyObj.transform.localScale = TempScale;
                EnergyObj.transform.position = UIPos;
                Vector3 BegPos = EnergyObj.transform.localPosition;
                Vector3 EndPos = new Vector3(BegPos.x, BegPos.y + 40);
                Vector3 NumBarPos = sprite.transform.localPosition;
                if(EnergyObj.activeSelf == false) {
                    EnergyObj.SetActive(true);
                }
                // Crediting comes before the IsEnergyMax check, so that check already counts this
                // pickup.
                ISingleton<CSystemDropOutDataManager>.Instance().AddDropOutNumber(kind, num);
                // At max energy the icon rises for 0.5 s and fades from 0.5 to 0.7 s. Otherwise it
                // rises for 1.5 s, then a second position tween moves it to NumBarPos from 1.5 to
                // 2.0 s while it fades from 1.8 to 2.0 s. The delays make the two position tweens
                // run one after the other.
                if(kind == EDropOutKind.EN_DROPOUT_ENERGY &&
                    ISingleton<CGameSceneControl>.Instance().IsEnergyMax()) {
                    AddToweenPosition(EnergyObj, BegPos, EndPos, 0.5f, 0f, UITweener.Method.EaseOut);
                    AddToweenAlpha(EnergyObj, 1f, 0f, 0.2f, 0.5f, UITweener.Method.EaseOut);
                } else {
                    AddToweenPosition(EnergyObj, BegPos, EndPos, 1.5f, 0f, UITweener.Method.EaseOut);
                    AddToweenPosition(EnergyObj, EndPos, NumBarPos, 0.5f, 1.5f, UITweener.Method.EaseOut);
                    AddToweenAlpha(EnergyObj, 1f, 0f, 0.2f, 1.8f, UITweener.Method.EaseOut);
                }
            }
        }
    }

    /// <summary>
    /// 显示技能名称
    /// </summary>
    /// <param name="skillType"></param>
    /// <param name="action"></param>
    void OnShowSkillName(EEnemySkillType skillType, CObject action) {
        // Pops up the skill's configured name above the acting object, with the enum value used as
        // the item ID for the lookup. A skill type with no config entry shows nothing.
        GameObject obj = action.Obj;

        CEnemySkillData data = ISingleton<CEnemySkillConfig>.Instance().GetEnemySkillByItemID((int)skillType);
        if(data != null) {
            GameObject SkillNameObj = (GameObject)Instantiate(SkillName.gameObject);

            if(SkillNameObj != null) {
                //--调整位置大小，显示一个数值动画到界面
                Vector3 WorldPos = Camera.main.WorldToScreenPoint(obj.transform.position);
                Vector2 UIPos = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(WorldPos.x + 25, WorldPos.y + 35, 0));
                Vector3 TempScale = SkillNameObj.transform.localScale;
                // Names the clone after the source object, so popups from different sources can be
                // told apart in the hierarchy.
                SkillNameObj.name = "SkillName_" + obj.name;
                SkillNameObj.transform.parent = this.transform;
                SkillNameObj.transform.localScale = TempScale;
                SkillNameObj.transform.position = UIPos;
                // Starts 20 left of the placed point and sinks 10 over 2.5 s, fading from 0.5 to
                // 2.5 s.
                Vector3 BegPos = SkillNameObj.transform.localPosition - new Vector3(20, 0, 0);
                Vector3 EndPos = new Vector3(BegPos.x, BegPos.y - 10);

                if(SkillNameObj.activeSelf == false) {
                    SkillNameObj.SetActive(true);
                }

                UILabel SkillLabel = SkillNameObj.GetComponentInChildren<UILabel>();

                if(SkillLabel != null) {
                    SkillLabel.text = data.Name_;

                    // For attribute immunity the configured name is replaced. An enemy's attribute
                    // 1–6 picks one character as a prefix to the immunity text, and any other
                    // value leaves the prefix empty. A tower action gets a fixed text instead.
                    if(skillType == EEnemySkillType.AttributeImmune) {
                        if(action is CEnemyAction) {
                            CEnemyAction act = (CEnemyAction)action;
                            int Attribute = (int)act.Data_.templete_.Attribute_;
                            string AttributeName = string.Empty;
                            switch(Attribute) {
                                case 1:
                                    AttributeName = "金";
                                    break;
                                case 2:
                                    AttributeName = "木";
                                    break;
                                case 3:
                                    AttributeName = "土";
                                    break;
                                case 4:
                                    AttributeName = "水";
                                    break;
                                case 5:
                                    AttributeName = "火";
                                    break;
                                case 6:
                                    AttributeName = "妖";
                                    break;
                            }
                            SkillLabel.text = AttributeName + "免疫";
                        } else if(action is CTowerAction) {
                            SkillLabel.text = "无效";
                        }
                    }
                }

                AddToweenPosition(SkillNameObj, BegPos, EndPos, 2.5f, 0f, UITweener.Method.EaseOut);
                AddToweenAlpha(SkillNameObj, 1f, 0f, 2f, 0.5f, UITweener.Method.EaseOut);

            }
        }
    }

    /// <summary>
    /// 添加位移
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="duration"></param>
    /// <param name="delay"></param>
    /// <param name="method"></param>
    /// <param name="style"></param>
    void AddToweenPosition(GameObject obj, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once) {
        // Adds a new component on each call instead of reusing one, so several tweens can sit on
        // one object; with Style.Once each plays once after its delay. Every tween added here
        // reports to OnTweenPositionFinished.
        if(obj != null) {
            TweenPosition TP = obj.AddComponent<TweenPosition>();
            if(TP != null) {
                TP.from = from;
                TP.to = to;
                TP.method = method;
                TP.style = style;
                TP.duration = duration;
                TP.delay = delay;
                TP.enabled = true;
            }
            EventDelegate.Add(TP.onFinished, OnTweenPositionFinished);
        }
    }

    /// <summary>
    /// 添加渐变
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="duration"></param>
    /// <param name="delay"></param>
    /// <param name="method"></param>
    /// <param name="style"></param>
    void AddToweenAlpha(GameObject obj, float from, float to, float duration, float delay, UITweener.Method method = UITweener.Method.Linear, UITweener.Style style = UITweener.Style.Once) {
        if(obj != null) {
            // Same pattern as AddToweenPosition, for opacity; every tween added here reports to
            // OnTweenAlphaFinished.
            TweenAlpha TA = obj.AddComponent<TweenAlpha>();
            if(TA != null) {
                TA.from = from;
                TA.to = to;
                TA.method = method;
                TA.style = style;
                TA.duration = duration;
                TA.delay = delay;
                TA.enabled = true;
            }
            EventDelegate.Add(TA.onFinished, OnTweenAlphaFinished);
        }
    }

    /// <summary>
    /// Runs when any position tween ends, including both legs of a flying icon. Only the newest
    /// flying clone at max energy turns on its PeachDestroy child.
    /// </summary>
    void OnTweenPositionFinished() {
        if(UITweener.current.gameObject == EnergyObj && ISingleton<CGameSceneControl>.Instance().IsEnergyMax()) {
            EnergyObj.transform.FindChild("PeachDestroy").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Every alpha tween ends by destroying its object, popups included. If the newest flying clone
    /// finishes while the newbie guide is unfinished, the energy guide step starts. At max energy
    /// the destroy waits 1 s, so the PeachDestroy child enabled by the position callback stays
    /// visible for that second.
    /// </summary>
    void OnTweenAlphaFinished() {
        if(UITweener.current.gameObject == EnergyObj && CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide == false) {
            ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.Battle_GetEnergy);
        }
        if(ISingleton<CGameSceneControl>.Instance().IsEnergyMax()) {
            Destroy(UITweener.current.gameObject, 1f);
        } else {
            Destroy(UITweener.current.gameObject);
        }
    }

    /// <summary>
    /// Removes the nine listeners added in Start, so a destroyed manager receives no more events.
    /// </summary>
    void OnDestroy() {
        Messenger.RemoveListener<int, GameObject ,int>(OnEnemyDropOut, EEnemyEventType.EN_ENEMY_DROPOUT);
        Messenger.RemoveListener<int, GameObject ,int>(OnBossDropOut, EBossEventType.EN_BOSS_DROPOUT);
        Messenger.RemoveListener<int, GameObject ,int>(OnRandomBossDropOut, EBossEventType.EN_RANDOMBOSS_DROPOUT);
        Messenger.RemoveListener<int, GameObject ,int>(OnNatureDropOut, ENatureEventType.EN_NATURE_DROPOUT);
        Messenger.RemoveListener<int, Vector3>(OnTowerDropOut, ENatureEventType.EN_TOWER_DROPOUT);
        Messenger.RemoveListener<int, Vector3>(OnTimeDropOut, ENatureEventType.EN_TIME_DROPOUT);
        Messenger.RemoveListener<int, Vector3>(OnSkillDropOut, ENatureEventType.EN_BUY_SKILL_DROPOUT);
        Messenger.RemoveListener<int, Vector3>(OnEnemyDropOutEnergy, EEnemyEventType.EN_ENEMY_DROPOUT_ENERGY);
        Messenger.RemoveListener<EEnemySkillType, CObject>(OnShowSkillName, EEnemyEventType.EN_ENEMY_SKILL_TO_UI);
    }


}
