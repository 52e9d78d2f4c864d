/*
 * Sets up a level scene and reports its outcome: Awake activates the car whose index is saved
 * under "Vehicle", Start picks a skybox and hides the snow particles for scenes Level5 to Level10,
 * and trigger contacts decide the result. Touching Ground while the failure collider is still
 * active counts as completion, shown five seconds later, and touching an object tagged
 * LevelFailedCollider reports failure at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	public GameObject[] cars;
	public GameObject LevelFailedCollider;

	
	public Material skyboxSnow;
	public Material skyboxCity;
	public Material skyBoxCityOlad;
	public GameObject particlesSnow;




	void Awake(){
	
		cars [PlayerPrefs.GetInt ("Vehicle")].SetActive (true);
	}
		
	// Use this for initialization
	void Start () {

		string sceneName = SceneManager.GetActiveScene ().name;


		if(sceneName == "Level5"){
			RenderSettings.skybox = skyboxCity;
			particlesSnow.SetActive (false);
		}

		if(sceneName == "Level6"){
			RenderSettings.skybox = skyboxCity;
			particlesSnow.SetActive (false);
		}

		if(sceneName == "Level7"){
			RenderSettings.skybox = skyboxCity;
			particlesSnow.SetActive (false);
		}
		if(sceneName == "Level8"){
			RenderSettings.skybox = skyBoxCityOlad;
			particlesSnow.SetActive (false);
		}

		if(sceneName == "Level9"){
			RenderSettings.skybox = skyBoxCityOlad;
			particlesSnow.SetActive (false);
		}

		if(sceneName == "Level10"){
			RenderSettings.skybox = skyBoxCityOlad;
			particlesSnow.SetActive (false);
		}


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider coll){

		// Deactivating LevelFailedCollider below makes this check pass only once, so later Ground
		// contacts start no further completion coroutines.
		if (coll.gameObject.tag == "Ground" && LevelFailedCollider.activeSelf) {
			Debug.Log ("levelcomplete.......");
			LevelFailedCollider.SetActive (false);
			StartCoroutine (levelCompleteDelay ());
		}

		if (coll.gameObject.tag == "LevelFailedCollider") {
			Debug.Log ("Failed.......");
			UIScript.instance.LevelFailed ();
		}
	}

	IEnumerator levelCompleteDelay(){

		yield return new WaitForSeconds (5); 

			UIScript.instance.LevelComplete ();

	}

}
