/*
 * Drives a level-select menu: Start caps the saved unlock count at totalLevels and gives each
 * level button up to that count the new sprite and an enabled Button, while the handlers store the
 * chosen level in PlayerPrefs, load scenes by build index and switch between two level pages.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Exc_LevelSelection : MonoBehaviour {
	
	public static Exc_LevelSelection instance = null;

	public GameObject Levelpage1,Levelpage2;
	public int totalLevels;
	int unlockedLevels;
	public GameObject loading;
	public Sprite newImage;
	public Button[] levels;   // Stores all levels


	void Awake() {
		instance = null;
	}

	// Use this for initialization
	void Start () {
		AudioListener.volume = 1;
		Time.timeScale = 1;
	
		if (PlayerPrefs.GetInt ("unlockedLevels") <= totalLevels) {
			unlockedLevels = PlayerPrefs.GetInt ("unlockedLevels");
		} else {
			unlockedLevels = totalLevels;
		}
		print (unlockedLevels);
		for(int i = 0; i < levels.Length; i++){
			// The bound is inclusive, so with unlockedLevels 2 buttons 0, 1 and 2 are enabled, and
			// button 0 is enabled even when nothing is saved.
			if(i <= unlockedLevels){
			
				levels[i].GetComponent<Image>().sprite = newImage;
				levels[i].GetComponent<Button>().enabled = true;
			}
			
		}

	}

	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenLevel(int a){
		loading.SetActive (true);
		PlayerPrefs.SetInt ("Level", a);
		Application.LoadLevel (a);
	}

	public void OpenLevelb(int a){
		PlayerPrefs.SetInt ("Level", a);
	}

	public void ButtonBack() {
		Application.LoadLevel (0);
		AdCaller.instance.ShowAdChoice ();
	}

	public void RightButton(){
		Levelpage2.SetActive (true);
		Levelpage1.SetActive (false);
		AdCaller.instance.ShowAdChoice ();
	}

	public void LeftButton(){
		Levelpage1.SetActive (true);
		Levelpage2.SetActive (false);
	}
}
