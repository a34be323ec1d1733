/*
 * Singleton store shared by the mail screens. MailDataList feeds the list window. CurChoiseDetails
 * is set by a list row once a single mail's details arrive, and the details window reads it.
 * getMailDataDetails records the requested ID and then asks the network manager to fetch that
 * mail. InitMailData fills the list with ten locally built entries: IDs 0–4 are notices and 5–9
 * are welfare mails.
 */
using System;
using System.Collections.Generic;
using Calratec;

public class CSystemMailDataManager : ISingleton<CSystemMailDataManager>
{
    public List<CMailData> MailDataList = new List<CMailData>();
    public List<CMailData> HindMailDataList = new List<CMailData>();

    /// <summary>
    /// Keyed by mail ID. Dictionary.Add throws on a duplicate key, so the filler below can run only
    /// once on an empty dictionary.
    /// </summary>
    public Dictionary<long, CMailData> MailDataDetailsList = new Dictionary<long, CMailData>();

    public CMailData CurChoiseDetails;
    /// <summary>
    /// Holds the ID of the most recent details request. It is written before the network call, so
    /// it is already set when the reply is handled.
    /// </summary>
    public long ReadyReadMailID_;

    public void RemoveHindMail(long id)
    {
        // Linear scan that stops at the first matching ID. If the same ID is listed twice, only
        // the first copy is removed.
        for (int i = 0; i < HindMailDataList.Count; i++ )
        {
            if (HindMailDataList[i].ID == id)
            {
                HindMailDataList.RemoveAt(i);
                return;
            }
        }
    }

    public bool HindMailIsExist(long id)
    {
        for (int i = 0; i < HindMailDataList.Count; i++)
        {
            if (HindMailDataList[i].ID == id)
            {
                return true;
            }
        }
        return false;
    }


    private void InitDataList()
    {
        // The list is not cleared first, so a second call appends another ten entries with the
        // same IDs.
        for (int i = 0; i < 5; ++i)
        {
            CMailData mail = new CMailData();
            mail.ID = i;
            mail.Type = EMailType.EN_MAIL_NOTICE;
            mail.Title = "元旦更新预告";
            mail.FromName = "西游取经委员会";
            mail.StartData = "2014-21-25";

            MailDataList.Add(mail);
        }
        for (int i = 5; i < 10; ++i)
        {
            CMailData mail = new CMailData();
            mail.ID = i;
            mail.Type = EMailType.EN_MAIL_WELFARE;
            mail.Title = "西游福利大回放";
            mail.FromName = "西游取经委员会";
            mail.StartData = "2014-21-01";

            MailDataList.Add(mail);
        }
    }

    public void InitMailData()
    {
        InitDataList();
    }


    /// <summary>
    /// Builds full entries with the same ID split as InitDataList (0–4 notice, 5–9 welfare). Each
    /// entry carries two reward records, IDs 101 and 202 with counts 10 and 20.
    /// </summary>
    private void InitMailDataDetailsList()
    {
        for (int i = 0; i < 5; ++i)
        {
            CMailData MailData = new CMailData();

            MailData.Desc = "[00000000]喜迎[7c5c18FF]喜迎元旦，西游取经程序组即将在12月30日0:00-0:30期间更新元旦特别版，届时将无法登陆游戏。请大家提前做好准备。本次更新的主要内容有：\n            [514537]1、新增元旦礼包出售。\n            2、新增活动：欢乐砸蛋蛋\n            3、新增活动：欢乐砸蛋蛋\n           4、新增活动：欢乐砸蛋蛋\n            5、新增活动：欢乐砸蛋蛋\n            6、新增活动：欢乐砸蛋蛋\n[7c5c18FF]更新维护结束后，所有通关第一场景的玩家都将获得以下补偿";
            MailData.Title = "欢乐庆元旦跟新预告";
            MailData.FromName = "西游取经委员会";
            MailData.ID = i;
            MailData.Type = EMailType.EN_MAIL_NOTICE;
			MailData.ReceviceWelfare = new List<CGoodsData>();
		
			CGoodsData data = new CGoodsData();
			data.ID = 101;
			data.Number = 10;
			MailData.ReceviceWelfare.Add(data);
		
			CGoodsData data1 = new CGoodsData();
			data1.ID = 202;
			data1.Number = 20;
			MailData.ReceviceWelfare.Add(data1);

            MailDataDetailsList.Add(MailData.ID, MailData);
        }

        for (int i = 5; i < 10; ++i)
        {
            CMailData MailData = new CMailData();

            MailData.Desc = "[00000000]喜迎[7c5c18FF]各位辛苦保护唐僧的大哥哥大姐姐们，双十一离我们渐渐远去，双十二即将到来。西游取经委员会给大家又送福利啦：[00000000]喜迎[7c5c18FF]各位辛苦保护唐僧的大哥哥大姐姐们，双十一离我们渐渐远去，双十二即将到来。西游取经委员会给大家又送福利啦：[00000000]喜迎[7c5c18FF]各位辛苦保护唐僧的大哥哥大姐姐们，双十一离我们渐渐远去，双十二即将到来。西游取经委员会给大家又送福利啦：";
            MailData.Title = "西游福利大回放";
            MailData.FromName = "西游取经委员会";
            MailData.ID = i;
            MailData.Type = EMailType.EN_MAIL_WELFARE;
			MailData.ReceviceWelfare = new List<CGoodsData>();
		
			CGoodsData data = new CGoodsData();
			data.ID = 101;
			data.Number = 10;
			MailData.ReceviceWelfare.Add(data);
		
			CGoodsData data1 = new CGoodsData();
			data1.ID = 202;
			data1.Number = 20;
			MailData.ReceviceWelfare.Add(data1);

            MailDataDetailsList.Add(MailData.ID, MailData);
        }
    }

    public void getMailDataDetails(long id)
    {
        // Stored first so the ID is known whenever the network reply for this request comes back.
        ReadyReadMailID_ = id;
        ISingleton<CNetWorkDataManager>.Instance().GetEmailDetails(id);
    }
}
