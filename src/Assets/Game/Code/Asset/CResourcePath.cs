/// 资源加载路径
public class CResourcePath
{
    //  ui面板
    public const string UI_LOGIN_PANEL = "prefab_ui_login_panel";
    /// <summary>
    /// Each constant is a prefab name of the form "prefab_ui_&lt;name&gt;_panel", and being const
    /// it is inlined into each caller at compile time.
    /// </summary>
    public const string UI_SETTING_PANEL = "prefab_ui_setting_panel";
    public const string UI_HELP_PANEL = "prefab_ui_help_panel";
    public const string UI_DOWNLOAD_PANEL = "prefab_ui_download_panel";
    public const string UI_UPDATE_PANEL = "prefab_ui_update_panel";
    /// <summary>
    /// The constant name and its value differ here, so search for the value string when locating
    /// the prefab.
    /// </summary>
    public const string UI_USERXIEYI_PANEL = "prefab_ui_agreement_panel";
    /// <summary>
    /// The value uses "customer", which differs from the spelling in the constant name.
    /// </summary>
    public const string UI_CUSTORM_PANEL = "prefab_ui_customer_panel";
    public const string UI_WORLD_PANEL = "prefab_ui_world_panel";
    /// <summary>
    /// Same "prefab_ui_..._panel" pattern; the constant carries a doubled UI_ prefix that its value
    /// does not.
    /// </summary>
    public const string UI_UI_ACHIEVEMENT_PANEL = "prefab_ui_achievement_panel";
    public const string UI_SHOP_PANEL = "prefab_ui_shop_panel";
    public const string UI_MAIL_PANEL = "prefab_ui_mail_panel";
    /// <summary>
    /// A separate prefab from UI_MAIL_DETAILS_SHOW_PANEL below; the two mail detail views do not
    /// share a name.
    /// </summary>
    public const string UI_MAIL_DETAILS_RECEVICE_PANEL = "prefab_ui_mail_details_recevice_panel";
    public const string UI_HEROPREVIEW_PANEL = "prefab_ui_heropreview_panel";
    public const string UI_HEROINFO_PANEL = "prefab_ui_heroinfo_panel";
    public const string UI_ENEMYPREVIEW_PANEL = "prefab_ui_enemypreview_panel";
    public const string UI_DEBRISLIST_PANEL = "prefab_ui_debrislist_panel";
    public const string UI_DAYCHECK_PANEL = "prefab_ui_daycheck_panel";
    /// <summary>
    /// Carries a doubled UI_ prefix like UI_UI_ACHIEVEMENT_PANEL.
    /// </summary>
    public const string UI_UI_DAYTASK_PANEL = "prefab_ui_daytask_panel";
    public const string UI_DEVELOP_PANEL = "prefab_ui_develop_panel";
    public const string UI_DEVELOP_UPGRADE_PANEL = "prefab_ui_develop_upgrade_panel";
    public const string UI_LATERDOWNLOAD_PANEL = "prefab_ui_laterdownload_panel";
    public const string UI_RECHARGE_PANEL = "prefab_ui_recharge_panel";
    public const string UI_NOVICESREWARD_PANEL = "prefab_ui_novicesreward_panel";
    public const string UI_PREMIUMGIFT_PANEL = "prefab_ui_premiumgift_panel";
    /// <summary>
    /// The value uses "scenelevel" rather than "scene".
    /// </summary>
    public const string UI_SCENE_PANEL = "prefab_ui_scenelevel_panel";
    public const string UI_SELECTTOWER_PANEL = "prefab_ui_selecttower_panel";
    public const string UI_EVERYDAYREWARD_PANEL = "prefab_ui_everydayreward_panel";
    public const string UI_GAME_PANEL = "prefab_ui_game_panel";
    public const string UI_WINSETTLE_PANEL = "prefab_ui_winsettle_panel";
    public const string UI_FAILSETTLE_PANEL = "prefab_ui_failsettle_panel";
    public const string UI_TASK_PANEL = "prefab_ui_task_panel";
    public const string UI_BOSSCOME_PANEL = "prefab_ui_bosscome_panel";
    public const string UI_BATTLESETTING_PANEL = "prefab_ui_battlesetting_panel";
    /// <summary>
    /// The value uses "newmonster", not the wording of the constant name.
    /// </summary>
    public const string UI_NEW_ENMEY_PANEL = "prefab_ui_newmonster_panel";
    public const string UI_RECOVER_PANEL = "prefab_ui_recover_panel";
    public const string UI_DIALOG_PANEL = "prefab_ui_dialog_panel";
    /// <summary>
    /// Distinct from UI_GOODSLIST_PANEL; every value in this class is unique, so no two constants
    /// resolve to the same prefab.
    /// </summary>
    public const string UI_GOODS_PANEL = "prefab_ui_goods_panel";
    public const string UI_GOODSLIST_PANEL = "prefab_ui_goodslist_panel";
    public const string UI_NEWBIEGUIDE_PANEL = "prefab_ui_newbieguide_panel";
    public const string UI_WAITING_PANEL = "prefab_ui_waiting_panel";
    public const string UI_MAIL_DETAILS_SHOW_PANEL = "prefab_ui_mail_details_show_panel";
    /// <summary>
    /// The value drops the GAME_UI part of the constant name.
    /// </summary>
    public const string UI_GAME_UI_ORDER_PANEL = "prefab_ui_order_panel";
    public const string UI_GAME_UI_ENERGY_PANEL = "prefab_ui_energy_panel";
    public const string UI_SHARE_PANEL = "prefab_ui_share_panel";
    public const string UI_LOADING_PANEL = "prefab_ui_loading_panel";
    /// <summary>
    /// Last entry; a new panel needs only one more constant that follows the same value pattern.
    /// </summary>
    public const string UI_PHONEBIND_PANEL = "prefab_ui_phonebind_panel";
}
