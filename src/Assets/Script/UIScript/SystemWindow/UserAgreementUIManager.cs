/*
 * Shows the user agreement as pages that the left and right buttons step through. Start raises the
 * scroll panel one depth above the window and starts GetAgreement. GetAgreement downloads an HTML
 * page, keeps the body text, removes tags and every whitespace character, drops empty lines and
 * groups the rest into pages of MAX_LINE lines. CreateLabelShow copies the template label once per
 * page, stacks the copies by collider height and derives the page count from 320-unit steps, which
 * ScrollView uses to move the SpringPanel. A failed download shows an error dialog instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class CSystemuserAgreementUIManager : CBaseWindow
{
    private const int MAX_LINE = 17;

    public UILabel ShowAgreementLabel_;

    

    public GameObject ScrollPanel_;

    public GameObject LeftScrollButton_;

    public GameObject RightScrollButton_;

    public GameObject CloseButton_;

    private SpringPanel SpringPanel_;

    /// <summary>
    /// Highest page index, not the page count; CreateLabelShow sets it, and the page label shows it
    /// plus one.
    /// </summary>
    private int TotalLine;

    private int CurLineIndex;

    public UILabel ShowPageLabel_;

    private List<string> AgreementTextList = new List<string>();
    #region 初始化

    void Start()
    {
        // One depth above the window so that the scrolled text draws over it.
        ScrollPanel_.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;
        SpringPanel_ = ScrollPanel_.GetComponent<SpringPanel>();

        if (SpringPanel_ == null)
        {
            SpringPanel_ = ScrollPanel_.AddComponent<SpringPanel>();
        }

        ShowPageLabel_.text = string.Empty;

        StartCoroutine(GetAgreement());
    }

    void OnEnable()
    {
        UIEventListener.Get(LeftScrollButton_).onClick += OnButtonCallBack;
        UIEventListener.Get(RightScrollButton_).onClick += OnButtonCallBack;
        UIEventListener.Get(CloseButton_).onClick += OnButtonCallBack;
        AnimationStart(true);
    }

    void OnDisable()
    {
        UIEventListener.Get(LeftScrollButton_).onClick -= OnButtonCallBack;
        UIEventListener.Get(RightScrollButton_).onClick -= OnButtonCallBack;
        UIEventListener.Get(CloseButton_).onClick -= OnButtonCallBack;

    }
    #endregion

    private void ScrollView()
    {
        // Each page is 320 units of scroll, so index 2 targets y 640.
        SpringPanel_.target = new Vector3(0, 320 * CurLineIndex, 0);
        SpringPanel_.enabled = true;

        ShowPageLabel_.text = (CurLineIndex + 1)+"/"+ (TotalLine + 1);
    }

    private void OnButtonCallBack(GameObject Obj)
    {
        if (LeftScrollButton_ == Obj)
        {
            // At the first page the index is clamped and the method returns, so the scroll and the
            // label are left unchanged.
            CurLineIndex -= 1;
            if (CurLineIndex < 0)
            {
                CurLineIndex = 0;
                return;
            }

            ScrollView();
        }

        else if (RightScrollButton_ == Obj)
        {
            CurLineIndex += 1;

            if (CurLineIndex > TotalLine)
            {
                CurLineIndex = TotalLine;
                return;
            }

            ScrollView();
        }
        else if (CloseButton_ == Obj)
        {
            ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
        }
    }

    IEnumerator GetAgreement()
    {
        var www = new WWW("http://update.example/XieYi.html");
        yield return www;
        
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            var html = System.Text.Encoding.UTF8.GetString(www.bytes);

            string regex = "(?i)\\<body\\>([\\s\\S]*)\\<\\/body\\>";
            string body = Regex.Match(html, regex).ToString();

            string regexstr = "<[^>]*>";
            string str = Regex.Replace(body, regexstr, string.Empty, RegexOptions.IgnoreCase);

            char[] chars = { '\r', '\n' };
            var list = str.Split(chars);

            var agreelist = string.Empty;
            var count = 0;
            for (int i = 0; i < list.Length; i++)
            {
                if (count < MAX_LINE)
                {
                    var ret = "[\\s\\p{Zs}]";
                    // Removes every whitespace character, including spaces inside the line, not
                    // only those at the ends.
                    list[i] = Regex.Replace(list[i], ret, string.Empty, RegexOptions.IgnoreCase);
                    if (list[i].Equals(string.Empty))
                    {
                        continue;
                    }

                    count++;
                    agreelist += list[i] + "\n";
                }
                else
                {
                    // Only these four entities are decoded, once per finished page.
                    agreelist = agreelist.Replace("&quot;", "\"");
                    agreelist = agreelist.Replace("&lt;", "<");
                    agreelist = agreelist.Replace("&gt;", ">");
                    agreelist = agreelist.Replace("&middot;", "·");              
                    AgreementTextList.Add(agreelist);
                    agreelist = string.Empty;
                    count = 0;
                    // The line that found the page full has not been added yet, so stepping back
                    // reprocesses it as the first line of the next page.
                    i--;
                }
            }

            // Flushes the last, possibly partial, page; this runs even when the body is empty,
            // which leaves one empty page.
            agreelist = agreelist.Replace("&quot;", "\"");
            agreelist = agreelist.Replace("&lt;", "<");
            agreelist = agreelist.Replace("&gt;", ">");
            agreelist = agreelist.Replace("&middot;", "·");
            AgreementTextList.Add(agreelist);
            agreelist = string.Empty;
            CreateLabelShow();
        }
        else
        {
            var dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
            dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
            dialog.DestoryOnClick(true);
            dialog.ShowDialog("网络异常", "提示");
        }

        www.Dispose();
    }

    public void CreateLabelShow()
    {
        float y = 0;
        for (int i = 0; i < AgreementTextList.Count; i++)
        {
            var itemObj = Instantiate(ShowAgreementLabel_.gameObject) as GameObject;
            itemObj.name = i.ToString();
            itemObj.transform.parent = ShowAgreementLabel_.transform.parent;
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = new Vector3(0, -y, 0);
            itemObj.GetComponent<UILabel>().text = AgreementTextList[i];
            y += itemObj.GetComponent<BoxCollider>().size.y;
        }

        // The page count comes from total height, not from the number of labels: 1000 units of
        // text gives TotalLine 3, shown as 1/4.
        TotalLine = (int)(y / 320);
        // The template label is hidden so that only its copies show.
        ShowAgreementLabel_.gameObject.SetActive(false);
        CurLineIndex = 0;
        ScrollView();
    }
}
