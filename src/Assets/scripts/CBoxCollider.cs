using UnityEngine;

/// <summary>
/// Forwards Unity trigger enter, stay and exit events to Interface_. With no interface assigned,
/// the events are dropped.
/// </summary>
public class CBoxCollider : MonoBehaviour {
	public BoxColliderInterface	Interface_;	//返回接口
	
	/// <summary>
	/// 检测到碰撞
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnTriggerEnter(Collider obj)
	{	
		if(Interface_ != null){
			Interface_.BoxEnterCollider(obj.gameObject);
		}
	}
	
	/// <summary>
	/// 碰撞
	/// </summary>
	/// <param name="obj">Object.</param>
	void OnTriggerStay(Collider obj)
	{
		if(Interface_ != null){
			Interface_.BoxStayCollider(obj.gameObject);
		}
	}
	
	/// <summary>
	/// 不碰撞
	/// </summary>
	/// <param name="Obj">Object.</param>
	void OnTriggerExit(Collider Obj)
	{
		if(Interface_ != null){
			Interface_.BoxExitCollider(Obj.gameObject);
		}
	}

}
