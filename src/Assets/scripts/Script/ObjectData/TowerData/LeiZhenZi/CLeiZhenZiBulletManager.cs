using UnityEngine;
using System.Collections.Generic;


public class CLeiZhenZiBulletManager : MonoBehaviour {

    public List<GameObject> bulletEffect = new List<GameObject>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
