/*
 * Runs one level. Start clears the shared flags and launches Initializ, which spawns the chosen
 * car at the first point of the level path, places inactive parking spots at the others, builds
 * the HUD and sets GameStart. Each parked spot goes through enemyDown, which pays coins and
 * reveals the next spot, while Update keeps the arrow aimed at the current target. Running out of
 * lives or time can be bought off with coins; otherwise LeveComplete, Timeup or levelFailed ends
 * the level. Each of these acts only while GameStart is true, then clears it and saves the score.
 * SetActiveItem switches UI panels by index, and lastUi records which set to restore after a pause
 * or cancel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {
		/// <summary>
		/// Count of spots still to reach; the current target is parkingArea[totalParking -
		/// ParkingAreaLeft].
		/// </summary>
		public static int ParkingAreaLeft;
		public static GameObject parkingBG;
		
		/// <summary>
		/// In this class it is set true only at the end of Initializ and cleared by the first
		/// end-of-level call.
		/// </summary>
		public static bool GameStart=false;
		
		public static int levelDone;
		public static bool trollyAttached;
	
		
		public GameObject[] UI;
		public GameObject[] Players;
		public GameObject[] tut;
		public GameObject[] joint;
		public GameObject arrow;
		public GameObject shadow;
		public GameObject Force;
	
		public GameObject EnemyContainer;


		[HideInInspector]public GameObject PlayerVehicle;
		[HideInInspector]public int CarNumber;
		[HideInInspector]public int currentlevel;
	
		private Image CollisionSprite;
		private Text PText;
		private Text fps;
		private Text parking_txt;
		private Text Coin_txt;
	   	private Text Distance_Text;
	
		private bool sceneLoaded;
		private bool showTime;
	
		private GameObject[] parkingArea;
		private GameObject player;
			
	
		private int totalParking;
		private int totalParked;	
		private int highestLevel;
		private int life;
		private int lastUi;
		private int totalCoin;
		private int levelscore;
	
		/// <summary>
		/// Draws accepted by _RandomNumber, stored in order at nextValue.
		/// </summary>
		private	int[] usedPositions;
		private	int randomNumber;
		private	int parkingAreaAdded;
		private	int nextValue;
		private	bool positionAccepted;
		private	bool playerPlaced;
		
		private	soundControll soundhandler;
		public GameObject _EnemyPosition;
		public GameObject[] Enemy_;
		private	TrollyManagement trollyData;
		private	GameObject carload;
	
		private	CarGameplay carGameplay;
		
		private AD Ad;


		private int[] oldValue = new int[0];
		private	int postionNumber;
		private	int[] playerPostion = new int[20];
		/// <summary>
		/// Rows are cars 1 to 3 and columns levels 1 to 20; loadGameAssets adds the matching
		/// extraTime entry plus 10.
		/// </summary>
		private	int[,] levelTimer = new int[,]
			{
				{26,35,35,30,35,40,60,40,45,75,85,65,85,75,70,110,90,70,70,135},
				{25,30,30,30,35,35,50,35,45,45,60,65,70,75,70,110,90,70,70,135},		
				{25,20,25,20,25,39,40,30,35,40,55,50,40,40,40,70,70,50,60,80}					      
			};
		private	int[,] extraTime = new int[,]
			{
				{50,50,45,45,40,40,35,35,30,30,25,25,20,20,15,15,10,10,5,5},
				{25,25,22,22,20,20,16,16,15,15,12,12,10,10,7,7,5,5,5,5},		
				{25,25,22,22,20,20,16,16,15,15,12,12,10,10,7,7,5,5,5,5}					      
			};
		
	
		/// <summary>
		/// Time.timeScale is reset because pausing sets it to 0. The empty array hides every panel
		/// until Initializ chooses the HUD.
		/// </summary>
		void  Start (){
		Ad=(AD)GetComponent(typeof(AD));
		GameStart=false;
		Time.timeScale=1;
		sceneLoaded=false;
		levelDone=0;		
		StartCoroutine(Initializ());
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		soundhandler=transform.GetComponent<soundControll>();
		soundhandler.sound_();
		SetActiveItem(new int[0]);

		}

		void Update () 
		{				
		// With the default path {0,1}, totalParking is 1, so the arrow aims at parkingArea[0].
		// After one park, ParkingAreaLeft is 0 and slot 1 holds no spot, so the null test skips
		// LookAt.
		if(GameStart && parkingArea.Length>0 && sceneLoaded && parkingArea[totalParking-ParkingAreaLeft])
		{		
				
		 	arrow.transform.LookAt(parkingArea[totalParking-ParkingAreaLeft].transform);
		}
		
		
		if (Input.GetKeyDown(KeyCode.Escape) && sceneLoaded)
		{   
			RandomAd.AdLoaded=false;
			// Escape toggles the pause panel (8); closing it restores the panel set matching
			// lastUi, with 9 and 10 meaning the gameplay HUD without and with the tutorial.
			if(!UI[8].activeSelf){
				SetActiveItem(new int[]{8});
				Time.timeScale=0;				
			}
			else
			{
				Time.timeScale=1;
				if(lastUi==9)
				{
					SetActiveItem(new int[]{5,9});					
				} 
				else if(lastUi==10)
				{
					
					SetActiveItem(new int[]{5,9,10});					
				}
				else
				{
					SetActiveItem(new int[]{lastUi});					
				}
			}
		}		
		}

		/// <summary>
		/// trollyData must be fetched before loadCar, which reads it to place the car and spots.
		/// The car's controller, audio and input components are enabled by name only after a 0.1 s
		/// wait.
		/// </summary>
		IEnumerator Initializ (){			

			trollyData=GetComponent<TrollyManagement>();

			loadCar();
		
			yield return new WaitForSeconds(0.1f);

			MonoBehaviour carController = PlayerVehicle.GetComponent("CarController") as MonoBehaviour;
		    MonoBehaviour carAudio = PlayerVehicle.GetComponent("CarAudio") as MonoBehaviour;
		    MonoBehaviour carUserControl = PlayerVehicle.GetComponent("CarUserControl") as MonoBehaviour;
			carController.enabled=true;
			carAudio.enabled=true;
			carUserControl.enabled=true;
		    transform.GetComponent <AudioSource>().volume = PlayerPrefs.GetFloat ("VolumeLevel");
		    transform.GetComponent <AudioSource>().enabled = true;
			// The spawn pose is the respawn point for ResetVehicle until a checkpoint trigger
			// replaces it.
			carGameplay=(CarGameplay)FindObjectOfType(typeof(CarGameplay));
			carGameplay.playerLastPostion=PlayerVehicle.transform.position;
			carGameplay.playerLastRotation=PlayerVehicle.transform.rotation;
			yield return new WaitForSeconds(1);
			int uicheck=PlayerPrefs.GetInt("UIcheck");		
			// The first path entry holds the car, so the number of targets is one less than the
			// array length.
			totalParking=parkingArea.Length-1;
			ParkingAreaLeft=totalParking;
			yield return new WaitForSeconds(1);
			// Only the first spot is shown; enemyDown reveals each later one.
			parkingArea[0].SetActive(true);
			yield return new WaitForSeconds(1);
			if(currentlevel==1 && uicheck <= 5)
			{
				SetActiveItem(new int[]{5,9,10});
				tutorial();
				lastUi=10;
			}
			else
			{
				SetActiveItem(new int[]{5,9});
				lastUi=9;
			}
				
		loadGameAssets();
		arrowDistance(0);
		// GameStart, the non-kinematic body and sceneLoaded come after the timer and HUD texts
		// exist, so the arrow, pause and scoring logic start with complete state.
		GameStart=true;
		updateStatus();	     
		PlayerVehicle.GetComponent<Rigidbody> ().isKinematic = false;
		sceneLoaded=true;		
		yield return new WaitForSeconds(1);
		Ad.RequestInterstitial();
		}
		
		/// <summary>
		/// Shows the saved coin balance rather than totalCoin, and relies on the text references
		/// found in loadGameAssets.
		/// </summary>
		public void updateStatus()
		{
			Coin_txt.text=PlayerPrefs.GetInt("Coin")+"";	
			PText.text="Life : "+life;		
			Distance_Text.text="LEVEL : "+currentlevel;
		}	
	
		public void tutorial()
		{
			if (currentlevel>1) {
				return;
			}
			// A Controller value of 0 selects tut[1]; any other value selects tut[0].
			if (PlayerPrefs.GetInt("Controller")==0) {
				tut[1].SetActive(true);
				tut[0].SetActive(false);
			} else {
				tut[1].SetActive(false);
				tut[0].SetActive(true);
			}			
		}
	
		/// <summary>
		/// Each dismissal raises UIcheck. Initializ shows the tutorial on level 1 while UIcheck is
		/// 5 or less, so after six dismissals it no longer appears.
		/// </summary>
		public void hideTutorial()
		{
			PlayerPrefs.SetInt("UIcheck",PlayerPrefs.GetInt("UIcheck")+1);
			SetActiveItem(new int[]{5,9});
			lastUi=9;			  
		}
	
		public void coinCollect()
		{
			// totalCoin counts what this level paid; each call adds its own amount to the balance.
			totalCoin+=100;
			PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")+100);
			Debug.Log(totalCoin);
		    updateStatus ();
		}

		public void collectCoin()
		{
			// One coin per pickup, against 100 per parked spot in coinCollect.
			totalCoin++;
			PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")+1);
			Debug.Log(totalCoin);
			updateStatus ();
		}
	
		public void arrowDistance(int i)
		{
			// The row is chosen by the 1-based car number and the column by i; each row shown
			// holds one offset, so only i = 0 is in range.
			arrow.transform.localPosition=trollyData.arrowDistance[CarNumber-1][i];
		}
	

		public void loadCar()
		{
			// highestLevel is the saved count for this car plus one; for example, Car2Level 4
			// gives 5. Car numbers other than 1 to 3 use the shared LevelCompleted key.
			CarNumber=PlayerPrefs.GetInt("car");			
			if (CarNumber == 1) {				
				highestLevel=PlayerPrefs.GetInt("Car1Level")+1;
				Debug.Log(highestLevel+" levelname");
			} else if (CarNumber == 2) {
				highestLevel=PlayerPrefs.GetInt("Car2Level")+1;
				Debug.Log(highestLevel+" levelname");
			} else if (CarNumber == 3) {
				highestLevel=PlayerPrefs.GetInt("Car3Level")+1;
				Debug.Log(highestLevel+" levelname");
			}else{
				highestLevel=PlayerPrefs.GetInt("LevelCompleted")+1;
			}

			PlayerVehicle=Instantiate (Players[CarNumber-1],transform.position,transform.rotation)as GameObject;
			// Parenting this object to the spawned car makes it move with the vehicle.
			transform.parent = PlayerVehicle.transform;

			PlayerPrefs.SetString("carName",PlayerVehicle.name);	
			ParkingTrigger.PlayerCar=PlayerVehicle;
			usedPositions=new int[_EnemyPosition.transform.childCount];
			currentlevel=PlayerPrefs.GetInt("CurrentLevel");

			for (int i = 0; i < _EnemyPosition.transform.childCount;i++){
				// Each slot starts at 100, and _RandomNumber rejects any draw equal to a stored
				// value.
				usedPositions[i]=100;
				_EnemyPosition.transform.GetChild(i).GetComponent<Renderer>().enabled=false;

			}

			
				currentlevel=PlayerPrefs.GetInt("CurrentLevel");

				// The first path entry positions the car, and each later entry gets an inactive
				// spot stored in order. With {0,1}, the car sits on child 0 and parkingArea[0] is
				// the spot on child 1.
				parkingArea=new GameObject[trollyData.levelPath[0].Length];
				for (int i=0 ; i < trollyData.levelPath[0].Length; i++) {
					if(!playerPlaced)
					{
						playerPlaced=true;
						PlayerVehicle.transform.rotation=_EnemyPosition.transform.GetChild (trollyData.levelPath[0][i]).transform.rotation;
						PlayerVehicle.transform.position=_EnemyPosition.transform.GetChild (trollyData.levelPath[0][i]).transform.position;
					}
					else
					{
					GameObject spot=Instantiate (Enemy_[0],_EnemyPosition.transform.GetChild (trollyData.levelPath[0][i]).transform.position,_EnemyPosition.transform.GetChild (trollyData.levelPath[0][i]).transform.rotation)as GameObject;
					spot.transform.parent = EnemyContainer.transform;
					spot.SetActive(false);		
					parkingArea[parkingAreaAdded]=spot;	
					parkingAreaAdded++;		
					}
				}

		}


		/// <summary>
		/// Draws a child index and rejects it if it is already stored or exceeds the playerPostion
		/// limit for the current level. It retries by calling itself until a draw is accepted, then
		/// stores that draw at nextValue.
		/// </summary>
		private void _RandomNumber()
		{
			randomNumber=Random.Range (0, _EnemyPosition.transform.childCount);
			oldValue=new int[usedPositions.Length];
			positionAccepted=true;
			for (int i = 0;  i< usedPositions.Length; i++) {
				oldValue[i]=usedPositions[i];
				if (randomNumber == usedPositions [i] || randomNumber > playerPostion[currentlevel-1]) {
					positionAccepted=false;
				}
			}
			if(positionAccepted)
				{
					usedPositions[nextValue]=randomNumber;
					nextValue++;						
				}
			else{
				_RandomNumber();			
				}		
		}

		
		public void loadGameAssets(){
			timer.currentLevel=currentlevel;
			// Example: car 1 on level 1 gives 26 + 50 + 10 = 86, and car 3 on level 20 gives 80 +
			// 5 + 10 = 95. CarNumber must be 1 to 3 and currentlevel 1 to 20 to stay inside both
			// tables.
			timer.timeLeft=levelTimer[CarNumber-1,currentlevel-1]+extraTime[CarNumber-1,currentlevel-1]+10;
			CollisionSprite =GameObject.Find ("CollisionSprite").GetComponent<Image>();
			CollisionSprite.enabled=false;	
			// Every level starts with three lives, and updateStatus shows them.
			life=3;
			PText=GameObject.Find ("P_txt").GetComponent<Text>();
			PText.resizeTextMaxSize=12;	
			Coin_txt=GameObject.Find ("coin_txt").GetComponent<Text>();
			Coin_txt.resizeTextMaxSize=12;
			Distance_Text=GameObject.Find ("Distance_mesh").GetComponent<Text>();
			Distance_Text.resizeTextForBestFit=true;
			Distance_Text.resizeTextMaxSize=12;
			Distance_Text.horizontalOverflow=HorizontalWrapMode.Overflow;
	    updateStatus();		
		}
	
		/// <summary>
		/// Restores normal time and the panel set for lastUi, using the same mapping as the Escape
		/// handler.
		/// </summary>
		public void warning_cancel(){
			Time.timeScale=1;
			RandomAd.AdLoaded=false;
			if(lastUi==9)
				{
					SetActiveItem(new int[]{5,9});
				}
			else if(lastUi==10)
				{
					SetActiveItem(new int[]{5,9,10});
				}
			else			
				{
					SetActiveItem(new int[]{lastUi});
				}
		}

		public void Quit_app(){
			
			Time.timeScale=1;
			Application.LoadLevel("LevelSelection");
			
		}

	
		/// <summary>
		/// Example with two spots: ParkingAreaLeft goes from 2 to 1 and totalParked to 1, so
		/// parkingArea[1] is activated. When the last spot is reached, the method returns after
		/// paying the 100 coins, with nothing left to reveal.
		/// </summary>
		public void enemyDown () {
			ParkingAreaLeft--;
			totalParked++;
			coinCollect();
			if(ParkingAreaLeft == 0)
			{		
				return;
			}
			
	        parkingArea[totalParked].SetActive(true);
	        ParkingTrigger.parked=false;
		}
	
		/// <summary>
		/// Lives never drop below 0. After the 1.5 s flash, a player with no lives left is offered
		/// panel 11 if they hold at least 100 coins and the game is still running; otherwise the
		/// level fails.
		/// </summary>
		public IEnumerator collisioneffect()
		{
		if (life > 0){
		life--;
		}
		updateStatus();	
		CollisionSprite.enabled=true;
		yield return new WaitForSeconds (1.5f);
		CollisionSprite.enabled=false;

		if(life<=0 && PlayerPrefs.GetInt("Coin")>=100 && GameStart)
		{
		SetActiveItem(new int[]{11});
		lastUi=11;
		}
		else if(life<=0)
		{
		levelFailed();	
		}
		
		}
	
		/// <summary>
		/// Does nothing before the game runs or once the failed panel (lastUi 1) is up. With at
		/// least 100 coins, it trades 100 for a life and returns to the HUD; otherwise the level
		/// fails.
		/// </summary>
		public void getMoreLife()
		{
			if(!GameStart || lastUi==1){
				return;
			}
		Players[CarNumber-1].GetComponent<Rigidbody>().drag=0.05f;
        if (PlayerPrefs.GetInt("Coin") >=100) {				
				life++;				
				PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")-100);
				updateStatus();
				SetActiveItem(new int[]{5,9});
				lastUi=9;
				
				}else{
					levelFailed();
				}		
		}
		
		public void cancelMoreLife()
		{
			levelFailed();
		}
		
		/// <summary>
		/// Panel 12 is offered only when 100 coins are affordable; otherwise the level ends as
		/// timed out.
		/// </summary>
		public void getMoreTimePanel()
		{
			if (PlayerPrefs.GetInt("Coin") >=100) {
				SetActiveItem(new int[]{12});
				lastUi=12;
			}else
			{
				Timeup();
			}
		}
		
		/// <summary>
		/// With at least 100 coins, it spends 100 to add 20 to timer.timeLeft and returns to the
		/// HUD; with fewer coins, Timeup ends the level.
		/// </summary>
		public void getMoreTime()
		{
			if (!GameStart) {
				return;
			}
			Players[CarNumber-1].GetComponent<Rigidbody>().drag=0.05f;
			if (PlayerPrefs.GetInt("Coin") >=100) {				
				timer.timeLeft+=20f;				
				PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")-100);
				updateStatus();
				SetActiveItem(new int[]{5,9});
				lastUi=9;				
				}
			else{
				Timeup();
			}		
		}
	
		public void cancelMoreTime()
		{
			Timeup();
		}



		/// <summary>
		/// Hides every panel, then shows each listed index; an empty array leaves all hidden.
		/// Indexes not in UI are ignored.
		/// </summary>
		public void SetActiveItem(int[] obj)
		{
			for(int i=0;i<UI.Length;++i)
			{
				if(UI[i])
				{
					UI[i].SetActive(false);
				}
				for(int k=0;k<obj.Length;++k)
				{
					if (obj[k]==i) {
						UI[i].SetActive(true);
					}
				}
				
			}
			
		}
	
		/// <summary>
		/// Destroys every object except the one at index carN; for example, carN 1 in a three-item
		/// array removes items 0 and 2.
		/// </summary>
		public void DeleteUnusedItem(GameObject[] obj,int carN)
		{
		    int k = 0;

	    	foreach (GameObject go in obj)
	    	{
	       		if(k == carN) {
					k++;
			      	continue;
			      	}
	       		Destroy(go);                
	       		k++;
	   		}
	    }	
	
		/// <summary>
		/// Costs 50 coins and adds a life, then puts the car back at the last pose stored in
		/// CarGameplay with its velocity cleared. Under 50 coins, nothing happens.
		/// </summary>
		public void ResetVehicle()
		{
			RandomAd.AdLoaded=false;
			 Debug.Log("resetvehicle"); 
			 if (PlayerPrefs.GetInt("Coin") >=50)
				{
					life++;				
					PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")-50);
					updateStatus();

	        
					Debug.Log(carGameplay.playerLastPostion);
					PlayerVehicle.transform.position = carGameplay.playerLastPostion;       
					PlayerVehicle.transform.rotation = carGameplay.playerLastRotation;
					PlayerVehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
			   }
    	}
		
		/// <summary>
		/// Shows panel 3 with time stopped. Resume undoes both and requests a new interstitial
		/// after the one shown here.
		/// </summary>
		public void Pause(){	
		Ad.ShowInterstitial();
		RandomAd.AdLoaded=false;
		Debug.Log("Pause");
		Time.timeScale=0;
		SetActiveItem(new int[]{3});
		lastUi=3;	
		soundhandler.muteSound();

		}

		public void Resume(){	
			Time.timeScale=1;
			SetActiveItem(new int[]{5,9});		
			lastUi=9;
			soundhandler.muteSound();
			Ad.RequestInterstitial();
		}

		/// <summary>
		/// The next scene comes from the saved level rather than currentlevel; for a saved level of
		/// 3, it loads Level4 and stores 4.
		/// </summary>
		public void Next(){	
			Debug.Log("next");
			int currentLevel=PlayerPrefs.GetInt("CurrentLevel");
			Application.LoadLevel("Level"+(currentLevel+1));
			Debug.Log(currentlevel+1);
			PlayerPrefs.SetInt("CurrentLevel",currentLevel+1);
		}
	
		public void Retry(){	
			Time.timeScale=1;
			Application.LoadLevel(Application.loadedLevelName);
			Debug.Log("Retry");
		}

		public void Level(){	
			Debug.Log("Level");
			Time.timeScale=1;
			Application.LoadLevel("LevelSelection");
		}

		public void Menu(){	
			Debug.Log("Menu");
			Time.timeScale=1;
			Application.LoadLevel("MainMenu");
		}
	
		/// <summary>
		/// Progress advances only when the finished level is the highest unlocked one and below 20,
		/// so replaying an older level unlocks nothing. Level 20 shows panel 2 instead of panel 0.
		/// </summary>
		public void LeveComplete()
		{
		if (!GameStart) {
					return;
				}
		GameStart=false;
		PlayerVehicle.GetComponent<Rigidbody>().drag=5f;
		if(highestLevel==currentlevel && currentlevel< 20)		
		{
			if (CarNumber == 1) { 
				PlayerPrefs.SetInt("Car1Level",PlayerPrefs.GetInt("Car1Level")+1);			
			}
			else if (CarNumber == 2) { 
				PlayerPrefs.SetInt("Car2Level",PlayerPrefs.GetInt("Car2Level")+1);
			}
			else if (CarNumber == 3) { 
				PlayerPrefs.SetInt("Car3Level",PlayerPrefs.GetInt("Car3Level")+1);
			}
			else{
				PlayerPrefs.SetInt("LevelCompleted",PlayerPrefs.GetInt("LevelCompleted")+1);
			}
		}
		if(currentlevel != 20){
			SetActiveItem(new int[]{0});
			lastUi=0;
		}
		else
		{
			SetActiveItem(new int[]{2});
			lastUi=2;
		}
		saveScore(1);	
		Ad.ShowInterstitial();
		}
	
		/// <summary>
		/// Every 5 seconds it moves parkingArea[1] to the next child of _EnemyPosition, restarting
		/// itself until every child has been visited.
		/// </summary>
		public IEnumerator checkPostion()
		{
			yield return new WaitForSeconds(5.0f);
			if(postionNumber<_EnemyPosition.transform.childCount){
				parkingArea[1].transform.position=_EnemyPosition.transform.GetChild(postionNumber).transform.position;
			    parkingArea[1].transform.rotation=_EnemyPosition.transform.GetChild(postionNumber).transform.rotation;
				postionNumber++;
				StartCoroutine(checkPostion());
			}
		}
	
		/// <summary>
		/// GameStart makes this a one-time call: the timeout panel 4 and the failure-style score
		/// are applied once.
		/// </summary>
		public void Timeup ()
		{
			if (!GameStart) {
				return;
			}
			GameStart=false;
			lastUi=4;
			SetActiveItem(new int[]{4});
			saveScore(2);	
			Ad.ShowInterstitial();
		}
	
		public void levelFailed()
		{
			if (!GameStart) {
					return;
				}
		GameStart=false;
			lastUi=1;
			SetActiveItem(new int[]{1});
			saveScore(2);		
			Ad.ShowInterstitial();
		}
		
		/// <summary>
		/// A win scores 1000 per parked spot, 500 per life and 10 per whole unit of time left: 1
		/// spot, 2 lives and 40.7 left give 1000 + 1000 + 400 = 2400. A loss counts parked spots
		/// only, and any other state keeps the previous levelscore. Each call adds the result to
		/// TotalScore.
		/// </summary>
		public void saveScore(int gameState)
		{
			
			if (gameState == 1) {
				levelscore = totalParked * 1000 + life * 500 + (int)timer.timeLeft * 10;
			}else if(gameState == 2){
				levelscore = totalParked * 1000;
			}
			Text score=GameObject.Find("score_txt").GetComponent<Text>();
			score.text="Score : "+levelscore;		
			score.resizeTextMaxSize=15;			
			PlayerPrefs.SetInt("TotalScore",PlayerPrefs.GetInt("TotalScore")+levelscore);
			
			StartCoroutine(showScore());
		}
		
		/// <summary>
		/// After 2 s it makes the car kinematic, then restarts itself every 2 s, alternating the
		/// label between time left and score. The first pass shows time because showTime starts
		/// false.
		/// </summary>
		public IEnumerator showScore()
		{
			PlayerVehicle.GetComponent<Rigidbody>().drag=5f;
			yield return new WaitForSeconds(2f);
			PlayerVehicle.GetComponent<Rigidbody> ().isKinematic = true;
			Text score=GameObject.Find("score_txt").GetComponent<Text>();
			if(showTime){
				score.text="Score : "+levelscore;
			}
			if(!showTime){
				score.text="Time : "+(int)timer.timeLeft;
			}
			showTime=!showTime;
			StartCoroutine(showScore());
		}

}
