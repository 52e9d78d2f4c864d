using UnityEngine;

public class cameraRotate : MonoBehaviour {

	public Transform car;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		
		// After LookAt, a local sideways step circles the camera around the car at 4 units per
		// second.
		transform.LookAt(car);
		transform.Translate(Vector3.right * Time.deltaTime * 4);

		
	}
}
