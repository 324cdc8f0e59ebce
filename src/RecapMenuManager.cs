/*
 * Drives the end-of-level recap panel. Awake registers the singleton, and Start subscribes to
 * RECAP_SHOW through EventManager, hides every child, caches four Text components by child name
 * and enters the Init state. A RECAP_SHOW event carries an int score that switches the panel to
 * the Show state, reveals the children and writes a win or loss message. The result is kept in
 * m_Gagner. The button handlers look up the MapManager on Root_Menu2d and forward quit, win or
 * restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class RecapMenuManager : MonoBehaviour, IListener
{
	/// <summary>
	/// Holds the first component to wake; a later duplicate logs an error and does not replace it.
	/// </summary>
	private static RecapMenuManager instance = null;
	public static RecapMenuManager Instance { get { return instance; } }

	StateRecapMenuManager m_stateRecapMenuManager;
	enum StateRecapMenuManager
	{
		StateRecapMenuManagerInit,
		StateRecapMenuManagerWait,
		StateRecapMenuManagerEnd,
		StateRecapMenuManagerShow,
	}

	float TimeElapsed;

	public void Init()
	{
		Debug.Log("RecapMenuManager Init");
	}
	void Awake()
	{

		// A duplicate returns here but stays enabled, so its Start still runs and subscribes as
		// well.
		if (instance && instance.GetInstanceID() != GetInstanceID())
		{
			Debug.LogError("RecapMenuManager Error duplicate it ");
			return;
		}
		instance = this;
	}
	// Use this for initialization
	void Start()
	{

		// This is in Start rather than Awake, so EventManager.Instance must already be set when
		// Start runs.
		EventManager.Instance.AddListener(EVENT_TYPE.RECAP_SHOW, this);


		// Children stay hidden until a recap is shown. If a named child is missing, its Text field
		// stays null and init_StateRecapMenuManagerShow throws when it assigns that text.
		for (int i = 0; i < this.transform.childCount; i++)
		{
			GameObject child = this.transform.GetChild(i).gameObject;
			child.SetActive(false);
			if (child.name == "Recap_ResultFinal")
			{
				m_Recap_ResultFinal = child.GetComponent<Text>();
			}
			if (child.name == "Recap_NewScore")
			{
				m_Recap_NewScore = child.GetComponent<Text>();
			}
			if (child.name == "Recap_OldScore")
			{
				m_Recap_OldScore = child.GetComponent<Text>();
			}
			if (child.name == "Recap_NbStar")
			{
				m_Recap_NbStar = child.GetComponent<Text>();
			}


		}




		// The manager waits in Init until a RECAP_SHOW event moves it to Show.
		init_StateRecapMenuManagerInit();
	}
	private Text m_Recap_ResultFinal;
	private Text m_Recap_NewScore;
	private Text m_Recap_OldScore;
	private Text m_Recap_NbStar;
	/// <summary>
	/// Set to true when the last score shown was non-zero. It defaults to false, so pressing Quit
	/// before any recap counts as a loss.
	/// </summary>
	private bool m_Gagner;

	private List<LevelButton> ListeLevelButton = new List<LevelButton>();
	public int MaxScore;

	// Update is called once per frame
	void Update()
	{
		// Each state has an init_ method that sets this field and resets TimeElapsed, and an
		// update_ method that is dispatched here every frame.
		switch (m_stateRecapMenuManager)
		{
			case StateRecapMenuManager.StateRecapMenuManagerInit: update_StateRecapMenuManagerInit();
				break;
			case StateRecapMenuManager.StateRecapMenuManagerWait: update_StateRecapMenuManagerWait();
				break;
			case StateRecapMenuManager.StateRecapMenuManagerEnd: update_StateRecapMenuManagerEnd();
				break;
			case StateRecapMenuManager.StateRecapMenuManagerShow: update_StateRecapMenuManagerShow();
				break;
		}
	}

	void init_StateRecapMenuManagerInit()
	{
		m_stateRecapMenuManager = StateRecapMenuManager.StateRecapMenuManagerInit;
		TimeElapsed = 0;
		Debug.Log("RecapMenuManager::init_StateExampleInit");
	}
	void update_StateRecapMenuManagerInit()
	{
	}

	float TotalTime = 1;

	void init_StateRecapMenuManagerWait()
	{
		m_stateRecapMenuManager = StateRecapMenuManager.StateRecapMenuManagerWait;
		TimeElapsed = 0;
	}
	void update_StateRecapMenuManagerWait()
	{
	}

	/// <summary>
	/// A score of 0 counts as a loss and any other value, negatives included, as a win. For
	/// example, 0 shows "Pas de chance" / "essaye encore!", while 120 shows "Vous avez gagné" /
	/// "Bien joué!".
	/// </summary>
	void init_StateRecapMenuManagerShow(int Score)
	{
		m_stateRecapMenuManager = StateRecapMenuManager.StateRecapMenuManagerShow;
		TimeElapsed = 0;
		for (int i = 0; i < this.transform.childCount; i++)
		{
			GameObject child = this.transform.GetChild(i).gameObject;
			child.SetActive(true);
		}
		if (Score == 0)
		{
			m_Gagner = false;
			m_Recap_ResultFinal.text = string.Empty;
			m_Recap_NewScore.text = "Pas de chance";
			m_Recap_OldScore.text = "essaye encore!";
			m_Recap_NbStar.text = string.Empty;
		}
		else
		{
			m_Gagner = true;
			m_Recap_ResultFinal.text = string.Empty;
			m_Recap_NewScore.text = "Vous avez gagné";
			m_Recap_OldScore.text = "Bien joué!";
			m_Recap_NbStar.text = string.Empty;
		}



	}
	void update_StateRecapMenuManagerShow()
	{
	}



	void init_StateRecapMenuManagerEnd()
	{
		m_stateRecapMenuManager = StateRecapMenuManager.StateRecapMenuManagerEnd;
		TimeElapsed = 0;
	}
	void update_StateRecapMenuManagerEnd()
	{
	}



	/// <summary>
	/// For RECAP_SHOW, Param must be a boxed int; null or any other type makes the cast throw.
	/// Other event types are ignored.
	/// </summary>
	public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
	{
		switch (Event_Type)
		{
			case EVENT_TYPE.RECAP_SHOW: OnRECAP_SHOW(Sender, (int)Param);
				break;
		}
	}
	void OnRECAP_SHOW(Component _sender, int NewValue)
	{
		Debug.Log("Object: " + this.gameObject.name + " Indice is: " + NewValue.ToString());


		init_StateRecapMenuManagerShow(NewValue);
	}




	/// <summary>
	/// A win calls JustWin_button and a loss calls Quit_button. Nothing happens if Root_Menu2d or
	/// its MapManager is not found.
	/// </summary>
	public void OnRecap_Button_Quit()
	{
		if (!m_Gagner)
		{
			GameObject menu2d = GameObject.Find("Root_Menu2d");
			if (menu2d)
			{
				MapManager m = menu2d.GetComponent<MapManager>();
				if (m)
				{
					m.Quit_button();
				}
			}
		}
		else
		{
			GameObject menu2d = GameObject.Find("Root_Menu2d");
			if (menu2d)
			{
				MapManager m = menu2d.GetComponent<MapManager>();
				if (m)
				{
					m.JustWin_button();
				}
			}

		}
	}
	/// <summary>
	/// This restarts the level through MapManager whether the round was won or lost.
	/// </summary>
	public void OnRecap_Button_Redo()
	{
		GameObject menu2d = GameObject.Find("Root_Menu2d");
		if (menu2d)
		{
			MapManager m = menu2d.GetComponent<MapManager>();
			if (m)
			{
				m.RestartLevel_button();
			}
		}
	}
}
