/*
 * Sets up and runs one race on the track and car saved in PlayerPrefs, then scores it and leaves
 * the scene. Start calls StartGamePlay, which spawns four AI cars and the player's car and applies
 * upgrades, then scatters nitro pick-ups along the chosen waypoints. During play, LateUpdate
 * updates the race clock and ranks all five cars by distance travelled each frame. GameOver runs
 * once, pays cash and stars by the player's final position, and fills the results screen. The
 * pause, restart and menu methods reset the time scale, change scene and ask the Ads component to
 * show an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayManager : MonoBehaviour {

    public Camera MainCamera;

    public GameObject goText;

    public GameObject[] carsPrefabs;
    public GameObject[] AICarsPrefabs;
    public GameObject[] InitialPositions;

    public GameObject[] WayPoints;
    public GameObject[] BreakPoints;
    public GameObject nitroPrefab;

    [HideInInspector]
    public int selectedTrack;

    public Text gameTimeText;
    public Text gamePlayPlayerPositionText;

    [HideInInspector]
    public float[] GameOverTimes;
    [HideInInspector]
    public string[] GameOverPositions;

    [Header("Game Over UI Elements")]
    public GameObject gameOverScreen;
    public Image playerIconImage;
    public Text playerNameText;
    public Text playerTimeText;
    public Image playerPositionImage;
    public Image[] playerStars;
    public Text CashAward;
    public Image[] AIPlayerIconImages;
    public Text[] AIPlayerNameTexts;
    public Text[] AIPlayerTimeTexts;

    public GameObject pauseScreen;
    public GameObject loadingScreen;
    public Sprite[] playerIconSprites;
    public Sprite[] positionSprites;
    public string[] playerNames;
    [HideInInspector]
    public int[] AIPlayersIconID = new int[] {99,99,99,99,99}; //sets ID that it is supoose to acount for nill value

    public AudioSource MusicAudioSource;

    public GameObject PlayerControlsUI;
    private GameObject ControlPlayer;
    public GameObject wrongwayObject;

    private float gameTime;
    private float gameStartTime;
    private int playerGamePosition;

    [HideInInspector]
    public bool isGamePlay;
    [HideInInspector]
    public bool isPaused;

    private Ads _ads;
    private int selectedCar;
    [HideInInspector]
    public int playerFinalPosition;
    /// <summary>
    /// AI slots 0 to 3; index 4 in the ranking arrays means the player, so a track may have at most
    /// five start points.
    /// </summary>
    private GameObject[] AIPlayers = new GameObject[4];
    private AIControll[] AIControlledPlayers = new AIControll[4];
    private int[] playerCarUpgrades = new int[4];

    private CarUpgradeData _CUD;

    /// <summary>
    /// Positions of collected nitro pick-ups waiting to respawn, consumed oldest first by
    /// instantiateNitro.
    /// </summary>
    private System.Collections.Generic.Queue<Vector3> InstPos = new System.Collections.Generic.Queue<Vector3>();

    void Start()
    {
        GameOverTimes = new float[5];
        // Empty strings and zero times mark unfilled finishing slots, which refreshGameOverScreen
        // skips.
        GameOverPositions = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }; //places nill value, player will be apaded in here soon later

        int racesStarted = PlayerPrefs.GetInt("racesStarted",0);
        PlayerPrefs.SetInt("racesStarted", racesStarted + 1); //statistic for self and for google ads
        // StartGamePlay must run before placeNitroObjects, because it reads selectedTrack from
        // PlayerPrefs and the nitro placement uses that track's waypoints.
        StartGamePlay();
        placeNitroObjects();
        AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1f);
        MusicAudioSource.volume = PlayerPrefs.GetFloat("MusicVolume", 1f);
        Invoke("DisableGo", 2f);
    }
    void DisableGo()
    {
        goText.SetActive(false);
    }
    void LateUpdate()
    {
        if (isGamePlay && isPaused != true) //used to cycle through all actors to determine who is winning and losing at the moment
        {
            // Time.time is scaled, so time spent with timeScale at 0 during a pause is not
            // counted. Example: 75.456 seconds gives min 1, sec 15 and 45.6 hundredths, shown as
            // "1:15:46"; seconds are not zero-padded, so 65 seconds shows as "1:5:...".
            gameTime = Time.time - gameStartTime;
            int min = ((int)gameTime) / 60;
            int sec = ((int)gameTime) - (min * 60);
            float miliSec = gameTime - ((int)gameTime);
            gameTimeText.text = min.ToString() + ":" + sec.ToString() + ":" + (miliSec * 100).ToString("00");
            if (AIControlledPlayers[0].gotWayPoint)
            {
                float[] distanceTravelledArray = new float[5];
                int[] tempPositions = new int[5];
                for (int i = 0; i < distanceTravelledArray.Length; i++)
                {
                    // Slots 0 to 3 take AI distances and the last slot takes the player's,
                    // matching the carIndex rule in assignPosition.
                    if (i != distanceTravelledArray.Length - 1)
                    {

                        distanceTravelledArray[i] = AIControlledPlayers[i].distanceTravelled;
                    }
                    else
                    {
                        distanceTravelledArray[i] = ControlPlayer.GetComponent<playerSetupControlls>().distanceTravelled;
                    }
                }
                for (int i = 0; i < distanceTravelledArray.Length; i++)
                { //cycle through postiions of all players by finding maximu distance and determining their position
                    // Picks the car furthest along, then sinks its distance to float.MinValue so
                    // the next pass finds the runner-up. Example: distances [10, 30, 20, 5, 25]
                    // give the order 1, 4, 2, 0, 3, so the player shows "POS: 2/5". On a tie
                    // IndexOf returns the first match, so the lower index ranks ahead.
                    tempPositions[i] = System.Array.IndexOf(distanceTravelledArray, Mathf.Max(distanceTravelledArray));
                    distanceTravelledArray[tempPositions[i]] = float.MinValue;
                    assignPosition(tempPositions[i], i);
                }
            }
        }
    }
    void assignPosition(int carIndex, int CarPosition)//determining which car was the one that won or ended in what position
    {
        // Index 4 is the player; every other index is an AI car that keeps its own position.
        if (carIndex != 4)
        {
            AIControlledPlayers[carIndex].changePosition(CarPosition);
        }
        else
        {
            playerGamePosition = CarPosition;
            gamePlayPlayerPositionText.text = "POS: " + (CarPosition + 1).ToString()+"/5";
        }
    }
    public GameObject createRandomAICars(Transform trans)
    {
        // Random.Range with integers excludes the upper bound, so any AI prefab can be picked.
        return Instantiate(AICarsPrefabs[Random.Range(0, AICarsPrefabs.Length)], trans.position, trans.rotation);
    }
    public void StartGamePlay()//instanciates all the obects on the game, it setsup the level with the AI cars, and and the races player and all its upgrades and controlls
    {
        // FindWithTag is called twice: once to check for an Ads component and once to store it for
        // the interstitials shown on scene change.
        if (GameObject.FindWithTag("Ads").GetComponent<Ads>())
        {
            _ads = GameObject.FindWithTag("Ads").GetComponent<Ads>();
        }

        selectedTrack = PlayerPrefs.GetInt("selectedTrack", 1); //sets the default track 1 buy default
        selectedCar = PlayerPrefs.GetInt("selectedCar", 0);

        gameStartTime = Time.time;
        isGamePlay = true;
        // Saved upgrade levels are used as indexes into the car's CarUpgradeData arrays, so each
        // stored level must be below the length of its array.
        playerCarUpgrades[0] = PlayerPrefs.GetInt("Car" + selectedCar.ToString() + "AccUpgradeLevel", 0);
        playerCarUpgrades[1] = PlayerPrefs.GetInt("Car" + selectedCar.ToString() + "SpeedUpgradeLevel", 0);
        playerCarUpgrades[2] = PlayerPrefs.GetInt("Car" + selectedCar.ToString() + "HandelUpgradeLevel", 0);
        playerCarUpgrades[3] = PlayerPrefs.GetInt("Car" + selectedCar.ToString() + "NitroUpgradeLevel", 0);
        for (int i = 0; i < InitialPositions[selectedTrack].transform.childCount; i++)
        {
            // The last child of the track's start-point group is the player's grid slot; every
            // earlier child gets an AI car.
            if (i != InitialPositions[selectedTrack].transform.childCount - 1)
            {
                AIPlayers[i] = createRandomAICars(InitialPositions[selectedTrack].transform.GetChild(i));
                AIPlayers[i].name = "AICar" + i.ToString();
                AIControlledPlayers[i] = AIPlayers[i].GetComponent<AIControll>();
                AIControlledPlayers[i].changePosition(i);
                // Seeding distance with the grid index makes the first ranking follow the starting
                // order.
                AIControlledPlayers[i].distanceTravelled = i;
                AIControlledPlayers[i].gameStartTime = Time.time;
                AIPlayers[i].GetComponent<RCCCarControllerV2>().canControl = true;
                AIPlayers[i].GetComponent<RCCCarControllerV2>().KillOrStartEngine();
            }
            else
            {
                ControlPlayer = Instantiate(carsPrefabs[selectedCar], InitialPositions[selectedTrack].transform.GetChild(i).position, InitialPositions[selectedTrack].transform.GetChild(i).rotation);
                _CUD = ControlPlayer.GetComponent<CarUpgradeData>();
                // _CUD is set here, in the player branch, and setAICars reads it after this loop
                // ends.
                ControlPlayer.GetComponent<RCCCarControllerV2>().engineTorque =_CUD.AcclerationUpgrades[playerCarUpgrades[0]];
                ControlPlayer.GetComponent<RCCCarControllerV2>().maxspeed = _CUD.TopSpeedUpgrades[playerCarUpgrades[1]];
                ControlPlayer.GetComponent<playerSetupControlls>().nitroUpgrade = _CUD.NitroUpgrades[playerCarUpgrades[3]];
                if (PlayerPrefs.GetInt("ControlType", 0) == 0)//controll settings in main manu set how the cars are controlled(gyroscope mobile, using the phon as if it is the wheel, or accelerometer, tilt left and right)
                {
                    ControlPlayer.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
                }
                else
                {
                    ControlPlayer.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                }
                ControlPlayer.GetComponent<RCCCarControllerV2>().canControl = true;
                ControlPlayer.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
                // The camera is aimed at the player's car only after that car is spawned.
                MainCamera.GetComponent<RCCCamManager>().enabled = true;//needed filly because there exists mltiple cars in the game and we need each methode to have a camera
                MainCamera.GetComponent<RCCCamManager>().target = ControlPlayer.transform;
                MainCamera.GetComponent<RCCCarCamera>().playerCar = ControlPlayer.transform;
            }
        }
        setAICars();
        WayPoints[selectedTrack].SetActive(true);
        BreakPoints[selectedTrack].SetActive(true);
    }
    public void setAICars()
    {
        for (int i = 0; i < InitialPositions[selectedTrack].transform.childCount - 1; i++)
        {
            // Each AI car gets a random torque within 1000 of the player's upgraded torque and a
            // top speed within 20 of the player's, so AI strength scales with the player's
            // upgrades. Example: a player torque of 3000 gives AI torques between 2000 and 4000.
            AIPlayers[i].GetComponent<RCCCarControllerV2>().engineTorque = Random.Range(_CUD.AcclerationUpgrades[playerCarUpgrades[0]] + 1000f, _CUD.AcclerationUpgrades[playerCarUpgrades[0]] - 1000f);
            AIPlayers[i].GetComponent<RCCCarControllerV2>().maxspeed = Random.Range(_CUD.TopSpeedUpgrades[playerCarUpgrades[1]] + 20f, _CUD.TopSpeedUpgrades[playerCarUpgrades[1]] - 20f);
            AIPlayers[i].GetComponent<AIControll>().nitroUpgrade = _CUD.NitroUpgrades[playerCarUpgrades[3]];
        }
    }
    public void placeNitroObjects()//places the nitro pick ups on the track, setup in nitro prefab
    {
        for (int  i = 0;  i < WayPoints[selectedTrack].transform.childCount;  i++)
        {
            Vector3 waypointPos = WayPoints[selectedTrack].transform.GetChild(i).position;
            // The integer draw gives 0 to 9, so only 8 or 9 pass, about a one-in-five chance per
            // waypoint. The pick-up spawns 1.24 units above the waypoint.
            if (Random.Range(0, 10) > 7)
            {
                Instantiate(nitroPrefab, new Vector3(waypointPos.x, waypointPos.y+1.24f, waypointPos.z), nitroPrefab.transform.rotation);
            }
        }
    }
    public void regenerateNitro(Vector3 position)//schedules a new pick up at the given position after a short delay
    {
        // Every call queues one position and schedules one instantiateNitro call. Because all
        // delays are equal, pick-ups come back in the order they were collected.
        InstPos.Enqueue(position);
        Invoke("instantiateNitro", 3f);
    }
    public void instantiateNitro()//add a pick up object at the oldest stored position on the track
    {
        // Removes the position queued first, so each scheduled call uses a different queued
        // position.
        Instantiate(nitroPrefab, InstPos.Dequeue(), nitroPrefab.transform.rotation);
    }
    //Game Over () will be called when the player wins the event i.e. comes first on the track
	//it also sets player to game over/lose state
	//if the AI wins it should not execute
    public void GameOver()//determine the game state ther results and prent the corect result with its awsrds
    {
        // The isGamePlay check makes the payout run only once per race; it is cleared straight
        // away, which also stops the per-frame ranking in LateUpdate.
        if(isGamePlay){
		
		PlayerControlsUI.SetActive (false);
		int racesFinished = PlayerPrefs.GetInt("racesFinished",0);
		PlayerPrefs.SetInt("racesFinished",racesFinished+1);
		isGamePlay = false;
		
		gameOverScreen.SetActive(true);
        playerIconImage.sprite = playerIconSprites[PlayerPrefs.GetInt("playerIconID")];
        playerNameText.text = PlayerPrefs.GetString("playerName", "You");

        // playerFinalPosition is 0-based, so it indexes the position sprites and the results row
        // where the player's icon goes.
        playerPositionImage.sprite = positionSprites[playerFinalPosition];
        AIPlayerIconImages[playerFinalPosition].sprite = playerIconSprites[PlayerPrefs.GetInt("playerIconID")];
        // Cash defaults to 300 when nothing is saved yet.
        int cash = PlayerPrefs.GetInt("cash", 300);
        int totalCash = PlayerPrefs.GetInt("totalCashEarned", 0);
        // Places 0 to 4 pay 500 down to 100 cash and 5 down to 1 stars. Saved stars for the track
        // only ever rise: a third place after an earlier win keeps 5. Any other position pays
        // nothing and shows no stars.
        switch (playerFinalPosition) {
            case 0:
                PlayerPrefs.SetInt("Level" + selectedTrack.ToString() + "Stars", 5);
                setGameOverStars(5);
                PlayerPrefs.SetInt("cash", cash + 500);
                CashAward.text = "500";
                PlayerPrefs.SetInt("totalCashEarned", totalCash + 500);
                int racesWon = PlayerPrefs.GetInt("racesWon",0);
				PlayerPrefs.SetInt("racesWon",racesWon + 1);
                break;
            case 1:
                if (PlayerPrefs.GetInt("Level" + selectedTrack.ToString() + "Stars", 0) < 4)
                {
                    PlayerPrefs.SetInt("Level" + selectedTrack.ToString() + "Stars", 4);
                }
                setGameOverStars(4);
                PlayerPrefs.SetInt("cash", cash + 400);
                CashAward.text = "400";
                PlayerPrefs.SetInt("totalCashEarned", totalCash + 400);
                break;
            case 2:
                if (PlayerPrefs.GetInt("Level" + selectedTrack.ToString() + "Stars", 0) < 3)
                {
                    PlayerPrefs.SetInt("Level" + selectedTrack.ToString() + "Stars", 3);
                }
                setGameOverStars(3);
                PlayerPrefs.SetInt("cash", cash + 300);
                CashAward.text = "300";
                PlayerPrefs.SetInt("totalCashEarned", totalCash + 300);
                break;
            case 3:
                if (PlayerPrefs.GetInt("Level" + selectedTrack.ToString() + "Stars", 0) < 2)
                {
                    PlayerPrefs.SetInt("Level" + selectedTrack.ToString() + "Stars", 2);
                }
                setGameOverStars(2);
                PlayerPrefs.SetInt("cash", cash + 200);
                CashAward.text = "200";
                PlayerPrefs.SetInt("totalCashEarned", totalCash + 200);
                break;
            case 4:
                if (PlayerPrefs.GetInt("Level" + selectedTrack.ToString() + "Stars", 0) < 1)
                {
                    PlayerPrefs.SetInt("Level" + selectedTrack.ToString() + "Stars", 1);
                }
                setGameOverStars(1);
                PlayerPrefs.SetInt("cash", cash + 100);
                CashAward.text = "100";
                PlayerPrefs.SetInt("totalCashEarned", totalCash + 100);
                break;
        }
        // Fills the results rows after the player's icon has been placed; a slot that has an AI
        // icon ID overwrites that icon.
        refreshGameOverScreen();
        // Same clock format as LateUpdate, frozen at the moment the race ended.
        gameTime = Time.time - gameStartTime;
        int min = ((int)gameTime) / 60;
        int sec = ((int)gameTime) - (min * 60);
        float miliSec = gameTime - ((int)gameTime);
        playerTimeText.text = min.ToString() + ":" + sec.ToString() + ":" + (miliSec * 100).ToString("00");
            
        }
    }
    public void refreshGameOverScreen()
    {
        for(int i = 0; i < AIPlayerNameTexts.Length; i++)
        {
            if (GameOverPositions[i] != string.Empty)
            {
                AIPlayerNameTexts[i].text = GameOverPositions[i];
            }
            if(AIPlayersIconID[i] != 99)
            {
                AIPlayerIconImages[i].sprite = playerIconSprites[AIPlayersIconID[i]];
            }
            // A zero time is taken as an unfilled slot, so that row keeps its text.
            if(GameOverTimes[i] != 0f){
            float timeTaken = GameOverTimes[i];
            int min = ((int)timeTaken) / 60;
            int sec = ((int)timeTaken) - (min * 60);
            float miliSec = timeTaken - ((int)timeTaken);
            AIPlayerTimeTexts[i].text = min.ToString() + ":" + sec.ToString() + ":" + (miliSec * 100).ToString("00");
            }
        }
    }
    void setGameOverStars(int numberOfStars)//colors the amount of stars player got
    {
        // Lights the first numberOfStars stars, so the count must not exceed the length of
        // playerStars.
        for(int i = 0; i < numberOfStars; i++)
        {
            playerStars[i].color = Color.white;
        }
    }
    //game setting for pause and restart 
    public void pauseGame()
    {
        isPaused = true;
        // A time scale of 0 also freezes Time.time and delays pending Invoke calls, such as nitro
        // respawns, until resumeGame sets it back to 1.
        Time.timeScale = 0;
        pauseScreen.SetActive(true);
    }
    public void resumeGame()
    {
        isPaused = false;
        Time.timeScale = 1;
        pauseScreen.SetActive(false);
    }
    public void restartGame()
    {
		loadingScreen.SetActive (true);
        isPaused = false;
        // Time.timeScale persists across scene loads, so it is reset before reloading; otherwise a
        // restart from the pause screen would start frozen.
        Time.timeScale = 1;
		loadingScreen.SetActive(true);
        // LoadScene finishes at the end of the frame, so the interstitial call below still runs.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		_ads.showInterstitial ();
    }
    public void backToMenu()
    {
        isPaused = false;
        Time.timeScale = 1;
		loadingScreen.SetActive (true);
        // Scene 0 is loaded by build index.
        SceneManager.LoadScene(0);
		_ads.showInterstitial ();
		loadingScreen.SetActive(true);
    }
    public void continueToLevelSelection()
    {
        isPaused = false;
        Time.timeScale = 1;
        // Stores a PlayerPrefs flag before returning to scene 0, where level-selection handling
        // can read it.
        PlayerPrefs.SetInt("ContinueToLevelSelection", 1);
		loadingScreen.SetActive (true);
        SceneManager.LoadScene(0);
		_ads.showInterstitial ();
		loadingScreen.SetActive(true);
    }
    
}
