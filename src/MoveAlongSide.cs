/*
 * Moves the object along its local x and y axes at _speed units per second while arrow keys are
 * held.
 */
using UnityEngine;

public class MoveAlongSide : MonoBehaviour {	
	public float _speed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {	
		// Right wins over left and up over down when both are held; one key from each pair moves
		// diagonally.
		if(Input.GetKey(KeyCode.RightArrow))
		{
			transform.Translate(new Vector3(_speed * Time.deltaTime, 0,0));
		}
		else if(Input.GetKey (KeyCode.LeftArrow))
		{
			transform.Translate(new Vector3(-_speed*Time.deltaTime, 0,0));
		}
		
		if(Input.GetKey(KeyCode.UpArrow))
		{
			transform.Translate(new Vector3(0,_speed * Time.deltaTime,0));
		}
		else if(Input.GetKey (KeyCode.DownArrow))
		{
			transform.Translate(new Vector3(0,-_speed * Time.deltaTime,0));
		}
	}
}
