/*
 * Unity component whose Start and Update hooks are both empty.
 */
using UnityEngine;
using Calratec;

/// <summary>
/// 系统游戏数据管理
/// </summary>
public class CSystemGameDataManager : MonoBehaviour {
	void Start () {
	
	}

    void Update() {
        
    }

}
