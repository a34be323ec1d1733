/// <summary>
/// Mail categories: notices stored as 0 and welfare mails as 1.
/// </summary>
public enum EMailType
{
    EN_MAIL_NOTICE=0,               //公告类型
    EN_MAIL_WELFARE=1,              //福利类型
}
