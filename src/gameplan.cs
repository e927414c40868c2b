/*
 * Runs one timed driving round: Start reads the saved level number and vehicle flags from
 * PlayerPrefs, switches on the matching objects and picks a time limit, and a five-second
 * countdown holds the gas at zero. A repeating one-second invoke lowers starttime, which Update
 * shows as m:ss and turns into a fail at zero. Trigger callbacks react to tagged colliders: coins,
 * targets, weather, the out tag, and the finish zone that leads to levelcomp. levelfail and
 * levelcomp mute audio, freeze time and clear the vehicle flags; levelcomp also pays coins and
 * saves stars, and the wait coroutines then show an ad and reload or leave.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using SWS;
using UnityEngine.UI;
using System.Collections.Generic;

public class gameplan : MonoBehaviour 
{
	/// <summary>
	/// Rate at which rainlevel1 dims the light; each call subtracts step times the current
	/// Time.deltaTime.
	/// </summary>
	private float step = 0.5f;
	private float count = 1f;
	public Animator door;
	public GameObject pas1;
	public GameObject lvlcom1;
	public GameObject lvlcom2;
	public GameObject target1;
	public GameObject target2;
	public GameObject target3;
	public GameObject target4;
	public GameObject target5;
	public GameObject pausepanel;
	public GameObject lvlfail;
	public GameObject rainc;
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;
	public GameObject level12;
	public GameObject modelevel1;
	public GameObject modelevel2;
	public GameObject modelevel3;
	public GameObject modelevel4;
	public GameObject modelevel5;
	public GameObject modelevel6;
	public GameObject mode;
	public GameObject rain;
	public Light lite;
	float changeweather = 0;
	/// <summary>
	/// Grows by ten per coin picked up in OnTriggerEnter; only the level 1 payout in levelcomp adds
	/// it to the saved coins.
	/// </summary>
	public int addcoins = 0;
	public GameObject causion;
	public GameObject storm;
	public GameObject storm2;
	public GameObject storm3;
	public GameObject storm34;
	/// <summary>
	/// Play buttons, hidden while paused, failed or complete, and shown again by resume.
	/// </summary>
	public GameObject pbtns;
	public GameObject pickup;
	public GameObject vegochamp;
	public GameObject hummer;
	public GameObject pickup4x4;
	public GameObject nissan;
	public GameObject prado;
	/// <summary>
	/// Each pair of labels here (timer, countdown, bonus) is always written together with the same
	/// text.
	/// </summary>
	public Text timertext;
	public Text timertext2;
	/// <summary>
	/// Seconds left in the round, set in Start and lowered by one each second by dec; it stays a
	/// whole number because it starts whole and only loses 1, and it stops at 0.
	/// </summary>
	public float starttime;
	public Text countGo;
	public Text countGo2;
	public Text bonus;
	public Text bonus2;
	/// <summary>
	/// Text for the countdown labels, written by Countdown and copied to both labels every frame by
	/// Update.
	/// </summary>
	private string countdownText = string.Empty;
	public GameObject rpbs;
	/// <summary>
	/// Set to 1 while the car sits in the finish zone and back to 0 on leaving any trigger, on
	/// failing and on completing.
	/// </summary>
	public static int speedlow;
	/// <summary>
	/// Shown one at a time by levelcomp for one, two or three stars.
	/// </summary>
	public GameObject starcomp11;
	public GameObject starcomp12;
	public GameObject starcomp13;
	/// <summary>
	/// False at Start, true once nextlevel has sent the game back to scene 0.
	/// </summary>
	public static bool levelselectnext=false;
	public AudioSource coinsound;
	public static int lockcount;
	/// <summary>
	/// 1 while the phone is tilted so acceleration.z is below zero, otherwise 0; written every
	/// frame by Update.
	/// </summary>
	public static float Brake_input;
	public RCCCarControllerV2 boost;
	/// <summary>
	/// Stays false until the countdown ends, and while false Update keeps gas at 0 even when not
	/// braking.
	/// </summary>
	public bool timego=false;
	/// <summary>
	/// Makes the time-out fail fire once; without it every frame at zero would queue another
	/// levelfail and another wait.
	/// </summary>
	bool timeup=false;
	public static int coins=0 ;
	public static int LC;
	public static int LF;
	/// <summary>
	/// Star count of the last completion, written only by the level 1 branch of levelcomp.
	/// </summary>
	public static int staroncomp;

	/// <summary>
	/// Sets up the round in a fixed order: scene objects by level, vehicle by flag, then the time
	/// limit, then the one-second tick.
	/// </summary>
	void Start () 
	{
		// The controller is fetched once here and Countdown and Update write gasInput on it, so
		// the scene must hold one.
		boost =	FindObjectOfType (typeof(RCCCarControllerV2)) as RCCCarControllerV2;
		AudioListener.volume = 1;
		// Static, so it would otherwise keep the value from an earlier round.
		levelselectnext=false;
		// The countdown starts at once, while the tick begins one second later at the end of
		// Start, so the clock is already running during the countdown.
		StartCoroutine (Countdown ());

		// Levels 1 to 12 each switch on one level object; 13 to 18 switch on mode plus one
		// modelevel object. Any other saved value, including 0 when the key is missing, switches
		// on none.
		if(PlayerPrefs.GetInt("level") == 1)
		{
			level1.SetActive(true);

		}
		if(PlayerPrefs.GetInt("level") == 2)
		{
			level2.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 3)
		{
			level3.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 4)
		{
			level4.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 5)
		{
			level5.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 6)
		{
			level6.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 7)
		{
			level7.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 8)
		{
			level8.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 9)
		{
			level9.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 10)
		{
			level10.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 11)
		{
			level11.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 12)
		{
			level12.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 13)
		{
			mode.SetActive (true);
			modelevel1.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 14)
		{
			mode.SetActive (true);
			modelevel2.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 15)
		{
			mode.SetActive (true);
			modelevel3.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 16)
		{
			mode.SetActive (true);
			modelevel4.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 17)
		{
			mode.SetActive (true);
			modelevel5.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 18)
		{
			mode.SetActive (true);
			modelevel6.SetActive(true);
		}
		print ("Score Before: "+PlayerPrefs.GetInt("coins"));

		// Flags are checked in this order and each branch switches the others off, so if more than
		// one flag is 1 the last checked, nissan, wins. Every branch sets 300 seconds, which the
		// scene checks below override in scene 1.
		if (PlayerPrefs.GetInt ("hummer") == 1) 
		{
			pickup.SetActive (false);
			hummer.SetActive (true);
			vegochamp.SetActive (false);
			pickup4x4.SetActive (false);
			nissan.SetActive (false);
			starttime=300f;
		}

		if (PlayerPrefs.GetInt ("pickup") == 1) 
		{
			pickup.SetActive (true);
			hummer.SetActive (false);
			vegochamp.SetActive (false);
			pickup4x4.SetActive(false);
			nissan.SetActive(false);
			starttime=300f;
		}
		if (PlayerPrefs.GetInt ("vego") == 1) 
		{
			pickup.SetActive (false);
			hummer.SetActive (false);
			vegochamp.SetActive (true);
			pickup4x4.SetActive(false);
			nissan.SetActive(false);
			starttime=300f;
		}
		if (PlayerPrefs.GetInt ("pickup4x4") == 1) 
		{
			pickup.SetActive (false);
			hummer.SetActive (false);
			vegochamp.SetActive (false);
			pickup4x4.SetActive(true);
			nissan.SetActive(false);
			starttime=300f;
		}
		if (PlayerPrefs.GetInt ("nissan") == 1) 
		{
			pickup.SetActive (false);
			hummer.SetActive (false);
			vegochamp.SetActive (false);
			pickup4x4.SetActive(false);
			nissan.SetActive(true);
			starttime=300f;
		}
		// In scene 1 the limit depends on level: 160 s for levels below 4, 240 for 4 to 8, 180 for
		// 9 to 12 and 400 from 13 up, the later checks overwriting the 160. Other scenes keep 300
		// from a vehicle branch, or the Inspector value if no flag was set.
		if (Application.loadedLevel == 1) {
			starttime = 160;
		}

		if (Application.loadedLevel == 1 &&  PlayerPrefs.GetInt("level")>= 4 &&  PlayerPrefs.GetInt("level")<= 8) {
			starttime = 240;
		}

		if (Application.loadedLevel == 1 &&  PlayerPrefs.GetInt("level")>= 9 &&  PlayerPrefs.GetInt("level")<= 12) {
			starttime = 180;
		}

		if (Application.loadedLevel == 1 &&  PlayerPrefs.GetInt("level")>= 13) {
			starttime = 400;
		}

		print ("time for this level is " +starttime);
		// Ticks dec every second starting one second from now.
		InvokeRepeating("dec",1f,1f);
	}
	/// <summary>
	/// Runs after a fail. It waits four seconds, past the fail timers; levelfail freezes time, so the
	/// ad and the reload come only once time runs again.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds (4);
		print ("level fail wait");
		AdsManager.showUnityAdmobHeyzapp();
		print ("fail add");
		restart();
	}
	
	/// <summary>
	/// Runs after reaching the finish. It waits eight seconds, past the walk and complete timers;
	/// levelcomp freezes time, so the ad and the return to scene 0 through nextlevel come only once
	/// time runs again.
	/// </summary>
	IEnumerator nextwait()
	{
		yield return new WaitForSeconds (8);
		print ("level Complete wait");
		AdsManager.showUnityAdmobHeyzapp();
		print ("complete add");
		nextlevel();
	}
	/// <summary>
	/// Called each second by InvokeRepeating; the check stops the count at 0 so Update's equality
	/// test against 0 can match.
	/// </summary>
	void dec()
	{
		if (starttime > 0)
					starttime--;

	}
	/// <summary>
	/// Unfreezes time and raises levelselectnext so scene 0 can tell the player arrived from a
	/// finished round.
	/// </summary>
	public void nextlevel()
	{
		Application.LoadLevel(0);
		Time.timeScale = 1;
		levelselectnext = true;
	}

	/// <summary>
	/// Called every 0.2 s once a rain trigger is hit; it keeps the rain object on and dims the
	/// light. At 60 fps that is 0.5 × 0.0167 ≈ 0.0083 per call, about 0.042 intensity per second,
	/// and nothing in this class cancels it.
	/// </summary>
	void rainlevel1()
	{
		rain.SetActive (true);
		lite.intensity -= step * Time.deltaTime;

	}
	/// <summary>
	/// Shows 3, 2, 1, a blank and Go!!! one second apart, then clears the text, so gas is allowed
	/// about five seconds after Start; WaitForSeconds runs on scaled time, so a pause stretches it.
	/// </summary>
	IEnumerator Countdown()
	{
		countdownText = "3";
		yield return new WaitForSeconds(1f);
		countdownText = "2";
		yield return new WaitForSeconds(1f);
		countdownText = "1";
		yield return new WaitForSeconds(1f);
		countdownText =" ";
		yield return new WaitForSeconds(1f);
		countdownText = "Go!!!";
		yield return new WaitForSeconds(1f);
		countdownText = string.Empty;
		timego = true;

		// Gives full gas at once; Update then sets gasInput again on each following frame from
		// tilt and timego.
		boost.gasInput = 1;

	}


	/// <summary>
	/// Runs every frame: tilt to brake or gas, countdown text, clock text and colour, Escape to
	/// pause, and the time-out check.
	/// </summary>
	void Update () 
	{
		// The two checks cover every z value, so each frame sets brake or full gas, never both.
		// Gas stays 0 until the countdown ends.
		if (Input.acceleration.z < 0)////  brake check tilt forward///
		{
			Brake_input = 1;
			print("Brake Applied");
			boost.gasInput = 0;
			print("race 0");
		}
		if (Input.acceleration.z >= 0)///// brake check tilt backward///
		{
			Brake_input = 0;
			print("Brake 0");
			boost.gasInput = timego ? 1 : 0;
			print("race 0");
		}

		countGo.text = countdownText;
		countGo2.text = countdownText;

	
		// The cast binds before the division, so m is whole minutes and s is the remainder. For
		// 125 seconds m is 2 and s is 5; for 160 they are 2 and 40.
		string m=((int) starttime / 60).ToString();
		string s=(starttime % 60).ToString("0");
		
		
		// Seconds under 10 get a leading zero, so 125 shows as 2:05 rather than 2:5.
		if(starttime % 60 < 10 )
		{
			timertext.text= m+":0"+s;
			timertext2.text= m+":0"+s;
		}
				else
		{	
			timertext.text= m+":"+s;
			timertext2.text= m+":"+s;
		}
	
	
		// Red from 20 s down, blue from 50 to 21; above 50 the colour is left as it is, so a fresh
		// load starts with the label's own colour.
		if(starttime <= 20 )
		{
			timertext.color = Color.red;
			timertext2.color = Color.red;

		}
		if (starttime <= 50 && starttime > 20) 
		{
			timertext.color = Color.blue;
			timertext2.color = Color.blue;
		}


				// In Unity the Android back button also arrives as Escape.
				if (Input.GetKeyDown(KeyCode.Escape))
				{
						showpausepanel();	

				}
				// The exact match works because starttime only ever holds whole numbers. levelfail
				// comes three seconds after reaching zero.
				if(starttime == 0 && !timeup)
				{
					timeup = true;
					Invoke("levelfail",3);
					StartCoroutine(wait());
				}
		}
	
		/// <summary>
		/// Reached from Escape in Update and usable from UI; setting timeScale to 0 halts dec, the
		/// countdown and any pending fail or finish timers until resume or a scene change sets it
		/// back to 1.
		/// </summary>
		public void showpausepanel()
		{
		pausepanel.SetActive(true);
		AdsManager.showUnityAdmobHeyzapp();
		print ("pause add");
		Time.timeScale = 0;
		pbtns.SetActive (false);
		}
	
		/// <summary>
		/// Undoes showpausepanel: hides the panel, restores time and shows the play buttons again.
		/// </summary>
		public void resume()
		{
		pausepanel.SetActive(false);
		Time.timeScale = 1;
		pbtns.SetActive (true);
		}
	
		/// <summary>
		/// timeScale is static and survives a scene load, so it is reset to 1 before reloading the
		/// current scene.
		/// </summary>
		public void restart()
		{
			Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
		}
	
		/// <summary>
		/// Besides leaving for scene 0, clears all five vehicle flags, so the next Start switches
		/// on no vehicle unless a flag is set again first.
		/// </summary>
		public void mainmenu()
		{
			Time.timeScale = 1;
		Application.LoadLevel(0);
			PlayerPrefs.SetInt ("pickup", 0);
			PlayerPrefs.SetInt ("vego", 0);
			PlayerPrefs.SetInt ("hummer", 0);
			PlayerPrefs.SetInt ("pickup4x4", 0);
			PlayerPrefs.SetInt ("nissan", 0);
		}
	
		/// <summary>
		/// Shared by the time-out and out-tag paths. The mute lasts until the next Start sets
		/// volume back to 1; with the flags cleared, Start on reload finds no vehicle flag and
		/// leaves those objects as the scene has them.
		/// </summary>
		void levelfail()
		{
		AudioListener.volume = 0;
		pbtns.SetActive (false);
		lvlfail.SetActive(true);
		Time.timeScale = 0;
		speedlow = 0;
			PlayerPrefs.SetInt ("pickup", 0);
			PlayerPrefs.SetInt ("vego", 0);
			PlayerPrefs.SetInt ("hummer", 0);
			PlayerPrefs.SetInt ("pickup4x4", 0);
			PlayerPrefs.SetInt ("nissan", 0);
		}
		/// <summary>
		/// Runs six seconds into a finish-zone stay. Rewards are paid only in scene 1 for levels 1
		/// to 12; levels 13 and up get neither panel nor coins. Stars come from the time left when
		/// this runs: three stars need more than 25 s on level 1, 20 s on levels 2 to 5 and 30 s on
		/// 6 to 12, and also add 100 coins.
		/// </summary>
		void levelcomp()
		{
		AudioListener.volume = 0;
		pbtns.SetActive (false);
		if(PlayerPrefs.GetInt("level") <= 11)
		{
			lvlcom1.SetActive(true);
		}
		if(PlayerPrefs.GetInt("level") == 12)
		{
			lvlcom2.SetActive(true);
		}

		Time.timeScale = 0;
		speedlow = 0;
		PlayerPrefs.SetInt ("pickup", 0);
		PlayerPrefs.SetInt ("vego", 0);
		PlayerPrefs.SetInt ("hummer", 0);
		PlayerPrefs.SetInt ("pickup4x4", 0);
		PlayerPrefs.SetInt ("nissan", 0);
		
		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 1)
		{
			// Only level 1 adds the coins picked up in the round to its base of 400. Example:
			// three coins and 30 s left give 400 + 30 + 100 bonus = 530.
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+400+addcoins));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			// Each completion overwrites star1 with this run's count, even a lower one.
			if(starttime > 25)
			{
    				PlayerPrefs.SetInt("star1",3);

				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				staroncomp=3;
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			// With 1 s or less left no star key is written and no star object is switched on, so
			// the saved star count from an earlier run stays.
			if(starttime >1 && starttime <= 15 )
			{
    				PlayerPrefs.SetInt("star1",1);
				staroncomp=1;
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
			if(starttime >15 && starttime <=25)
			{
    				PlayerPrefs.SetInt("star1",2);
				staroncomp=2;
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
		}

		// Base pay is 500 for levels 2 to 4, 800 for 5 and 6 and 1000 for 7 to 12, saved before
		// the bonus check; the two-star band here is above 10 up to 20 seconds.
		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 2)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+500));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 20)
			{
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				PlayerPrefs.SetInt("star2",3);
			}
			if(starttime >10 && starttime <= 20)
			{
    				PlayerPrefs.SetInt("star2",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star2",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 3)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+500));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 20)
			{
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				PlayerPrefs.SetInt("star3",3);
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 20)
			{
    				PlayerPrefs.SetInt("star3",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star3",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 4)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+500));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 20)
			{
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				PlayerPrefs.SetInt("star4",3);
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 20)
			{
    				PlayerPrefs.SetInt("star4",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star4",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 5)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+800));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 20)
			{
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				PlayerPrefs.SetInt("star5",3);
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 20)
			{
    				PlayerPrefs.SetInt("star5",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star5",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		// From level 6 the three-star floor rises to 30 s. Example: level 7 finished with 45 s
		// left pays 1000 + 100 and saves star7 as 3; with 12 s it pays 1000 and saves 2.
		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 6)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+800));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 30)
			{
    				PlayerPrefs.SetInt("star6",3);
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 30)
			{
    				PlayerPrefs.SetInt("star6",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star6",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 7)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+1000));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 30)
			{
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				PlayerPrefs.SetInt("star7",3);
				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 30)
			{
				PlayerPrefs.SetInt("star7",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
				PlayerPrefs.SetInt("star7",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 8)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+1000));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 30)
			{
    				PlayerPrefs.SetInt("star8",3);
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));
				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 30)
			{
    				PlayerPrefs.SetInt("star8",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star8",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 9)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+1000));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 30)
			{
    				PlayerPrefs.SetInt("star9",3);
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 30)
			{
    				PlayerPrefs.SetInt("star9",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star9",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 10)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+1000));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 30)
			{
    				PlayerPrefs.SetInt("star10",3);
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 30)
			{
    				PlayerPrefs.SetInt("star10",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star10",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 11)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+1000));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 30)
			{
    				PlayerPrefs.SetInt("star11",3);
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 30)
			{
    				PlayerPrefs.SetInt("star11",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star11",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}

		if( Application.loadedLevel == 1 && PlayerPrefs.GetInt("level") == 12)
		{
			PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+1000));
			
			PlayerPrefs.Save();
			print("Score: "+ PlayerPrefs.GetInt("coins"));
			
			if(starttime > 30)
			{
    				PlayerPrefs.SetInt("star12",3);
				bonus.text="Bonus: 100";
				bonus2.text="Bonus: 100";
				PlayerPrefs.SetInt("coins",(PlayerPrefs.GetInt("coins")+100));

				
				PlayerPrefs.Save();
				print("Score + Bonus Score:"+ PlayerPrefs.GetInt("coins"));

				starcomp11.SetActive(false);
				starcomp12.SetActive(false);
				starcomp13.SetActive(true);
			}
			if(starttime >10 && starttime <= 30)
			{
    				PlayerPrefs.SetInt("star12",2);
				starcomp11.SetActive(false);
				starcomp12.SetActive(true);
				starcomp13.SetActive(false);
			}
			if(starttime >1 && starttime <= 10)
			{
    				PlayerPrefs.SetInt("star12",1);
				starcomp11.SetActive(true);
				starcomp12.SetActive(false);
				starcomp13.SetActive(false);
			}
		}
		}

		/// <summary>
		/// The storm helpers only switch an object on; shortstorm runs every 0.3 s from the storm
		/// trigger and shortstorm2 once after 1.5 s.
		/// </summary>
		void shortstorm()
		{
		storm.SetActive(true);
		}
		void shortstorm2()
		{
		storm2.SetActive(true);
		}
		void shortstorm3()
		{
		storm3.SetActive(true);
		}
	void shortstorm34()
		{
		storm34.SetActive(true);
		}
		/// <summary>
		/// Invoked three seconds into the finish-zone stay; it starts pas1 along its splineMove
		/// path and plays its maleWalk clip, so pas1 must carry both components.
		/// </summary>
		public void walk()
		{	
		
		pas1.GetComponent<splineMove>().StartMove();
		pas1.GetComponent<Animation>().Play("maleWalk");
		}

		/// <summary>
		/// Fires on every physics step while inside com1, and each call queues another walk,
		/// levelcomp and nextwait; OnTriggerExit drops the queued invokes, so levelcomp runs only
		/// after six unbroken seconds in the zone.
		/// </summary>
		void OnTriggerStay(Collider other)
		{
		if(other.gameObject.tag == "com1")
		{
		door.SetBool("openDoor",true);
		speedlow=1;
		Invoke("walk",3);
		Invoke("levelcomp",6);
		StartCoroutine(nextwait());
		}

		}
	/// <summary>
	/// Runs for any collider leaving, not only com1, and drops every pending walk and levelcomp.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		speedlow=0;
		CancelInvoke("levelcomp");
		CancelInvoke("walk");

	}

		void OnTriggerEnter(Collider other)
		{
		// Finish tags raise the saved unlock count lvllock: lvl1comp sets 2 and comN sets N+1, but
		// only upward, so com5 with lvllock already 8 changes nothing.
		if(other.gameObject.tag == "lvl1comp" &&  PlayerPrefs.GetInt("lvllock") < 2 )
		{
			PlayerPrefs.SetInt("lvllock",2);
		
		}
		if(other.gameObject.tag == "com2" && PlayerPrefs.GetInt("lvllock") < 3)
		{
			PlayerPrefs.SetInt("lvllock",3);
		}
		if(other.gameObject.tag == "com3" && PlayerPrefs.GetInt("lvllock") < 4)
		{
			PlayerPrefs.SetInt("lvllock",4);
		}
		if(other.gameObject.tag == "com4" && PlayerPrefs.GetInt("lvllock") < 5)
		{
			PlayerPrefs.SetInt("lvllock",5);
		}
		if(other.gameObject.tag == "com5" && PlayerPrefs.GetInt("lvllock") < 6)
		{
			PlayerPrefs.SetInt("lvllock",6);
		}
		if(other.gameObject.tag == "com6" && PlayerPrefs.GetInt("lvllock") < 7)
		{
			PlayerPrefs.SetInt("lvllock",7);
		}
		if(other.gameObject.tag == "com7" && PlayerPrefs.GetInt("lvllock") < 8)
		{
			PlayerPrefs.SetInt("lvllock",8);
		}
		if(other.gameObject.tag == "com8" && PlayerPrefs.GetInt("lvllock") < 9)
		{
			PlayerPrefs.SetInt("lvllock",9);
		}
		if(other.gameObject.tag == "com9" && PlayerPrefs.GetInt("lvllock") < 10)
		{
			PlayerPrefs.SetInt("lvllock",10);
		}
		if(other.gameObject.tag == "com10" && PlayerPrefs.GetInt("lvllock") < 11)
		{
			PlayerPrefs.SetInt("lvllock",11);
		}
		if(other.gameObject.tag == "com11" && PlayerPrefs.GetInt("lvllock") < 12)
		{
			PlayerPrefs.SetInt("lvllock",12);
		}
		// s1 only switches rpbs on; nothing in this class switches it off.
		if(other.gameObject.tag == "s1" )
		{
			rpbs.SetActive(true);
			print ("Hit cam");

		}
		// Levels 1 to 6 and 13 to 18 destroy the target with the same number as the tag; levels 7
		// to 12 use the reverse order, so tag target1 destroys target5 and target5 destroys
		// target1. Levels outside 1 to 18 destroy nothing.
		if(PlayerPrefs.GetInt("level") >= 1 &&  PlayerPrefs.GetInt("level")<= 6)
		{
			if(other.gameObject.tag == "target1" )
			{
				Destroy(target1);

			}
			if(other.gameObject.tag == "target2" )
			{
				Destroy(target2);

			}
			if(other.gameObject.tag == "target3" )
			{
				Destroy(target3);
			}
			if(other.gameObject.tag == "target4" )
			{
				Destroy(target4);
			}
			if(other.gameObject.tag == "target5" )
			{
				Destroy(target5);
			}
		}

		if(PlayerPrefs.GetInt("level") >  12 && PlayerPrefs.GetInt("level")<= 18)
		{
			if(other.gameObject.tag == "target1" )
			{
				Destroy(target1);
				
			}
			if(other.gameObject.tag == "target2" )
			{
				Destroy(target2);

			}
			if(other.gameObject.tag == "target3" )
			{
				Destroy(target3);
			}
			if(other.gameObject.tag == "target4" )
			{
				Destroy(target4);
			}
			if(other.gameObject.tag == "target5" )
			{
				Destroy(target5);
			}
		}

		if(PlayerPrefs.GetInt("level") >  6 &&  PlayerPrefs.GetInt("level")<= 12)
		{
			if(other.gameObject.tag == "target1" )
			{
				Destroy(target5);
				
			}
			if(other.gameObject.tag == "target2" )
			{
				Destroy(target4);
				
			}
			if(other.gameObject.tag == "target3" )
			{
				Destroy(target3);
			}
			if(other.gameObject.tag == "target4" )
			{
				Destroy(target2);
			}
			if(other.gameObject.tag == "target5" )
			{
				Destroy(target1);
			}
		}

		// Each rain entry starts another repeating rainlevel1, so entering twice doubles the
		// dimming rate.
		if(other.gameObject.tag == "rain")
		{
			InvokeRepeating("rainlevel1",1f,0.2f);

		}
		
		// The storm tag is matched by both blocks below, so one entry queues two repeating
		// shortstorm calls and two shortstorm2 calls.
		if(other.gameObject.tag == "storm")
		{
		InvokeRepeating("shortstorm",1f,0.3f);

			Invoke("shortstorm2",1.5f);

		}
	
		if(other.gameObject.tag == "storm")
		{
		InvokeRepeating("shortstorm",1f,0.3f);

		Invoke("shortstorm2",1.5f);
		
		}
	
		if(other.gameObject.tag == "out")
		{
		// The fail panel appears after one second. The wait coroutine reloads the scene after four
		// seconds, once time is unfrozen.
		Invoke("levelfail",1);
		StartCoroutine(wait());
		}
		// Each coin adds 10 and is destroyed so it counts once; the sum only reaches the saved
		// coins through the level 1 payout.
		if(other.gameObject.tag == "coin")
		{
			coinsound.Play();
			addcoins+=10;
			print(addcoins);
			Destroy(other.gameObject);
		}

	}
}
