/*
 * Runs one level of a driving game. Start reads PlayerPrefs to set sound, activate an opponent and
 * one of four player vehicles with its health cap, then links the tagged Player's car controller.
 * Update counts the level timer down and fails the level when time runs out, health drops to zero
 * or boundry is set, freezing time and starting MissionFailed. levelCompleted starts
 * MissionCompleted, which unlocks the next level and adds cash in PlayerPrefs. The remaining
 * public methods are UI handlers that toggle panels, audio volume and Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using DG.Tweening;

public class gameManager : MonoBehaviour
{     
    public GameObject Loading;
    public GameObject [] Player_Cars;
    public GameObject [] Levels;
    public GameObject ObjectiveComplete;
    public GameObject ObjectiveFailed;
    public GameObject PausePanel;
    public GameObject TimeOver;
    public GameObject GameUI;
    public GameObject GameCompleted;
    public GameObject Objective;
    public RCC_CarControllerV3 PlayerVehicle;
    public GameObject steer;
    public GameObject button;
    public bool boundry; 
    public int CurrentLevel;
    public GameObject [] playerPositions;
    public bool isMissionCompleted,timeOver,gameOver,isPause;
    public int index;
    public float GameTime;
    /// <summary>
    /// Private countdown in seconds, seeded from GameTime by SetGamePlay; it goes negative once
    /// time runs out.
    /// </summary>
    float gameTime;
    public float totaltime,minutes,seconds,miliseconds;
    public int PlayerHealth;
    public Text Timer,Cash;
    public Transform PlayerPos;
    public AudioSource ClickSound;
    public Slider HealthSlider;
    public static bool nextlevel;
    public AudioSource gameplaySound;
    public GameObject [] Opponent;
    public GameObject [] startimage;

    void Awake()
    {
        // Time.timeScale persists across scene loads, so a level entered from a frozen pause or
        // result screen would otherwise start frozen.
        Time.timeScale= 1f;
        // Zero-based: a saved Level Number of 3 gives 2, which MissionCompleted uses for the cash
        // reward.
        CurrentLevel = PlayerPrefs.GetInt("Level Number") - 1;
    }

    void Start()
    {
        StartCoroutine(startimag());
        AdsManager.instance.InitializeAds();
        AdsManager.instance.requestBanner();
        nextlevel = false;        
        boundry = false;      
        // Any value other than 1 mutes, including 0, which GetInt returns when the key was never
        // saved.
        if(PlayerPrefs.GetInt("Sound") == 1)
        {
            gameplaySound.Play();
            AudioListener.volume =1f;
        }
        else{
            gameplaySound.Stop();
            AudioListener.volume = 0f;
        }
        // An opponent is only activated in mode 2, and Opponent 1 or 2 picks array index 0 or 1.
        if(PlayerPrefs.GetInt("SinglePlayer")==2)
        {
            if(PlayerPrefs.GetInt("Opponent")==1)
            {
                Opponent[0].SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Opponent")==2)
            {
                Opponent[1].SetActive(true);
            }
        }
        // SelectedBus 1 to 4 gives health 40, 50, 60 or 70. Any other value activates no vehicle
        // and keeps the inspector PlayerHealth; if that is zero or less, Update fails the level on
        // the first frame.
        if(PlayerPrefs.GetInt("SelectedBus")==1)
        {
            Player_Cars[0].SetActive(true);
           PlayerHealth = 40;
            HealthSlider.maxValue=40;
        }
        if(PlayerPrefs.GetInt("SelectedBus")==2)
        {
            Player_Cars[1].SetActive(true); 
           PlayerHealth = 50;
            HealthSlider.maxValue=50;
        }
        if(PlayerPrefs.GetInt("SelectedBus")==3)
        {
            Player_Cars[2].SetActive(true); 
            PlayerHealth = 60;
            HealthSlider.maxValue=60;
        }
        if(PlayerPrefs.GetInt("SelectedBus")==4)
        {
            Player_Cars[3].SetActive(true); 
            PlayerHealth = 70;
            HealthSlider.maxValue=70;         
        }
        // This lookup must follow the activation above, because FindGameObjectWithTag only finds
        // active objects.
        if(GameObject.FindGameObjectWithTag("Player"))
        {
            PlayerVehicle = GameObject.FindGameObjectWithTag("Player").GetComponent<RCC_CarControllerV3>();                          
        }
        // Runs after the vehicle is set up, so the countdown starts from the full GameTime.
        SetGamePlay();
 
        if(GetComponent<AudioSource>())
        {
            ClickSound = GetComponent<AudioSource>();
        }
        if(ObjectiveComplete)
        {
            ObjectiveComplete.SetActive(false);
        }

        if(ObjectiveFailed)
        {
            ObjectiveFailed.SetActive(false);
        }
        if(TimeOver)
        {
            TimeOver.SetActive(false);
        }
        gameOver = false;
        timeOver = false; 
        isMissionCompleted = false;
        timeOver = false;
        PausePanel.SetActive(false);
        isPause = false;
        GameCompleted.SetActive(false);
        Debug.Log("Level Completed Pref"+PlayerPrefs.GetInt("Level Completed"));
        Debug.Log("Level Number Pref"+PlayerPrefs.GetInt("Level Number"));        
    }

    void Update()
    {
        if(!gameOver && !isPause && !isMissionCompleted && !timeOver)
        {                    
            gameTime -= Time.deltaTime;  
           // Example: gameTime 125.4 gives minutes 2 and seconds 5, shown as "02:05".
           minutes  = (Mathf.Floor(gameTime/60));
           seconds = Mathf.Floor(gameTime - minutes * 60 );
           // This counter wraps from above 99 back to 0, and Timer shows only minutes and seconds.
           miliseconds+=Time.deltaTime*100; 
            if(miliseconds > 99)
            {
                miliseconds = 0;
            }
            Timer.text = string.Format("{00:00}:{01:00}",minutes,seconds);
        }
        // This check also runs while paused, so zero health or a boundary hit fails the level even
        // from the pause screen, but not once the level is completed.
        if(!isMissionCompleted && ((gameTime < 0 && !timeOver) || PlayerHealth <= 0 || boundry))
        {
            // Once the failure has fired, this return stops it from firing again each frame while
            // health or boundry stays bad. It also skips the slider update and the Escape check
            // below.
            if(timeOver == true) return;
            GameUI.SetActive(false);
            Timer.text = string.Format("{00:00}:{01:00}",0,0);
            Time.timeScale = 0f;
            TimeOver.SetActive(true);
            timeOver = true;
            gameOver = true;
            StartCoroutine(MissionFailed());           

        }      
        // The slider mirrors PlayerHealth every frame, against the maxValue set in Start.
        HealthSlider.value = PlayerHealth;

        // Escape only pauses; unlike Pause it shows no ad and leaves the volume on. Resume is the
        // only way back.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(!isPause)
            {
                Time.timeScale = 0f;
                ButtonClick();
                PausePanel.SetActive(true);
                GameUI.SetActive(false);
                GameCompleted.SetActive(false);
                isPause = true;
            }
        }  
    }
    /// <summary>
    /// Until the first running Update reformats it, Timer shows the raw seconds, for example "120".
    /// </summary>
    public void SetGamePlay(){
            gameTime = GameTime;
            totaltime = gameTime;
            Timer.text = totaltime.ToString();
    }

    IEnumerator MissionCompleted()
    {
        // Unlocks only when Level Completed is exactly Level Number plus one. Level 3 with
        // Completed 4 becomes 5; replaying level 2 with Completed 4 changes nothing.
        if(PlayerPrefs.GetInt("Level Number")<PlayerPrefs.GetInt("Level Completed") && PlayerPrefs.GetInt("Level Completed")-PlayerPrefs.GetInt("Level Number")==1)
        {
            PlayerPrefs.SetInt("Level Completed",PlayerPrefs.GetInt("Level Completed")+1);
        }     
        // Set before the wait so that Update stops the countdown and the failure check right away.
        isMissionCompleted = true;

        gameplaySound.Stop();
        AudioListener.volume = 0f;
        AdsManager.instance.showAd(adLocation.LevelComplete);

        yield return new WaitForSeconds(1f);
        GameUI.SetActive(false);
        GameCompleted.SetActive(false);
        ObjectiveComplete.SetActive(true);
        isMissionCompleted = true;
        isPause = true;
       
        // Reward is CurrentLevel times 100, so Level Number 1 earns 0 and Level Number 4 earns
        // 300.
        PlayerPrefs.SetInt("CashForGun",PlayerPrefs.GetInt("CashForGun")+(CurrentLevel*100));
        Cash.text  = PlayerPrefs.GetInt("CashForGun").ToString();
       Debug.Log("Cash"+PlayerPrefs.GetInt("CashForGun"));
       Cash.text  = PlayerPrefs.GetInt("CashForGun").ToString();
       Debug.Log("Levellllllllll"+PlayerPrefs.GetInt("Level Number"));
       // On level 12 the game-completed panel is shown on top of ObjectiveComplete.
       if(PlayerPrefs.GetInt("Level Number")==12)
       {
           GameCompleted.SetActive(true);
           
       }
        // Freezes the game after the panels are up. Next or Main_Menu restore timeScale before
        // loading.
        Time.timeScale = 0f;
       Debug.Log("Mission Completed Manager");
    }

    IEnumerator MissionFailed()
    {        
        yield return new WaitForSeconds(1f);
        AdsManager.instance.showAd(adLocation.LevelFail);
        gameplaySound.Stop();
        // isPause stops Update's countdown, and Update has already set gameOver and timeOver.
        isPause = true;
        GameUI.SetActive(false);
        GameCompleted.SetActive(false);
        yield return new WaitForSeconds(1.1f);
        gameOver = true;
        ObjectiveFailed.SetActive(true);
        Time.timeScale = 0f;
    }

    public void levelCompleted()
    {
        StartCoroutine(MissionCompleted());
    }

    /// <summary>
    /// Differs from the Escape path by showing an ad and muting audio.
    /// </summary>
    public void Pause()
    {
        PausePanel.SetActive(true);
        GameUI.SetActive(false);
        AdsManager.instance.showAd(adLocation.Pause);
        AudioListener.volume = 0f;
        isPause = true;
        Time.timeScale = 0f;
    }

    public void Restart()
    {
        AudioListener.volume = 1f;
        Time.timeScale = 1f;
        PausePanel.SetActive(false);
        // Reloads the current scene by build index, so Awake and Start run again with fresh state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Main_Menu()
    {
        AudioListener.volume = 1f;
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    public void Resume()
    { 
        GameUI.SetActive(true);
        // Volume is only restored when Sound is 1, matching Start's muting rule.
        if(PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 1f;
        }
        isPause = false;
        Time.timeScale = 1f;
        PausePanel.SetActive(false);
    }

    public void Next()
    {    
        AudioListener.volume = 1f;
        Time.timeScale = 1f;
        ObjectiveComplete.SetActive(false);
        SceneManager.LoadScene("MainMenu");  
        // The flag is static, so it survives the scene load. Start of this manager resets it to
        // false.
        nextlevel = true;
        Debug.Log("Next Button Clicked");
    }

    public void ButtonClick()
    {
        if(PlayerPrefs.GetInt("Sound") == 1)
        {
            if(ClickSound)
            {
                ClickSound.Play();
            }
        }
    }

    /// <summary>
    /// Shows the steer control, hides button, and sets underSteering on the linked vehicle when
    /// there is one.
    /// </summary>
    public void leftrightButton()
    {
        steer.SetActive(true);
        button.SetActive(false);
        if(PlayerVehicle)
        PlayerVehicle.underSteering = true;
    }
    /// <summary>
    /// The reverse of leftrightButton: shows button, hides steer, and clears underSteering.
    /// </summary>
    public void steeringButton()
    {
        button.SetActive(true);
        steer.SetActive(false);
        if(PlayerVehicle)
         PlayerVehicle.underSteering = false;    
    }

    /// <summary>
    /// Shows the objective panel for 5 seconds with GameUI hidden. objOK closes it early.
    /// </summary>
    IEnumerator objectives()
    {
        Objective.SetActive(true);
        GameUI.SetActive(false);
        yield return new WaitForSeconds(5);
        Objective.SetActive(false);
        GameUI.SetActive(true);
    }
    /// <summary>
    /// Countdown intro with GameUI hidden: each of the three startimage entries shows alone for
    /// 0.65 seconds, then all hide after 0.55 more. It needs at least three elements.
    /// </summary>
    IEnumerator startimag()
    {        
    GameUI.SetActive(false);
       yield return new WaitForSeconds(0.65f);
       startimage[0].SetActive(true);
       startimage[1].SetActive(false);
       startimage[2].SetActive(false);
       yield return new WaitForSeconds(0.65f);
       startimage[0].SetActive(false);
       startimage[1].SetActive(true);
       startimage[2].SetActive(false);
       yield return new WaitForSeconds(0.65f);
       startimage[0].SetActive(false);
       startimage[1].SetActive(false);
       startimage[2].SetActive(true);
       yield return new WaitForSeconds(0.55f);  
       startimage[0].SetActive(false);
       startimage[1].SetActive(false);
       startimage[2].SetActive(false);
       GameUI.SetActive(true);
    }
    public void objOK()
    {
        Objective.SetActive(false);
        GameUI.SetActive(true);
    }
}
