/*
 * One row of the mail list. SetInformation binds a CMailData to the labels. Tapping a notice row
 * or the Receive button asks CSystemMailDataManager to fetch that mail's details. Tapping a
 * welfare row only broadcasts a selection for highlighting. When EN_GET_SINGLE_MAIL_COMPLETE
 * arrives, every enabled row hears it, and only the row with the matching ID stores the full data.
 * That row then links itself through OBj, publishes it as CurChoiseDetails and opens the receive
 * or show panel.
 */
using System;
using Calratec;
using UnityEngine;

public class CSystemMailGridItemManager : MonoBehaviour
{

    public UISprite MailIcon;
    public UILabel MailTitle;
    public UILabel MailFrom;
    public UILabel MailDate;
    public UISprite NewMail;

    public GameObject Receive;

    /// <summary>
    /// Set by SetInformation. The event and click handlers dereference it, so a row must be bound
    /// before it is enabled and used.
    /// </summary>
    private CMailData MailData_;

    private void OnEnable()
    {
        UIEventListener.Get(Receive).onPress += OnGotoMailDetailEvent;
        UIEventListener.Get(Receive).onClick += OnGotoMailDetailEvent;
        UIEventListener.Get(gameObject).onClick += OnGotoMailDetailEvent;
        Messenger.AddListener<CMailData>(OnGetMailDetailsHandleEvent, ESystemEventType.EN_GET_SINGLE_MAIL_COMPLETE);
    }

    private void OnDisable()
    {
        UIEventListener.Get(Receive).onPress -= OnGotoMailDetailEvent;
        UIEventListener.Get(Receive).onClick -= OnGotoMailDetailEvent;
        UIEventListener.Get(gameObject).onClick -= OnGotoMailDetailEvent;
        Messenger.RemoveListener<CMailData>(OnGetMailDetailsHandleEvent, ESystemEventType.EN_GET_SINGLE_MAIL_COMPLETE);
    }

    private void OnGetMailDetailsHandleEvent(CMailData data)
    {
        // Each row gets the same broadcast, so the ID comparison ensures exactly the requested row
        // opens a panel.
        if (data.ID == MailData_.ID)
        {
            MailData_ = data;
            // OBj lets the list window rename or destroy this row later and lets the details
            // window name it in EN_MAIL_GRID_ITEM.
            MailData_.OBj = gameObject;
            ISingleton<CSystemMailDataManager>.Instance().CurChoiseDetails = MailData_;
            // Welfare mails open the receive panel, which has a collect button. Everything else
            // opens the read-only show panel.
            if (MailData_.Type == EMailType.EN_MAIL_WELFARE)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_MAIL_DETAILS_RECEVICE_PANEL, 0);
            }
            else
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_MAIL_DETAILS_SHOW_PANEL, 0);
            }
        }
    }

    /// <summary>
    /// Plays the button sound for every press event, but forwards the press state only for the
    /// Receive button.
    /// </summary>
    private void OnGotoMailDetailEvent(GameObject obj, bool press)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (obj == Receive)
        {
            CGlobleConfig.OnPressHandleEvent(obj, press);
        }
    }

    private void OnGotoMailDetailEvent(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (obj == Receive)
        {
            ISingleton<CSystemMailDataManager>.Instance().getMailDataDetails(MailData_.ID);
        }
        else if (obj == gameObject)
        {
            if (MailData_.Type == EMailType.EN_MAIL_NOTICE)
            {
                ISingleton<CSystemMailDataManager>.Instance().getMailDataDetails(MailData_.ID);
            }
            else
            {
                // A welfare row tap only moves the highlight. Its details are fetched through the
                // Receive button.
                Messenger.Broadcast<GameObject>(EUIEventType.EN_UI_MAIL_SELECTMAIL, gameObject);
            }
        }
    }

    public void SetInformation(CMailData data)
    {
        MailData_ = data;

        if (MailData_ != null)
        {
            SetISshowNewMail(MailData_.IsCheck);
            SetIcoShow(MailData_.ID);
            SetTitle(MailData_.Title);
            SetFromName(MailData_.FromName);
            SetDate(MailData_.StartData);
            
            if (MailData_.Type == EMailType.EN_MAIL_NOTICE)
            {
                // Only ever hidden here, so a row's Receive button stays hidden if the row is
                // later rebound to a welfare mail.
                Receive.SetActive(false);
            }
        }
    }

    private void SetISshowNewMail(bool active)
    {
        // The new-mail marker shows while IsCheck is false.
        NewMail.gameObject.SetActive(!active);
    }

    private void SetIcoShow(long level)
    {

    }

    private void SetTitle(string title)
    {
        MailTitle.text = title;
    }

    private void SetFromName(string name)
    {
        MailFrom.text = name;
    }

    private void SetDate(string date)
    {
        MailDate.text = date;
    }

}
