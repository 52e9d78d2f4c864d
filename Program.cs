// The start: builds the scenes as the Inspector wires them and turns typed commands into clicks, trigger contacts and frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Builds the first scene, then passes each input line to Run until input ends or a handler
	/// calls Application.Quit, which sets hasQuit.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Start()
	{
		// Time scale and the quit flag are static and outlive scenes, so each Start puts them back
		// after a pause or an exit.
		Time.timeScale = 1;
		Application.hasQuit = false;
		// Build index 0 is MainMenu, 1 is LevelSelection, and 2 to 11 are Level1 to Level10, all
		// built by LevelScene, so Level3 has build index 4.
		SceneManager.buildSettings = new[] { ("MainMenu", (Action)MainMenuScene), ("LevelSelection", LevelSelectionScene) }
			.Concat(Enumerable.Range(1, 10).Select(i => ("Level" + i, (Action)LevelScene))).ToList();
		SceneManager.LoadScene(0);
	}

	public static void Run(string line)
	{
		// Every command first runs one frame, so objects shown since the last frame get Awake and
		// Start and enabled behaviours run Update before the command acts; an unknown command does
		// only this.
		SceneManager.Frame();
		// Splits at the first space only: "click Level3" gives the command click and the argument
		// Level3, and with no space the argument is empty.
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				// Takes the first active object of that name whose Button is enabled, so a name
				// shared by several dialogs, such as RestartButton, resolves to the shown dialog's
				// button, and disabled level buttons ignore clicks.
				SceneManager.objects.Where(o => o.name == argument && o.activeInHierarchy).Select(o => o.GetComponent<Button>())
					.FirstOrDefault(b => b != null && b.enabled)?.onClick();
				break;
			case "touch":
				GameObject other = GameObject.FindWithTag(argument);
				if (other != null)
				{
					// Every behaviour on Player gets OnTriggerEnter with the tagged object's
					// Collider; a missing tag or player makes this do nothing.
					GameObject.Find("Player")?.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
				}
				break;
			case "wait":
				// Sixty frames a second: "wait 4.9" runs 294 frames after the one above, and a
				// non-numeric argument makes float.Parse throw.
				for (int n = (int)Math.Round(float.Parse(argument) * 60); n > 0; n--)
				{
					SceneManager.Frame();
				}
				break;
			case "show":
				Show();
				break;
		}
	}

	static void Show()
	{
		Console.WriteLine($"{SceneManager.GetActiveScene().name}, time scale {Time.timeScale}, sky {RenderSettings.skybox?.name ?? "none"}");
		foreach (GameObject o in SceneManager.objects.Where(o => o.activeInHierarchy))
		{
			string shows = string.Concat(o.components.Select(c => c switch
			{
				Text text => $" \"{text.text}\"",
				Image image => " sprite " + image.sprite.name,
				Button or Canvas => $" {c.GetType().Name} {(((Behaviour)c).enabled ? "on" : "off")}",
				_ => "",
			}));
			Console.WriteLine($"  {o.name}{shows}{(o.transform.position.magnitude > 0 ? " at " + o.transform.position : "")}");
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		// The constructor also registers the object in the current scene's list, which is how
		// commands and Find reach it.
		GameObject made = new GameObject(name, parent);
		made.SetActive(active);
		return made;
	}

	static Button Click(string name, GameObject parent, Action handler)
	{
		Button button = Make(name, parent).AddComponent<Button>();
		button.onClick = handler;
		return button;
	}

	static GameObject Buttons(GameObject parent, params Action[] handlers)
	{
		foreach (Action handler in handlers)
		{
			// Each button is named after its handler's method, so menu.Play becomes the object
			// Play that "click Play" targets.
			Click(handler.Method.Name, parent, handler);
		}
		return parent;
	}

	static GameObject Trigger(string tag)
	{
		GameObject trigger = Make(tag);
		trigger.tag = tag;
		trigger.AddComponent<Collider>();
		return trigger;
	}

	static void MainMenuScene()
	{
		Make("AdCaller").AddComponent<AdCaller>();
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		// Dialogs and the loading screen start inactive, so their buttons take no clicks until
		// something shows them.
		menu.ExitDia = Buttons(Make("ExitDia", null, false), menu.exitYes, menu.exitNo);
		menu.loading = Make("loading", null, false);
		menu.cashText = Make("cashText").AddComponent<Text>();
		Buttons(null, menu.Play, menu.moregames, menu.rateus, menu.exit);
	}

	static void LevelSelectionScene()
	{
		Exc_LevelSelection selection = Make("LevelSelection").AddComponent<Exc_LevelSelection>();
		selection.totalLevels = 10;
		selection.Levelpage1 = Buttons(Make("Levelpage1"), selection.RightButton);
		selection.Levelpage2 = Buttons(Make("Levelpage2", null, false), selection.LeftButton);
		selection.loading = Make("loading", null, false);
		selection.newImage = new Sprite { name = "Open" };
		selection.levels = new Button[10];
		for (int i = 0; i < 10; i++)
		{
			// A fresh local on each pass gives each handler its own index: Level1 opens 2 and
			// Level10 opens 11, and the first five go on page one.
			int buildIndex = i + 2;
			selection.levels[i] = Click("Level" + (i + 1), i < 5 ? selection.Levelpage1 : selection.Levelpage2, () => selection.OpenLevel(buildIndex));
			// All start locked, disabled and with a Lock sprite; the tests expect the saved
			// unlocked ones to end up enabled with the Open sprite.
			selection.levels[i].enabled = false;
			selection.levels[i].gameObject.AddComponent<Image>().sprite = new Sprite { name = "Lock" };
		}
		Buttons(null, selection.ButtonBack);
	}

	static void LevelScene()
	{
		GameObject player = Make("Player");
		GameManager manager = player.AddComponent<GameManager>();
		manager.cars = new[] { Make("Car1", player, false), Make("Car2", player, false), Make("Car3", player, false) };
		Trigger("Stunt");
		Trigger("Ground");
		manager.LevelFailedCollider = Trigger("LevelFailedCollider");
		manager.particlesSnow = Make("particlesSnow");
		manager.skyboxSnow = RenderSettings.skybox = new Material { name = "Snow" };
		manager.skyboxCity = new Material { name = "City" };
		manager.skyBoxCityOlad = new Material { name = "OldCity" };
		GameObject stuntCamera = Make("StuntCamera", null, false);
		stuntCamera.transform.position = new Vector3(0, 2, -6);
		stuntCamera.AddComponent<cameraRotate>().car = player.transform;
		player.AddComponent<CamSwitch>().cams = new[] { Make("MainCamera"), stuntCamera };
		UIScript ui = Make("UIScript").AddComponent<UIScript>();
		ui.LevelCompleteDia = Buttons(Make("LevelCompleteDia", null, false), ui.NextButton, ui.RestartButton, ui.HomeButton);
		ui.LevelFailedDia = Buttons(Make("LevelFailedDia", null, false), ui.RestartButton, ui.HomeButton);
		ui.pauseDia = Buttons(Make("pauseDia", null, false), ui.Resume, ui.RestartButton, ui.HomeButton);
		// The Canvas gives RCCCanvas an on or off state for Show and the tests, and PauseButton
		// sits under it.
		Buttons(Make("RCCCanvas"), ui.PauseButton).AddComponent<Canvas>();
	}
}
