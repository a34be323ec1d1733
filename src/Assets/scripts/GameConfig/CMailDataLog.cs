namespace Calratec
{
    /// <summary>
    /// 领取邮件日志
    /// </summary>
    public class CMailDataLog
    {
        public long Mail_id;            // 邮件ID

        public CMailDataLog()
        {
        }

        public void ForTest(long mailid)
        {
            Mail_id = mailid;
        }
    }
}
