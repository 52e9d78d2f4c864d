/*
 * Controls the in-level UI through a static instance set in Awake. It hides the RCCCanvas to show
 * the complete, failed or pause dialog, saves progress and earnings on completion, sets
 * Time.timeScale for pausing, loads scenes for restart, home and next, and requests an ad on these
 * actions.
 */
using UnityEngine;

using UnityEngine.SceneManagement;



public class UIScript : MonoBehaviour {

	public static UIScript instance;

	public GameObject LevelCompleteDia;

	public GameObject LevelFailedDia;
	public GameObject pauseDia;
	void Awake()
	{
		instance = this;
	}



	// Use this for initialization

	void Start () {



	}



	// Update is called once per frame

	void Update () {



	}





	public void LevelComplete()

	{


		GameObject.Find ("RCCCanvas").GetComponent<Canvas> ().enabled = false;
		LevelCompleteDia.SetActive (true);
		// unlockedLevels only grows. With loaded level 4 it becomes 3 unless it is already 3 or
		// more.
		if (PlayerPrefs.GetInt ("unlockedLevels") < Application.loadedLevel - 1) {
			PlayerPrefs.SetInt ("unlockedLevels", Application.loadedLevel - 1);
		}

		// Int Random.Range excludes its maximum, so this adds 500 to 799 to the earnings the main
		// menu shows.
		PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") + Random.Range (500, 800));
		AdCaller.instance.ShowAdChoice();



	}

	public void LevelFailed()

	{


		GameObject.Find ("RCCCanvas").GetComponent<Canvas> ().enabled = false;

		LevelFailedDia.SetActive (true);

		AdCaller.instance.ShowAdChoice();



	}



	public void PauseButton()

	{


		GameObject.Find ("RCCCanvas").GetComponent<Canvas> ().enabled = false;

		Time.timeScale = 0;
		pauseDia.SetActive (true);
		AdCaller.instance.ShowUnityAdsOnly ();

	}



	public void RestartButton()

	{

		// timeScale survives scene loads, so it is reset to 1 before leaving a paused level.
		Time.timeScale = 1;

		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);

		AdCaller.instance.ShowAdChoice();
	}



	public void HomeButton()

	{

		Time.timeScale = 1;
		SceneManager.LoadScene (0);
		AdCaller.instance.ShowAdChoice();

	}





	public void Resume()

	{

		GameObject.Find ("RCCCanvas").GetComponent<Canvas> ().enabled = true;

		Time.timeScale = 1;
		pauseDia.SetActive (false);

		AdCaller.instance.ShowAdChoice();

	}



	public void NextButton()

	{

		AdCaller.instance.ShowAdChoice();
		// Assumes the next level is the next build index.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

	}
}
