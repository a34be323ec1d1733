/*
 * Drives one health bar in the battle UI. After Start, it polls every 0.02 seconds and fetches the
 * CObject registered in CBattleBloodDataManager under the bar's own GameObject. It casts that
 * object according to BloodFlag_ and refreshes the display. Enemy and boss bars also follow their
 * unit on screen, while nature, fortress and crystal bars stay where they were placed; a crystal
 * bar shows a number instead of a fill. Once the registry has no entry for the bar, the bar
 * destroys itself, and OnDestroy stops the polling.
 */
using UnityEngine;
using Calratec;

public class CBattleBloodUIItemManager: MonoBehaviour
{
    public UISprite BloodUp_;
    public UILabel BloodNumberLabel_;
    /// <summary>
    /// Chooses the action type that the registered object is cast to. That object must be of the
    /// matching type, or the cast throws.
    /// </summary>
    public Blood BloodFlag_;

    private Vector2 ScreenPoint_;
    private Vector3 WorldPoint_;

    private CEnemyAction EnemtAction;
    private CBossAction BossAction;
    private CNatureAction NatureAction;
    private CCrystalAction CrystalAction;
    private CFortressAction FortressAction;

    void Start()
    {
        // A zero flag means the bar never starts polling and stays static.
        if (BloodFlag_ != 0)
        {
            InvokeRepeating("UpdateBloodInfo", 0, 0.02f);
        }
    }

    private void UpdateBloodInfo()
    {
        if (BloodFlag_ == Blood.EN_ENEMY)
        {
            EnemtAction = (CEnemyAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (EnemtAction != null)
            {
                // Projects the unit's world position to screen pixels and moves 50 pixels up. It
                // then converts back to world space through the NGUI camera, so the bar sits above
                // the unit.
                ScreenPoint_ = Camera.main.WorldToScreenPoint(EnemtAction.Obj.transform.position);
                WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y + 50));
                transform.position = WorldPoint_;
                // Multiplying by 1f forces float division: HP 30 of HPMax 120 gives 0.25, where
                // integer division would give 0.
                BloodUp_.fillAmount = EnemtAction.HP * 1f / EnemtAction.HPMax;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (BloodFlag_ == Blood.EN_BOSS)
        {
            BossAction = (CBossAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (BossAction != null)
            {
                ScreenPoint_ = Camera.main.WorldToScreenPoint(BossAction.Obj.transform.position);
                WorldPoint_ = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(ScreenPoint_.x, ScreenPoint_.y + 50));
                transform.position = WorldPoint_;
                BloodUp_.fillAmount = BossAction.HP * 1f / BossAction.HPMax;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (BloodFlag_ == Blood.EN_NATURE)
        {
            NatureAction = (CNatureAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (NatureAction != null)
            {
                BloodUp_.fillAmount = NatureAction.HP * 1f / NatureAction.HPMax;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (BloodFlag_ == Blood.EN_CRYSTAL)
        {
            CrystalAction = (CCrystalAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if (CrystalAction != null)
            {
        	    BloodNumberLabel_.text = CrystalAction.CurHp_.ToString();
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else if (BloodFlag_ == Blood.EN_FORTRESS)
        {
            FortressAction = (CFortressAction)ISingleton<CBattleBloodDataManager>.Instance().GetActionByGameObject(gameObject);
            if(FortressAction != null)
            {
                BloodUp_.fillAmount = FortressAction.HP * 1f / FortressAction.HPMax;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }


    void OnDestroy()
    {
        if (IsInvoking("UpdateBloodInfo"))
        {
            CancelInvoke("UpdateBloodInfo");
        }
    }
    
}
