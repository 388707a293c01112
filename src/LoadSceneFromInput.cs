/*
 * Loads build scenes 0 to 4 when the number keys 1 to 5 are pressed.
 */
using UnityEngine;

public class LoadSceneFromInput : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The else-if chain loads at most one scene per frame; if several keys go down together,
		// the lowest number wins.
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{	
			Application.LoadLevel(0);
		}
		else if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			Application.LoadLevel(1);
		}
		else if(Input.GetKeyDown(KeyCode.Alpha3))
		{
			Application.LoadLevel(2);
		}
		else if(Input.GetKeyDown(KeyCode.Alpha4))
		{
			Application.LoadLevel(3);
		}
		else if(Input.GetKeyDown(KeyCode.Alpha5))
		{
			Application.LoadLevel(4);
		}		
	}
}
