/*
 * Keeps the game's persistent state in a single Unity object that survives scene loads. The state
 * is per-map progress (score, stars, finished, playing, blocked) in SaveListMapGame, plus a score
 * and an audio flag mirrored between private fields and MyData. On Awake it reads the settings XML
 * from the persistent data path, builds default map entries with only the first unlocked, and then
 * replaces them with the saved list if one exists. Start subscribes to EventManager, and OnEvent
 * casts each parameter to a map or button index and routes it to a handler that updates progress,
 * writes the list to disk and loads the next scene. Setting ScoreGame or AudioMNGPlay rewrites the
 * settings file at once.
 */
using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

public class GameInfo: MonoBehaviour , IListener  {

	/// <summary>
	/// XML root of the settings file; SetDataSaveInfo copies the live fields into its struct before
	/// a write, and GetDataSaveInfo copies them back after a read.
	/// </summary>
	[System.Serializable]
	[XmlRoot("GameData")]
	public class MySaveData
	{
		[System.Serializable]
		public struct DataSaveInfo
		{
			public Int32    ScoreGame;
			public bool     AudioMNGPlay;
		};
		
		public DataSaveInfo MyDataSaveInfo = new DataSaveInfo();
	}

	/// <summary>
	/// Indexed by map number from 0 to MaxMap-1; Awake fills it with defaults and LoadGameData may
	/// then replace the whole list, so its length comes from the file when one loads.
	/// </summary>
	public List<SaveMapGame> SaveListMapGame = new List<SaveMapGame>();
	
	[System.Serializable]
	public class SaveMapGame {
   	   public int    iScore ;
   	   public int    WinStars ;
   	   public bool   isFinished ;
   	   public bool   isPlaying ;
   	   public bool   isBlocked ;
   	   /// <summary>
   	   /// A new entry is locked with no score; Awake unlocks only index 0, and winning map n
   	   /// unlocks map n+1.
   	   /// </summary>
   	   public SaveMapGame () {
   	   	   iScore =0 ;
   	   	   WinStars =0 ;
   	   	   isFinished = false ;
   	   	   isPlaying = false ;
   	   	   isBlocked = true ;
   	   }
	}
	
	/// <summary>
	/// Bounds both the progress list built in Awake and the indices the event handlers accept;
	/// MapNames holds one scene name per map.
	/// </summary>
	public const int MaxMap=9;
	
	string[]        MapNames= new string[MaxMap];
	string			MapLevelManager ;
	string			MapStartMap ;

    /// <summary>
    /// Replaces SaveListMapGame with the list in savedGames.gd when that file exists; XmlSerializer
    /// throws InvalidOperationException on bad content, which is caught so the defaults built in
    /// Awake stay.
    /// </summary>
    private void LoadGameData() {

		if(File.Exists(Application.persistentDataPath + "/savedGames.gd"))  {
			XmlSerializer SBF=new XmlSerializer(typeof(List<SaveMapGame>));
			FileStream SaveFile =File.Open(Application.persistentDataPath + "/savedGames.gd", FileMode.Open);
			try {
				SaveListMapGame= (List<SaveMapGame>) SBF.Deserialize(SaveFile);
			}
			catch (InvalidOperationException) {
				// unreadable save file, keep the default progress
			}
			SaveFile.Close() ;
			
		}
    }
    /// <summary>
    /// Overwrites savedGames.gd with the whole progress list; File.Create truncates any earlier
    /// file.
    /// </summary>
    private void SaveGameData() {
		XmlSerializer SBF=new XmlSerializer(typeof(List<SaveMapGame>));
		FileStream SaveFile =File.Create(Application.persistentDataPath + "/savedGames.gd");
		
		SBF.Serialize(SaveFile,SaveListMapGame);
		SaveFile.Close() ;			
     }

    	public enum GameInfoConfiguration
    	{
    		GameInfo_Retail,
    		GameInfo_Release,
    		GameInfo_Debug,

    	}	
	
    	public GameInfoConfiguration GAMEINFOCONFIGURATION;

    	public enum State_GameInfo
    	{
    		State_GameInfo_None,
    		State_GameInfo_Menu,
    		State_GameInfo_GamePlay,
    	}	
    	
    	State_GameInfo m_State_Gameinfo;
    	private bool m_isInit;

    	public MySaveData MyData = new MySaveData();

    	Int32 m_iScoreGame; //Vareible to be synchronized
    	bool  m_AudioMNGPlay=true;
    			

    	// Methods/Properties made public
    	public Int32  ScoreGame {
    		get { 
				return m_iScoreGame ; 
			} 
    		// Accepted only from 1 to 400 and never below the current score: from 50, setting 40
    		// or 401 is ignored and writes nothing, while setting 60 stores it and writes
    		// Mydata.xml.
    		set   { 
               if (value>=1 && value<=400 &&  value>=m_iScoreGame ) {
                   m_iScoreGame=value; 
                   NumberChanged();
               }
    		}
    	}

    	public bool AudioMNGPlay {
    		get { 
				return m_AudioMNGPlay ; 
			} 
    		// Unlike ScoreGame, every assignment is stored and saved, even one with an unchanged
    		// value.
    		set   { 
                   m_AudioMNGPlay=value; 
                   NumberChanged();
               }

    	}
    	/// <summary>
    	/// Both setters end here, so each accepted change rewrites Mydata.xml in the persistent
    	/// data path with the current score and audio flag.
    	/// </summary>
    	void NumberChanged () {
        	Debug.Log("Variable iMyNumber changed to : " + m_iScoreGame);
	        SaveXML( Application.persistentDataPath + "/Mydata.xml");
			Debug.Log ("Saved to: " + Application.persistentDataPath + "/Mydata.xml");
    	}

    	/// <summary>
    	/// Copies the live fields into MyData first so the file holds current values;
    	/// FileMode.Create replaces an existing file. The default name is relative, so callers here
    	/// pass a full path.
    	/// </summary>
    	public void SaveXML(string FileName="GameData.xml") {
    		SetDataSaveInfo();
    		XmlSerializer serializer = new XmlSerializer(typeof(MySaveData));
    		FileStream stream = new FileStream(FileName, FileMode.Create);
    		serializer.Serialize(stream, MyData);
    		stream.Close();
    	}
    	public void LoadXML(string FileName="GameData.xml") {

    		if (!File.Exists(FileName))
    		{
			// no xml save file to load
    			return;
    		}
    		XmlSerializer serializer = new XmlSerializer(typeof(MySaveData));
    		FileStream stream = new FileStream(FileName, FileMode.Open);
    		
    		// The fields are copied back only after the file is read. A missing or unreadable file
    		// leaves the current values; at start, the defaults, with audio on.
    		try {
    			MyData = serializer.Deserialize(stream) as MySaveData;
    			GetDataSaveInfo();
    		}
    		catch (InvalidOperationException) {
    			// unreadable xml save file, keep the current settings
    		}
    		stream.Close(); 	
    	}  
    	/// <summary>
    	/// Writes the same MyData XML as SaveXML, by default to a file ending in .sav.
    	/// </summary>
    	public void SaveBinary(string FileName="GameData.sav") {
    		SetDataSaveInfo();
    		XmlSerializer SBF=new XmlSerializer(typeof(MySaveData));
    		FileStream SaveFile =File.Create(FileName);
    		
    		SBF.Serialize(SaveFile,MyData);
    		SaveFile.Close() ;
    		
    	} 	
    	
    	/// <summary>
    	/// Unlike LoadXML, GetDataSaveInfo runs after the stream closes whether or not
    	/// deserialization succeeded, so the live fields are always reloaded from whatever MyData
    	/// then holds.
    	/// </summary>
    	public void LoadBinary(string FileName="GameData.sav") {
    		if (!File.Exists(FileName))
    		{
			// no save file to load
    			return;
    		}
    		
    		XmlSerializer SBF=new XmlSerializer(typeof(MySaveData));
    		FileStream SaveFile =File.Open(FileName, FileMode.Open);
    		
    		try {
    			MyData= SBF.Deserialize(SaveFile) as MySaveData;
    		}
    		catch (InvalidOperationException) {
    			// unreadable save file, keep the current data
    		}
    		SaveFile.Close() ;
    		GetDataSaveInfo();
    	} 	
    	
    	/// <summary>
    	/// Must run before every serialization of MyData, or the file gets the struct's older
    	/// values instead of the live fields.
    	/// </summary>
    	private void SetDataSaveInfo()
    	{
    		MyData.MyDataSaveInfo.ScoreGame = m_iScoreGame;
    		MyData.MyDataSaveInfo.AudioMNGPlay = m_AudioMNGPlay;
    	}
    	
    	/// <summary>
    	/// Inverse of SetDataSaveInfo; after a load, the score and audio flag come only from here.
    	/// </summary>
    	private void GetDataSaveInfo()
    	{
    		m_iScoreGame=MyData.MyDataSaveInfo.ScoreGame ;
    		m_AudioMNGPlay=MyData.MyDataSaveInfo.AudioMNGPlay;
    	}

		// On Instancie le gameObject pour pourvoir avoir des fonctionnalités de Unity
    	private static GameInfo instance = null;
    	/// <summary>
    	/// Creates a GameInfo GameObject on first access if none exists; AddComponent runs Awake,
    	/// which registers it as the instance and loads the saved data.
    	/// </summary>
    	public static GameInfo Instance
    	{
    	    get
    	    {
    	        if(instance == null)
    	        {
    	            instance = new GameObject("GameInfo").AddComponent<GameInfo>();
    	        }
    	        return instance;
    	    }
    	}
    	
    	public void Set_StateGameInfo(State_GameInfo _State_Gameinfo)
    	{
    	 	m_State_Gameinfo = _State_Gameinfo;
    	}
    	
    	public State_GameInfo Get_StateGameInfo()
    	{
    		return m_State_Gameinfo;
    	}
    	
		/// <summary>
		/// Only logs; it changes no state.
		/// </summary>
		public void Init()
		{
			if ( m_isInit == false)
			{
				Debug.Log ("GameInfo::Init ");
			}
			else
			{
				Debug.Log ("GameInfo:: Already Init ");
			}
				
			
		}
		
		void Awake() {
    		if (instance && instance.GetInstanceID() != GetInstanceID()) {
    			// We are already instantiated and this is a new instance so destroy this one.
    			DestroyImmediate(gameObject);
    		}
    		else {
	    		instance = this;
    			// This will keep it alive for the whole application lifetime.
    			DontDestroyOnLoad(gameObject);
	            // Reads the settings that NumberChanged writes, so the score and audio flag are
	            // restored before any event is handled.
	            LoadXML(Application.persistentDataPath + "/Mydata.xml");
	    		Debug.Log ("Loaded from: " + Application.persistentDataPath + "/Mydata.xml");
        	}
        	
        	// Default progress: every map locked except index 0; LoadGameData below replaces these
        	// entries when a progress file exists.
        	for (int i=0 ; i<MaxMap; i++) {
        		SaveMapGame NewItem= new SaveMapGame();
        		if (i==0) NewItem.isBlocked=false;
        		SaveListMapGame.Add(NewItem);
        	}
			// Scene names by map index, used by OnBUTTON_CLICKED; MapLevelManager is loaded on
			// play and after a finished or quit map, and MapStartMap on back.
			MapNames[0]= "Map_0";
			MapNames[1]= "Map_1";
			MapNames[2]= "Map_2";
			MapNames[3]= "Map_3";
			MapNames[4]= "Map_4";
			MapNames[5]= "Map_5";
			MapNames[6]= "Map_6";
			MapNames[7]= "Map_7";
			MapNames[8]= "Map_8";
			MapLevelManager= "LevelMap";
			MapStartMap= "StartMap";
			LoadGameData() ;
		
		}
		
		/// <summary>
		/// ADMOD_REQUESTBANNER is subscribed, but OnEvent has no case for it, so that event has no
		/// effect here.
		/// </summary>
		void Start() {
			EventManager.Instance.AddListener(EVENT_TYPE.ADMOD_REQUESTBANNER, this);
			EventManager.Instance.AddListener(EVENT_TYPE.MAP_QUIT, this);
			EventManager.Instance.AddListener(EVENT_TYPE.MAP_JustWin, this);
			EventManager.Instance.AddListener(EVENT_TYPE.MAP_Win, this);
			EventManager.Instance.AddListener(EVENT_TYPE.MAP_WinStars, this);
			EventManager.Instance.AddListener(EVENT_TYPE.BUTTON_CLICKED, this);
			EventManager.Instance.AddListener(EVENT_TYPE.BACKBUTTON_CLICKED, this);
			EventManager.Instance.AddListener(EVENT_TYPE.PLAYBUTTON_CLICKED, this);
		}
		
        /// <summary>
        /// Each handled event must carry a boxed int as Param, since unboxing null or another type
        /// throws; events not listed fall through the switch with no effect.
        /// </summary>
        public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
        {
		switch (Event_Type)
		{
			case EVENT_TYPE.MAP_QUIT:
				OnMAP_QUIT(Sender, (int) Param) ;
				break;
			case EVENT_TYPE.MAP_JustWin:
				OnMAP_JustWin(Sender, (int) Param);
				break;
			case EVENT_TYPE.MAP_Win:
				OnMAP_Win(Sender, (int) Param);
				break;
			case EVENT_TYPE.MAP_WinStars:
				OnMAP_WinStars(Sender, (int) Param);
				break;
			case EVENT_TYPE.BUTTON_CLICKED:
				OnBUTTON_CLICKED(Sender, (int) Param);
				break;
			case EVENT_TYPE.BACKBUTTON_CLICKED:
				On_BACKBUTTON_CLICKED(Sender, (int) Param);
				break;
			case EVENT_TYPE.PLAYBUTTON_CLICKED:
				OnPLAYBUTTON_CLICKED(Sender, (int) Param);
				break;
				
		}
		
        }
        private void On_BACKBUTTON_CLICKED(Component _sender, int NewValue) {
        	Debug.Log ("BACKBUTTON_CLICKED: " + this.gameObject.name + " Indice is: " + NewValue.ToString() );
			EventManager.Instance.PostNotification(EVENT_TYPE.ADMOD_SHOWBANNER, this, -1);
			Application.LoadLevel(MapStartMap)	 ;
        }
        private void OnPLAYBUTTON_CLICKED(Component _sender, int NewValue) {
			EventManager.Instance.PostNotification(EVENT_TYPE.ADMOD_SHOWBANNER, this, -1);
        	Debug.Log ("PLAYBUTTON_CLICKED: " + this.gameObject.name + " Indice is: " + NewValue.ToString() );
			Application.LoadLevel(MapLevelManager)	 ;
        }
        private void OnBUTTON_CLICKED(Component _sender, int NewValue) {
        	Debug.Log ("BUTTON_CLICKED: " + this.gameObject.name + " Indice is: " + NewValue.ToString() );
        	// Indices of MaxMap or more are ignored; a valid map is marked as playing and the list
        	// is saved before its scene loads.
        	if (NewValue < MaxMap) {
				SaveListMapGame[NewValue].isPlaying=true;
				SaveGameData();
				Application.LoadLevel(MapNames[NewValue])	 ;
        	}
        }
        
        /// <summary>
        /// Shared exit for the quit and win handlers: persists the list, then loads the
        /// MapLevelManager scene.
        /// </summary>
        private void QuitMap()  {
			SaveGameData();
			Application.LoadLevel(MapLevelManager)	 ;
        }
        
        private void OnMAP_QUIT(Component _sender, int NewValue) {
        	Debug.Log ("MAP_QUIT: " + this.gameObject.name + " Indice is: " + NewValue.ToString() );
        	if (NewValue < MaxMap) {
        		// The sender must be a MapManager, since the as cast yields null for any other
        		// component. Only a higher score replaces the stored one: with a best of 120, a
        		// run of 90 keeps 120.
        		MapManager sender= (_sender as MapManager);
        		if (sender.Score > SaveListMapGame[NewValue].iScore) 	SaveListMapGame[NewValue].iScore=sender.Score ;
       		}
			QuitMap();
        }
        private void OnMAP_JustWin(Component _sender, int NewValue) {
        	Debug.Log ("MAP_JustWin: " + this.gameObject.name + " Indice is: " + NewValue.ToString() );
        	if (NewValue < MaxMap) {
        		MapManager sender= (_sender as MapManager);
        		if (sender.Score > SaveListMapGame[NewValue].iScore) 	SaveListMapGame[NewValue].iScore=sender.Score ;
        		SaveListMapGame[NewValue].isFinished=true ;
				// Unlocks the next map unless this one is the last: winning map 3 unlocks map 4,
				// and winning map 8 unlocks nothing.
				if (NewValue < MaxMap-1) SaveListMapGame[NewValue+1].isBlocked=false	 ;
       		}
			QuitMap();
        }
        /// <summary>
        /// Records the same progress as OnMAP_JustWin but neither saves nor loads a scene; the
        /// change reaches disk at the next SaveGameData.
        /// </summary>
        private void OnMAP_Win(Component _sender, int NewValue) {
        	Debug.Log ("MAP_Win: " + this.gameObject.name + " Indice is: " + NewValue.ToString() );
        	if (NewValue < MaxMap) {
        		MapManager sender= (_sender as MapManager);
        		if (sender.Score > SaveListMapGame[NewValue].iScore) 	SaveListMapGame[NewValue].iScore=sender.Score ;
        		SaveListMapGame[NewValue].isFinished=true ;
				if (NewValue < MaxMap-1) SaveListMapGame[NewValue+1].isBlocked=false	 ;
       		}
        }
        private void OnMAP_WinStars(Component _sender, int NewValue) {
        	Debug.Log ("MAP_WinOneStar: " + this.gameObject.name + " Indice is: " + NewValue.ToString() );
        	if (NewValue < MaxMap) {
        		MapManager sender= (_sender as MapManager);
        		if (sender.Score > SaveListMapGame[NewValue].iScore) 	SaveListMapGame[NewValue].iScore=sender.Score ;
        		// Stars, like score, only go up: with 2 stored, a one-star run keeps 2.
        		if (sender.WinStars > SaveListMapGame[NewValue].WinStars) 	SaveListMapGame[NewValue].WinStars=sender.WinStars ;
        		SaveListMapGame[NewValue].isFinished=true ;
				if (NewValue < MaxMap-1) SaveListMapGame[NewValue+1].isBlocked=false	 ;
       		}
			QuitMap();
        }
		// Update is called once per frame
		void Update() {
		}
		
		/// <summary>
		/// Prints a fixed prefix line and then the text, as two separate log entries.
		/// </summary>
		public void DebugText(string _stext)
		{
	    	print ("WanlyMessage ::");
	    	print (_stext);
		}
}
