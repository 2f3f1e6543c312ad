/*
 * Drives the main menu, garage, stage selection and settings screens, with PlayerPrefs as the only
 * persistent store for cash, stars, car ownership, upgrades, paints, volumes and stats. Awake
 * loads saved values into the UI and then may jump straight to stage selection when a one-shot
 * flag is set. Garage actions work on gurageSelectedCar, which changes while the player browses
 * but is not saved. selectCar saves it as selectedCar, and loadLevel stores the chosen track and
 * loads the race scene. Purchases read cash, subtract the price, write it back and refresh the
 * cash label, and show the shared popup whether they succeed or fail.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class MainMenus : MonoBehaviour {
      
	[Header("Required UI Elements")]
	[Space(12)]
	public Image[] GarageDetailsSliders;
	public Image[] UpgradeDetailsSliders;
	public Button[] AcclerationUpgradeButtons;
	public Button[] TopSpeedUpgradeButtons;
	public Button[] HandelingUpgradeButtons;
	public Button[] NitroUpgradeButtons;
	public GameObject LoadingScreens;
    public Text AvailableCash,PlayerStars;

    public GameObject popup;
    public Text popupMessageText;
    public Image[] playerIconImage;
    public Sprite[] playerIconSprites;
    public Scrollbar StagesScrollbar;
    public Text SeasonText;
    public Image[] scrollbarDots;
    public Image[] controlButtons;
    public GameObject[] SelectBuyButtons;
    public Button upgradeButton;
    public Text playerNameTextInStatus;


    [Header("Screens and GameObjects")]
    [Space(12)]
    	public GameObject[] carModels;
	public Camera animatedCamera,dragableCamera;
	public Color[] carPaintColors;

	public Material[] CarBodyMaterials;
	public int numberOfLevels;



	public GameObject[] Screens;

	[Header("Other Objects")]
	[Space(12)]
    public GameObject AdsPrefab;
    public AudioSource MusicAudioSource;
	public Sprite[] controlButtonsSprites;
	[Header("Player Status")]
	public Text[] playerStatus;

	/// <summary>
	/// currentSelectedCar is the car that was saved as selected when the menu loaded;
	/// gurageSelectedCar starts equal to it and moves as the player browses the garage.
	/// </summary>
	int currentSelectedCar;
	float masterVolume, sfxVolume, musicVolume;
	int gurageSelectedCar, selectedUpdate;

	int[,,] carsUpdateLevels = new int[6, 4, 3];
	int[] carColors;

	[HideInInspector]
	public int starsPlayerHas;
    Ads _ads;

    bool isPreviewing = true;
	/// <summary>
	/// Holds one paint index for each of the six cars; loadCarPaints fills it from PlayerPrefs.
	/// </summary>
	int[] carPaints = new int[6];
	//upgrades IDs   AC=0 TS=1 HD=2 NT=3

	string upgradeMode = "AccUpgradeLevel";

	string currentScreen;


	float totalTimePlayed;
	int racesStarted,racesFinished, racesWon,totalCashEarned, upgradePurchased;

    /// <summary>
    /// Order matters here: loadValues runs first, and continueToLevelSelection can then override
    /// the MainMenu screen name that is set just before it.
    /// </summary>
    void Awake ()
    {
		loadValues (); 
		currentScreen = "MainMenu";
        continueToLevelSelection();
        // Music volume defaults to 1 when unset and uses the same key that MusicVolumeValue
        // writes.
        MusicAudioSource.volume =  PlayerPrefs.GetFloat("MusicVolume", 1f);

        // Control type 0 shows sprites 1 and 2 on the two control buttons, and any other value
        // shows 0 and 3; changeControls uses the same mapping when the player switches.
        if (PlayerPrefs.GetInt("ControlType", 0) == 0)
        {
            controlButtons[0].sprite = controlButtonsSprites[1];
            controlButtons[1].sprite = controlButtonsSprites[2];
        }
        else
        {
            controlButtons[0].sprite = controlButtonsSprites[0];
            controlButtons[1].sprite = controlButtonsSprites[3];
        }

    }


    void continueToLevelSelection()
    {
        // The flag is one-shot: it is cleared before the switch, so the next menu load opens on
        // the main screen again. The switch hides Screens[0] and shows Screens[1].
        if(PlayerPrefs.GetInt("ContinueToLevelSelection",0) == 1)
        {
            PlayerPrefs.SetInt("ContinueToLevelSelection", 0);
            currentScreen = "Stage Selection";
            Screens[0].SetActive(false);
            Screens[1].SetActive(true);
        }
    }


    public void changeScreenName(string screenName)
	{
		currentScreen = screenName;
	}

	void LateUpdate ()
    {
    }




	public void loadValues ()
    {
     
        // Reuses an existing object tagged Ads if there is one. Otherwise it creates one from
        // AdsPrefab and keeps it across scene loads, so returning to the menu does not spawn a
        // second copy. In both cases the Ads object gets a reference to this menu.
        if (!GameObject.FindWithTag("Ads"))
        {
            GameObject go = Instantiate(AdsPrefab);
            DontDestroyOnLoad(go);
            _ads = go.GetComponent<Ads>();
            _ads._mainMenu = GetComponent<MainMenus>();
        }
        else {
            _ads = GameObject.FindWithTag("Ads").GetComponent<Ads>();
            _ads._mainMenu = GetComponent<MainMenus>();
        }

        playerNameTextInStatus.text = PlayerPrefs.GetString("playerName", "player name");

        // Both indices start at the saved car, or 0 when unset; the saved index must be valid in
        // carModels.
        gurageSelectedCar = currentSelectedCar = PlayerPrefs.GetInt ("selectedCar");
		carModels [currentSelectedCar].SetActive (true);


		masterVolume = PlayerPrefs.GetFloat ("Volume", 1f);
		// The SFX value is applied to the global AudioListener, so it scales everything heard, not
		// only effects.
		AudioListener.volume = sfxVolume = PlayerPrefs.GetFloat ("SFXVolume", 1f);
		musicVolume = PlayerPrefs.GetFloat ("MusicVolume", 1f);

        // Cash defaults to 300 when it has never been saved; every read in this class uses the
        // same default.
        AvailableCash.text = PlayerPrefs.GetInt ("cash", 300).ToString();

        starsPlayerHas = 0;
        // Total stars is the sum of Level0Stars through Level(numberOfLevels-1)Stars, with each
        // key 0 when unset. stageLevelDetails reads this total in its Start to unlock stages, and
        // it is computed here in Awake, before that Start runs.
        for (int i = 0; i < numberOfLevels; i++)
        {
            starsPlayerHas += PlayerPrefs.GetInt("Level" + i.ToString() + "Stars");
        }
        PlayerStars.text = starsPlayerHas.ToString();
        updateCarData (currentSelectedCar);
		loadCarPaints ();

        for (int i = 0; i < playerIconImage.Length; i++)
        {
            // Every player icon image shows the saved icon, or index 0 when unset.
            playerIconImage[i].sprite = playerIconSprites[PlayerPrefs.GetInt("playerIconID",0)];
        }


		updateGameTime();
         // playerStatus slots: 0 play time, 1 races started, 2 races finished, 3 races won, 4
         // stars, 5 total cash earned, 6 upgrades bought.
         racesStarted = PlayerPrefs.GetInt("racesStarted", 0);
        playerStatus[1].text = racesStarted.ToString();
        racesFinished = PlayerPrefs.GetInt("racesFinished", 0);
        playerStatus[2].text = racesFinished.ToString();
        racesWon = PlayerPrefs.GetInt("racesWon", 0);
        playerStatus[3].text = racesWon.ToString();
         totalCashEarned = PlayerPrefs.GetInt("totalCashEarned", 0);
        playerStatus[5].text = totalCashEarned.ToString();
        playerStatus[4].text = starsPlayerHas.ToString();
         upgradePurchased = PlayerPrefs.GetInt("upgradePurchased", 0);
        playerStatus[6].text = upgradePurchased.ToString();

    }

	/// <summary>
	/// Splits the saved seconds into whole hours and leftover minutes. For 5000 s, hh is 1.39,
	/// which shows as 1 hour, and mm is 83.3 minus 60, which shows as 23 minutes.
	/// </summary>
	public void updateGameTime()
	{
		totalTimePlayed = PlayerPrefs.GetFloat("totalTimePlayed",0);
		float hh = totalTimePlayed / 3600;
		float mm = (totalTimePlayed /60) - ((int)hh*60);
		playerStatus [0].text = ((int)hh).ToString () + "   Hours     " + ((int)mm).ToString("0")+"   Mins";
	}

	public void selectUpdateButton (int updateIndex)
	{
		selectedUpdate = updateIndex;
	}
    /// <summary>
    /// The mode string becomes the PlayerPrefs key suffix in buyCarUpdate. A purchase only shows in
    /// the sliders if the mode is one of the suffixes updateCarData reads: AccUpgradeLevel,
    /// SpeedUpgradeLevel, HandelUpgradeLevel or NitroUpgradeLevel.
    /// </summary>
    public void SetUpgradeMode(string setupgradeMode)
    {
        upgradeMode = setupgradeMode;

    }

  



	/// <summary>
	/// Prices are 2000 for level 1, 5000 for level 2 and 10000 for level 3; any other level costs
	/// 2000. The level replaces the stored value rather than adding to it, for the garage car under
	/// the current upgradeMode.
	/// </summary>
	public void buyCarUpdate (int updateLevel)
	{
            int price = 2000;
            if(updateLevel == 1)
            {
            price = 2000;
            }
            else if (updateLevel == 2)
            {
            price = 5000;
            }
            else if (updateLevel == 3) {
            price = 10000;
            }
		
        
		

		int availableCash = PlayerPrefs.GetInt ("cash", 300);
        if (availableCash >= price)
        {
            PlayerPrefs.SetInt("cash", availableCash - price);
            // For example, car 2 with mode SpeedUpgradeLevel writes the key Car2SpeedUpgradeLevel
            // with the bought level.
            PlayerPrefs.SetInt("Car" + gurageSelectedCar + upgradeMode, updateLevel);
            showPopup("Item purchased and installed.");
            AvailableCash.text = PlayerPrefs.GetInt("cash", 300).ToString();
            int purchased = PlayerPrefs.GetInt("upgradePurchased");
            PlayerPrefs.SetInt("upgradePurchased", purchased + 1);
            // Redraws the sliders and shows the upgrade button that matches the new level.
            updateCarData(gurageSelectedCar);
        }
        else
        {
            showPopup("Can not buy, insufficient Cash, please win races or watch reward video to earn cash.");
        }
	}



	/// <summary>
	/// For each of the four stats, the saved level (0 when unset) indexes the car's CarUpgradeData
	/// array. That value divided by a fixed maximum becomes the fill of both the upgrade and garage
	/// sliders; a top speed of 240 fills 240/320 = 0.75. The level must be a valid index into both
	/// the data array and that stat's button array.
	/// </summary>
	public void updateCarData (int carIndex)
	{
        float AccMax = 13000;
        float SpeedMax = 320;
		float HandleMax = 1;
		float NitroMax = 22;
		CarUpgradeData CUD = carModels [carIndex].GetComponent<CarUpgradeData> ();

		int upgradeLevel = PlayerPrefs.GetInt ("Car" + carIndex + "AccUpgradeLevel");
		UpgradeDetailsSliders [0].fillAmount = (CUD.AcclerationUpgrades [upgradeLevel]) / AccMax;
		GarageDetailsSliders [0].fillAmount = UpgradeDetailsSliders [0].fillAmount;
		deactiveGameObects (AcclerationUpgradeButtons, upgradeLevel);

		upgradeLevel = PlayerPrefs.GetInt ("Car" + carIndex + "SpeedUpgradeLevel");
		UpgradeDetailsSliders [1].fillAmount = (CUD.TopSpeedUpgrades [upgradeLevel]) / SpeedMax;
		GarageDetailsSliders [1].fillAmount = UpgradeDetailsSliders [1].fillAmount;
		deactiveGameObects (TopSpeedUpgradeButtons, upgradeLevel);

		upgradeLevel = PlayerPrefs.GetInt ("Car" + carIndex + "HandelUpgradeLevel");
		UpgradeDetailsSliders [2].fillAmount = (CUD.HandlingUpgrades [upgradeLevel]) / HandleMax;
		GarageDetailsSliders [2].fillAmount = UpgradeDetailsSliders [2].fillAmount;
		deactiveGameObects (HandelingUpgradeButtons, upgradeLevel);

		upgradeLevel = PlayerPrefs.GetInt ("Car" + carIndex + "NitroUpgradeLevel");
		UpgradeDetailsSliders [3].fillAmount = (CUD.NitroUpgrades [upgradeLevel]) / NitroMax;
		GarageDetailsSliders [3].fillAmount = UpgradeDetailsSliders [3].fillAmount;
		deactiveGameObects (NitroUpgradeButtons, upgradeLevel);
	}

    /// <summary>
    /// Hides every button in the array and then shows only the one at activeIndex, so exactly one
    /// button per stat is visible; an activeIndex past the end of the array throws.
    /// </summary>
    void deactiveGameObects(Button[] arr,int activeIndex)
    {
        for(int i=0; i < arr.Length; i++)
        {
            arr[i].gameObject.SetActive(false);
        }
        arr[activeIndex].gameObject.SetActive(true);
    }
    public void showPopup(string messageText)
    {
        popup.SetActive(true);
        popupMessageText.text = messageText;
        
    }

    /// <summary>
    /// Saves the paint and applies it to the garage car's body material at once; the key starts
    /// with lowercase car, so it is separate from the Car upgrade keys.
    /// </summary>
    public void ChangeCarPaint (int paintIndex)
	{
		PlayerPrefs.SetInt ("car" + gurageSelectedCar + "paint", paintIndex);
		CarBodyMaterials [gurageSelectedCar].color = carPaintColors [paintIndex];
	}

	/// <summary>
	/// When no paint is saved, each car uses the paint index equal to its car index, so car 3
	/// starts with carPaintColors[3]. CarBodyMaterials and carPaintColors therefore need at least
	/// six entries.
	/// </summary>
	public void loadCarPaints ()
	{
		for (int i = 0; i < carPaints.Length; i++) {

			carPaints [i] = PlayerPrefs.GetInt ("car" + i + "paint", i);
			CarBodyMaterials [i].color = carPaintColors [carPaints [i]];
		}
	}



	/// <summary>
	/// Moves the garage one car forward or back within indices 0 to 5, shows only that car's model
	/// and redraws its stats. It then shows either the buy button, labelled with the price index *
	/// 2000 (car 3 costs 6000), or the select button.
	/// </summary>
	public void gurageNextBackCar(bool isForward)
	{
		if(isForward)
		{
			
			if (gurageSelectedCar < 5) {
				gurageSelectedCar++;
				for (int i = 0; i < carModels.Length; i++) {
					carModels [i].SetActive (false);
				}
				updateCarData (gurageSelectedCar);
				carModels [gurageSelectedCar].SetActive (true);
				
				// A stored value of 1 marks the car as bought; buyCar is what sets it.
				int lockedStatus = PlayerPrefs.GetInt ("CarLockedStatus"+gurageSelectedCar);
				if (gurageSelectedCar != 0 && lockedStatus == 1) {
					SelectBuyButtons [0].SetActive (false);
					SelectBuyButtons [1].SetActive (true);
					upgradeButton.interactable = true;
				} else {
					SelectBuyButtons [0].SetActive (true);
					SelectBuyButtons [1].SetActive (false);
					upgradeButton.interactable = false;
					SelectBuyButtons [0].transform.GetComponentInChildren<Text> ().text = (gurageSelectedCar * 2000).ToString();
				}
                    // Car 0 is free, so it always allows upgrades.
                    if(gurageSelectedCar == 0)
                {
                    upgradeButton.interactable = true;
                }
			}

		}

		else {
			if (gurageSelectedCar > 0) {
				gurageSelectedCar--;
				for (int i = 0; i < carModels.Length; i++) {
					carModels [i].SetActive (false);
				}
				updateCarData (gurageSelectedCar);
				carModels [gurageSelectedCar].SetActive (true);

				int lockedStatus = PlayerPrefs.GetInt ("CarLockedStatus"+gurageSelectedCar);
				if (gurageSelectedCar != 0 && lockedStatus == 1) {
					SelectBuyButtons [0].SetActive (false);
					SelectBuyButtons [1].SetActive (true);
					upgradeButton.interactable = true;
				} else {
					SelectBuyButtons [0].SetActive (true);
					SelectBuyButtons [1].SetActive (false);
					upgradeButton.interactable = false;
					SelectBuyButtons [0].transform.GetComponentInChildren<Text> ().text = (gurageSelectedCar * 2000).ToString();
				}
                // Car 0 needs no purchase, so it is forced into the select state whatever its
                // stored status is.
                if (gurageSelectedCar == 0)
                {
                    upgradeButton.interactable = true;
                 SelectBuyButtons[0].SetActive(false);
                    SelectBuyButtons[1].SetActive(true);
                }
            }
		}
	}

	/// <summary>
	/// The price comes from the garage index, index * 2000, matching the label set while browsing;
	/// car 4 costs 8000. On success cash drops by the price, the car is marked bought and the
	/// select button replaces the buy button.
	/// </summary>
	public void buyCar(int carPrice)
	{
     
        int availableCash = PlayerPrefs.GetInt("cash", 300);
        int currentCarPrice = gurageSelectedCar * 2000;
        if (currentCarPrice <= availableCash)
        {
           
            showPopup("Vehicle has been unlocked, Enjoy racing.");
            PlayerPrefs.SetInt("cash", availableCash - currentCarPrice);
            PlayerPrefs.SetInt("CarLockedStatus"+gurageSelectedCar,1);
            upgradeButton.interactable = true;

            SelectBuyButtons[0].SetActive(false);
            SelectBuyButtons[1].SetActive(true);
            AvailableCash.text = PlayerPrefs.GetInt("cash", 300).ToString();
        }
        else
        {
            
            showPopup("Can not buy, insufficient Cash, please win races or watch reward video to earn cash.");
        }

    }

  

    void changeCarInGurage(int selectedCarIndex)
	{
	}
	public void selectCar()
	{
        

        // Saves the browsed car; loadValues reads it back as selectedCar the next time the menu
        // loads.
        PlayerPrefs.SetInt ("selectedCar", gurageSelectedCar);
       
	}


	/// <summary>
	/// Stores the track for the race scene, shows the loading screen and removes the native ad
	/// before leaving. Tracks 0 to 5 load build scene 1 and higher tracks load scene 2.
	/// </summary>
	public void loadLevel (int levelIndex)
	{

        PlayerPrefs.SetInt("selectedTrack", levelIndex);
        LoadingScreens.SetActive(true);
        _ads.destroyNativeAd();

        if (levelIndex < 6)
        {

            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(2);
        }
    }

    public void playerIcon(int iconIndex)
    {
        for (int i = 0; i < playerIconImage.Length; i++)
        {
            playerIconImage[i].sprite = playerIconSprites[iconIndex];
        }
        PlayerPrefs.SetInt("playerIconID", iconIndex);

    }
    public void VolumeSliderValue(Slider volSlider)
    {
        PlayerPrefs.SetFloat("Volume", volSlider.value);
        print(volSlider.value);
    }

    /// <summary>
    /// Applies the value to AudioListener, the same global volume that loadValues sets.
    /// </summary>
    public void SFXVolumeValue(Slider volSlider)
    {
        PlayerPrefs.SetFloat("SFXVolume", volSlider.value);
        AudioListener.volume = volSlider.value;

    }
    public void MusicVolumeValue(Slider volSlider)
    {

        PlayerPrefs.SetFloat("MusicVolume", volSlider.value);
        MusicAudioSource.volume = volSlider.value;
    }

    public void changeControls(int controlType)
    {
        PlayerPrefs.SetInt("ControlType", controlType);
        if(controlType == 0)
        {
            controlButtons[0].sprite = controlButtonsSprites[1];
            controlButtons[1].sprite = controlButtonsSprites[2];
        }
        else
        {
            controlButtons[0].sprite = controlButtonsSprites[0];
            controlButtons[1].sprite = controlButtonsSprites[3];
        }
    }


    public void quitGame()
    {
        Application.Quit();
    }
    public void showRewardVideo()
    {
        // Checks the rewardedVideo placement; when it is not ready, a message is shown instead of
        // the ad.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            _ads.showVideoAd();
        }
        else
        {
            popup.SetActive(true);
            popupMessageText.text = "Video Ad not available at the moment, try again later.";
        }

    }

    /// <summary>
    /// Adds 300 to both spendable cash and the lifetime totalCashEarned stat, then refreshes the
    /// cash label.
    /// </summary>
    public void RewardPlayer()
    {

        int cash = PlayerPrefs.GetInt("cash", 300);
        int totalCash = PlayerPrefs.GetInt("totalCashEarned");
        PlayerPrefs.SetInt("totalCashEarned", totalCash + 300);
        popup.SetActive(true);
        popupMessageText.text = "You have been rewarded 300 cash.";
        PlayerPrefs.SetInt("cash", cash + 300);
        AvailableCash.text = PlayerPrefs.GetInt("cash", 300).ToString();
    }



    /// <summary>
    /// Snaps the stage list between three pages at 0, 0.5 and 1. Forward from 0.2 goes to 0.5, and
    /// from 0.5 or more goes to 1. Back from 0.7 goes to 0.5, and from 0.5 or less goes to 0.
    /// </summary>
    public void scrollStages(bool isForward)
    {
        if (isForward)
        {

            if(StagesScrollbar.value < 0.5f)
            {
                StagesScrollbar.value = 0.5f;

            }else
            {
                StagesScrollbar.value = 1;
            }

        }else
        {
            if(StagesScrollbar.value > 0.5f)
            {
                StagesScrollbar.value = 0.5f;
            }else
            {
                StagesScrollbar.value = 0;
            }
        }
    }
    /// <summary>
    /// Highlights the dot and season title for the page the scroll value falls in: below 0.35 the
    /// first, between 0.35 and 0.65 the second, above 0.65 the third. A value of exactly 0.35 or
    /// 0.65 matches no branch and leaves the dots and text unchanged.
    /// </summary>
    public void onScrollValueChange()
    {

        if (StagesScrollbar.value < 0.35f)
        {
            scrollbarDots[0].color = new Color(0f, 0.5f, 1f);
            scrollbarDots[1].color = Color.white;
            scrollbarDots[2].color = Color.white;
            SeasonText.text = "Season 1 - Desert";
        }
        else if (StagesScrollbar.value > (0.35f) && StagesScrollbar.value < (0.65f))
        {
            scrollbarDots[0].color = Color.white;
            scrollbarDots[1].color = new Color(0f, 0.5f, 1f);
            scrollbarDots[2].color = Color.white;
            SeasonText.text = "Season 2 - Skyline";
        }
        else if (StagesScrollbar.value > (0.65f))
        {
            scrollbarDots[0].color = Color.white;
            scrollbarDots[1].color = Color.white;
            scrollbarDots[2].color = new Color(0f, 0.5f, 1f);
            SeasonText.text = "Season 3 - Coming Soon";
        }
    }

    
        /// <summary>
        /// Opens the game's store page through Application.OpenURL.
        /// </summary>
        public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.carracing");
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }


    /// <summary>
    /// Saves the name shown in the status panel; the label there only updates when loadValues runs
    /// again.
    /// </summary>
    public void savePlayerName(Text inputField)
    {

        PlayerPrefs.SetString("playerName", inputField.text);
        print(inputField.text);
    }

}
