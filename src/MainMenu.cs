/*
 * Runs the main menu. Each frame it shows the saved TotalEarning, Play loads build scene 1, two
 * buttons open store pages, and an exit dialog can be toggled, with an ad requested on each
 * toggle.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;



    public class MainMenu : MonoBehaviour

    {

    public GameObject ExitDia, loading;

    public Text cashText;



    void Start()

    {



    }



    void Update()

    {



		// A missing key reads as 0. Sums added by UIScript in levels show here when the menu
		// loads.
		cashText.text = PlayerPrefs.GetInt ("TotalEarning").ToString ();



    }



    public void Play()

    {
		
			// The loading panel is turned on before the load request.
			loading.SetActive (true);
			SceneManager.LoadScene (1);
		
    }



	public void moregames()

    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");



    }





	public void rateus()

    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.examplestudio.ramp.car.racing.auto.stunts");



    }







    public void exit()

    {



		ExitDia.SetActive (true);
		AdCaller.instance.ShowAdChoice();
    }



	public void exitYes()

	{

		Application.Quit ();

	}



	public void exitNo()

	{

		ExitDia.SetActive (false);
		AdCaller.instance.ShowAdChoice();
	}



}
