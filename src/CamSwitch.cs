using UnityEngine;

public class CamSwitch : MonoBehaviour {

	public GameObject[] cams;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.tag == "Stunt") {
			cams [0].SetActive (false);
			cams [1].SetActive (true);
			// Slow motion: deltaTime and scaled waits run at 0.3 until a Ground trigger restores
			// 1.
			Time.timeScale = 0.3f;

		}

		if (other.gameObject.tag == "Ground") {
			cams [1].SetActive (false);
			cams [0].SetActive (true);
			Time.timeScale = 1f;

		}

	}
}
