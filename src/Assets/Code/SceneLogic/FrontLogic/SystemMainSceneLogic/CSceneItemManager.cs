/*
 * Drives one selectable scene entry on the main map. SetInfo fills its progress labels, tints and
 * title sprite, and caches the animation and tweens that StopAnimation and StartAnimation later
 * switch on and off. A press shows the tip only on an item that is not selectable. A click, from
 * either the UI or the newbie-guide message, passes the index parsed from the object's name to the
 * chooser interface. SetInfo must run before the animation methods, because they read the cached
 * tweens.
 */
using UnityEngine;

public class CSceneItemManager : MonoBehaviour
{
    public UISprite TitleDown_;
    public UILabel BattleLabel_;
    public UILabel TaskLabel_;
    public GameObject Tips_;
    /// <summary>
    /// Index sent to the chooser on click; SetInfo parses it from the GameObject name.
    /// </summary>
    int SceneIndex;
    /// <summary>
    /// Copied from SetInfo's islock argument. When true, the item shows progress, may animate and
    /// accepts clicks.
    /// </summary>
    bool isunlock;
    int battlenum = 0;//关卡
    int tasknum = 0;//任务

    IChoseSceneItemInterface Interface_;
    UITweener[] Plisttween;
    Animation Panimation;

    void OnEnable()
    {
        // The guide callback goes to the same click handler, so the tutorial can select this item
        // by sending this GameObject.
        Messenger.AddListener<GameObject>(this.OnClickHandleEvent, new System.Enum[] { EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK });
        UIEventListener.Get(this.gameObject).onPress += this.OnPressHandleEvent;
        UIEventListener.Get(this.gameObject).onClick += this.OnClickHandleEvent;
    }

    void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(this.OnClickHandleEvent, new System.Enum[] { EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK });
        UIEventListener.Get(this.gameObject).onPress -= this.OnPressHandleEvent;
        UIEventListener.Get(this.gameObject).onClick -= this.OnClickHandleEvent;
    }

    /// <summary>
    /// When islock is true, it counts cleared stages (any medal other than EN_MEDAL_NONE) and
    /// finished tasks across medal.progress. It shows them against Maxlv and Maxlv*3. Otherwise it
    /// hides both labels and greys the sprites. In both cases the animation, tweens and effect end
    /// up off. The GameObject name must be an integer, or int.Parse throws.
    /// </summary>
    public void SetInfo(IChoseSceneItemInterface interface_, int id, string name, bool islock, Calratec.CSceneMedal medal)
    {
        if (islock)
        {
            for (int i = 0; i < medal.progress.Count; i++)
            {
                battlenum += medal.progress[i].isGM != EMedalType.EN_MEDAL_NONE ? 1 : 0;//是否通关

                for (int j = 0; j < medal.progress[i].Task.Length; j++)
                {
                    if (medal.progress[i].Task[j])//是否完成任务
                        tasknum++;
                }
            }
            BattleLabel_.transform.parent.gameObject.SetActive(true);
            BattleLabel_.text = battlenum.ToString()+"/"+medal.Maxlv.ToString();
            TaskLabel_.transform.parent.gameObject.SetActive(true);
            // The task total counts three per level: with Maxlv 10 and 7 tasks done, the label
            // reads 7/30.
            TaskLabel_.text = tasknum.ToString() + "/" + (medal.Maxlv * 3).ToString();
            UISprite[] samllspritelist = transform.FindChild("Item").GetComponentsInChildren<UISprite>();
            foreach (UISprite Samllsprite in samllspritelist)
            {
                Samllsprite.color =Color.white;
            }
            Panimation = transform.FindChild("Item").GetComponent<Animation>();
            if (Panimation != null)
            {
                Panimation.enabled = false;
            }         
            Plisttween = transform.FindChild("Item").GetComponentsInChildren<UITweener>();
            for (int i = 0; i < Plisttween.Length; i++)
            {
                Plisttween[i].enabled = false;
            }
            transform.FindChild("SceneItem_ef").gameObject.SetActive(false);
        }
        else
        {
            BattleLabel_.transform.parent.gameObject.SetActive(false);
            TaskLabel_.transform.parent.gameObject.SetActive(false);
            Panimation = transform.FindChild("Item").GetComponent<Animation>();
            if (Panimation != null)
            {
                Panimation.enabled = false;
            }
            UISprite[] samllspritelist = transform.FindChild("Item").GetComponentsInChildren<UISprite>();
            for (int i = 0; i < samllspritelist.Length; i++)
            {
                // Mid grey (128/255, about 0.5 per channel) dims each sprite while keeping its own
                // alpha.
                samllspritelist[i].color = new Color(128 / 255.0f, 128 / 255.0f, 128 / 255.0f, samllspritelist[i].alpha);
            }
            Plisttween = transform.FindChild("Item").GetComponentsInChildren<UITweener>();
            for (int i = 0; i < Plisttween.Length; i++)
            {
                Plisttween[i].enabled = false;
            }
            transform.FindChild("SceneItem_ef").gameObject.SetActive(false);
        }
        SceneIndex = int.Parse(gameObject.name);
        Interface_ = interface_;
        isunlock = islock;

        TitleDown_.spriteName = "texture_font_map_" + id;
        Tips_.SetActive(false);
    }

    void OnPressHandleEvent(GameObject Obj, bool isPress)
    {
        // The tip stays up only while a press on a non-selectable item is held; a release, or a
        // press reported for another object, hides it.
        if(isPress && Obj == this.gameObject)
        {
            if(!isunlock)
            {
                Tips_.SetActive(true);
            }
            else
            {
                Tips_.SetActive(false);
            }
        }
        else
            Tips_.SetActive(false);
    }

    public void StopAnimation()
    {
        if(Panimation != null)
        {
            Panimation.enabled = false;
        }
        // SetInfo fills Plisttween; calling this before SetInfo reads a null array.
        for (int i = 0; i < Plisttween.Length; i++)
        {
            Plisttween[i].enabled = false;
        }
        transform.FindChild("SceneItem_ef").gameObject.SetActive(false);
    }

    public void StartAnimation()
    {
        // Items that are not selectable stay still and keep their effect hidden.
        if (!isunlock)
            return;
        if (Panimation != null)
        {
            Panimation.enabled = true;
        }
        for (int i = 0; i < Plisttween.Length; i++)
        {
            Plisttween[i].enabled = true;
        }
        transform.FindChild("SceneItem_ef").gameObject.SetActive(true);
    }

    void OnClickHandleEvent(GameObject Obj)
    {
        // Acts only if the event is for this item, an interface has been set and the item is
        // selectable.
        if (Obj == this.gameObject && Interface_ != null)
        {
            if (isunlock)
            {
                if (Interface_ != null)
                {
                    Interface_.OnChoseSceneItem(SceneIndex);
                }
            }

        }

    }
    /// <summary>
    /// Maps ids 1 to 6 to island home textures; any other id falls back to the forest texture.
    /// </summary>
    string GetSpriteName(int id)
    {
        string name = null;
        if (id == 1)
        {
            name = "texture_island_forest_home";
        }
        else if (id == 2)
        {
            name = "texture_island_wave_home";
        }
        else if (id == 3)
        {
            name = "texture_island_desert_home";
        }
        else if (id == 4)
        {
            name = "texture_island_lava_home";
        }
        else if (id == 5)
        {
            name = "texture_island_snow_home";
        }
        else if(id == 6)
        {
            name = "texture_island_cave_home";
        }
        else
        {
            name = "texture_island_forest_home";
        }
        return name;
    }
}
