/*
 * Holds one mail record and parses its attached goods from a text form. SetGoodsData turns a
 * string such as "101_2|205_1" into a list of CGoodsData and stores it as ShowWelfare or
 * ReceviceWelfare depending on Type, so Type must be set before SetGoodsData is called. The class
 * is marked [System.Serializable], its fields are plain values rather than obscured ones, and OBj
 * holds a GameObject reference with no logic attached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 邮件数据
    /// </summary>
    [System.Serializable]
    public class CMailData
    {
        private long id_;
        public long ID
        {
            get
            {
                return id_;
            }
            set
            {
                id_ = value;
            }
        }
        private EMailType type_;
        public EMailType Type
        {
            get
            {
                return type_;
            }
            set
            {
                type_ = value;
            }
        }

        private string title_;
        public string Title
        {
            get
            {
                return title_;
            }
            set
            {
                title_ = value;
            }
        }

        private string fromName_;
        public string FromName
        {
            get
            {
                return fromName_;
            }
            set
            {
                fromName_ = value;
            }
        }

        private string desc_;
        public string Desc
        {
            get
            {
                return desc_;
            }
            set
            {
                desc_ = value;
            }
        }
        /// <summary>
        /// Url starts as string.Empty, while the other strings start as null.
        /// </summary>
        private string Url_ = string.Empty;
        public string Url
        {
            get
            {
                return Url_;
            }
            set
            {
                Url_ = value;
            }
        }
        private List<CGoodsData> receviceWelfare_;
        public List<CGoodsData> ReceviceWelfare
        {
            get
            {
                return receviceWelfare_;
            }
            set
            {
                receviceWelfare_ = value;
            }
        }
        private List<CGoodsData> showWelfare_;
        public List<CGoodsData> ShowWelfare
        {
            get
            {
                return showWelfare_;
            }
            set
            {
                showWelfare_ = value;
            }
        }
        private string startDate_;
        public string StartData
        {
            get
            {
                return startDate_;
            }
            set
            {
                startDate_ = value;
            }
        }
        /// <summary>
        /// EndData is an int array while StartData is a string; nothing here relates the two or
        /// checks their format.
        /// </summary>
        private int[] endDate_;
        public int[] EndData
        {
            get
            {
                return endDate_;
            }
            set
            {
                endDate_ = value;
            }
        }
        private int sortFlag_;
        public int SortFlag
        {
            get
            {
                return sortFlag_;
            }
            set
            {
                sortFlag_ = value;
            }
        }

        public GameObject OBj;

        private bool isCheck_ = false;

        public bool IsCheck
        {
            get { return isCheck_; }
            set { isCheck_ = value; }
        }
        /// <summary>
        /// Splits one token on '_' and parses the first two parts as ID and Number; for example,
        /// "101_2" gives ID 101 and Number 2. Any parts after the second are ignored. A token with
        /// no '_' throws IndexOutOfRangeException, and a non-numeric part throws FormatException
        /// from int.Parse.
        /// </summary>
        private CGoodsData GetGoodsData(string value)
        {
            string[] temp = value.Split('_');
            CGoodsData cgd = new CGoodsData();
            cgd.ID = int.Parse(temp[0]);
            cgd.Number = int.Parse(temp[1]);
            return cgd;
        }
        /// <summary>
        /// Value must not be null, because Equals is called on it. An empty string gives an empty
        /// list, not null, and that empty list still replaces the previously stored one.
        /// </summary>
        public void SetGoodsData(string Value)
        {
            List<CGoodsData> goodslist = new List<CGoodsData>();

            if (!Value.Equals(string.Empty))
            {
                if (!Value.Contains("|"))
                {
                    goodslist.Add(GetGoodsData(Value));
                }
                else
                {
                    // For example, "101_2|205_1" splits into two tokens and yields two goods. A
                    // trailing '|' leaves an empty token, and int.Parse throws FormatException on
                    // it.
                    string[] temp = Value.Split('|');
                    for (int i = 0; i < temp.Length; i++)
                    {
                        goodslist.Add(GetGoodsData(temp[i]));
                    }
                }
            }
            // Notice mails keep the goods as ShowWelfare, and every other type keeps them as
            // ReceviceWelfare; the list not chosen is left as it was.
            if (type_ == EMailType.EN_MAIL_NOTICE)
            {
                showWelfare_ = goodslist;
            }
            else
            {
                receviceWelfare_ = goodslist;
            }
        }
    }
}
