/*
 * Keeps a reference to a close button; its Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectMrg : MonoBehaviour {

    public Button btnClose;


    void Start () {
		
	}
	
	void Update () {
		
	}
}
