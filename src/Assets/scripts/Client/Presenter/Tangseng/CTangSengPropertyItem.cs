/*
 * Displays one of six attribute values as an icon and a value/max label, and broadcasts its index
 * when clicked. The values are stored as ObscuredInt from the anti-cheat library.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CTangSengPropertyItem : MonoBehaviour
{

    public UILabel PropertyLabel_;
    public UISprite Icon_;
    private ObscuredInt SelectIndex;
    private ObscuredInt PropertyValue = 0;
    private ObscuredInt MaxProperty = 0;

    private void OnEnable()
    {
        Messenger.AddListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(gameObject).onClick += OnButtonClickHandleEvent;
    }

    private void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(OnButtonClickHandleEvent, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(gameObject).onClick -= OnButtonClickHandleEvent;
    }

    private void OnButtonClickHandleEvent(GameObject Obj)
    {
        // The sound plays for every click or guide callback, but only a call carrying this item's
        // object broadcasts the index.
        ISingleton<CAudioManager>.Instance().PlayAudio("raise");

        if (Obj == gameObject)
        {
            Messenger.Broadcast<int>(ESystemEventType.EN_TANGSENG_SELECT_PROPERTY, SelectIndex);
        }
    }

    public void SetInfo(int index, int property, int maxproperty)
    {
        SelectIndex = index;
        PropertyValue = property;
        // The maximum is read from the current crystal template.
        MaxProperty = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().MaxProperty;


        // Indices 0 to 5 map to six icons, so index 2 gives "texture_develop_tu"; any other index
        // leaves the icon unchanged.
        if (index + 1 == 1)
        {
            Icon_.spriteName = "texture_develop_jin";
        }
        else if (index + 1 == 2)
        {
            Icon_.spriteName = "texture_develop_mu";
        }
        else if (index + 1 == 3)
        {
            Icon_.spriteName = "texture_develop_tu";
        }
        else if (index + 1 == 4)
        {
            Icon_.spriteName = "texture_develop_shui";
        }
        else if (index + 1 == 5)
        {
            Icon_.spriteName = "texture_develop_huo";
        }
        else if (index + 1 == 6)
        {
            Icon_.spriteName = "texture_develop_xian";
        }

        // For example, property 3 with a template maximum of 10 shows "3/10".
        PropertyLabel_.text = PropertyValue + "/" + MaxProperty;
    }
}
