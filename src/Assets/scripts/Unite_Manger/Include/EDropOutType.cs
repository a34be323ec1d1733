public enum EDropOutType
{
    /// <summary>
    /// Starts at 1, so zero names no drop source.
    /// </summary>
    EN_DROPOUT_BOSS=1,        //BOSS掉落
    EN_DROPOUT_RANDOMBOSS=2,  //随机boss掉落
    EN_DROPOUT_NATURE=3,      //矿石掉落
    EN_DROPOUT_ENEMY=4,       //敌人掉落
}
