using UnityEngine;

public class RotatePlaneOnPress : MonoBehaviour {
	
	public float _degreesPerSecond;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // J/L turn around the local X axis and I/K around the local Z axis; the two pairs are
        // independent, so both axes can turn in one frame.
        if (Input.GetKey(KeyCode.J))
        {
			transform.Rotate(Vector3.right , _degreesPerSecond * Time.deltaTime);		
		}
		else if(Input.GetKey(KeyCode.L))
		{			
			transform.Rotate(Vector3.right , -_degreesPerSecond * Time.deltaTime);	
		}
		
		if(Input.GetKey(KeyCode.I))
		{
			transform.Rotate(Vector3.forward , _degreesPerSecond * Time.deltaTime);	
		}
		else if(Input.GetKey(KeyCode.K))
		{
			transform.Rotate(Vector3.forward , -_degreesPerSecond * Time.deltaTime);	
		}
	}
}
