/*
 * Contract for receiving box collision enter, stay and exit with the other object.
 */
using UnityEngine;

public interface BoxColliderInterface {

	//Enter碰撞
	void BoxEnterCollider(GameObject Obj);

    //Stay碰撞
	void BoxStayCollider(GameObject Obj);

    //Exit碰撞
	void BoxExitCollider(GameObject Obj);
}
