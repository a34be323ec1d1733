/*
 * Plain holders for a player's account and session values and a login endpoint record, with no
 * logic.
 */
using System;

namespace Calratec
{
	public class CPlayerData
    {
        /// <summary>
        /// UseID starts at -1 and the id strings start empty. The three time strings start as the
        /// current local time in "yyyy-MM-dd HH:mm:ss" form.
        /// </summary>
        public CPlayerData()
        {
            UseID = -1;
            Account_id = string.Empty;
			Old_Account_id = string.Empty;
			SessionId = string.Empty;
			CreateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");;
			LoginTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");;
			LastLogoutTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");;
        }
		
		public void 	ForTest()
		{
		}
		
		// 创建时间
		public string 			CreateTime;
		
		// 上次下线时间
		public string			LastLogoutTime;
		
		// 登录时间
		public string			LoginTime;
		
		// 服务器玩家ID
		public long				UseID;
		
		// 帐号ID
		public string 			Account_id;
		
		// 旧帐号
		public string			Old_Account_id;

        // session
        public string SessionId;
    }

	public class CLoginIp
	{
		public  string type;
		public  string vesion;
		public  string ipcheck;
		public  string ipport;
	}
}
