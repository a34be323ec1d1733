using UnityEngine;
using Calratec;

public class CHongHaiErSkillBulletAction : MonoBehaviour {
    public CHongHaiErSkillBulletAction()
    {

    }
    private void OnTriggerEnter( Collider obj)
    { 
        if ("Enemy" == obj.gameObject.tag || "Nature" == obj.gameObject.tag) {
            Messenger.Broadcast<GameObject,GameObject>(ESystemEventType.EN_HONGHAIER_SKILL_BULLET,obj.gameObject,gameObject.transform.parent.parent.gameObject);
        }
    }
}
