using UnityEngine;

public class Test02 : MonoBehaviour {
	public Transform obj;
	// Use this for initialization
	void Start () 
	{
		// Logs an unsigned angle from 0 to 180 degrees between the two forward axes.
		Debug.Log(Vector3.Angle(transform.forward,obj.forward));
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
