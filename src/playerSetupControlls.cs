/*
 * Adds nitro boost, wrong-way detection and finish-line handling to the player's car. Holding the
 * boost button starts a boost that raises engine torque and RPM limits above the values captured
 * in Awake. The boost drains nitro against a deadline and restores the original values on release
 * or when nitro runs out. Waypoint triggers call SetWaypoints, from which a progress distance is
 * computed every frame; a drop from the previous frame shows the wrong-way indicator. Crossing the
 * finish line writes the result into GamePlayManager once and stops the car.
 */
using UnityEngine;

public class playerSetupControlls : MonoBehaviour {


	public Transform Chassis;
	public Transform NitroParticleTransform;
	public ParticleSystem[] nitroEffects;
	public MeshRenderer NitroWindEffect;
	[HideInInspector]
	public bool isNitroActive;
	[HideInInspector]
	public float NitroBoostAvailable;
	[HideInInspector]
	public Transform nextCheckPoint;
    [Header("Extra Sounds")]
    public AudioSource extraSoundsAudioSource;
	public AudioClip NitroBoostStartSound, NitroBoostLoopSound, NitroCylenderCatchSound;

	RCCCarControllerV2 CarController;
	float OrignalEngineTorque, OrignalMinRPM, OrignalMaxRPM;
    [HideInInspector]
    public float nitroUpgrade = 10;
	GamePlayManager _gamePlayManager;
	RCCUIDashboardDisplay _dashboardDisplay;
    RCCMobileButtons _rccMobileButtons;
    RCCUIController _uiController;
    float gameStartTime,gameTime;
    RCCCarCameraConfig carCamera;

    void Awake ()
	{
        // Race time is measured from this Awake, and it is the time recorded at the finish.
        gameStartTime = Time.time;
        _gamePlayManager = FindObjectOfType<GamePlayManager> ();
		_dashboardDisplay = FindObjectOfType<RCCUIDashboardDisplay> ();
        _uiController = FindObjectOfType<RCCMobileButtons>().boostButton.GetComponent<RCCUIController>();
        // The tank starts full; nitroUpgrade is the capacity in seconds of boost and also the
        // divisor for the nitro bar.
        NitroBoostAvailable = nitroUpgrade;
		CarController = GetComponent<RCCCarControllerV2> ();
		// The originals are captured once, so StartNitroBoost adds fixed increments and
		// StopNitroBoost can restore the exact values.
		OrignalEngineTorque = CarController.engineTorque;
		OrignalMaxRPM = CarController.maxEngineRPM;
		OrignalMinRPM = CarController.minEngineRPM;

	}
	
	void LateUpdate ()
	{
        gameTime = Time.time - gameStartTime;
        if (_uiController.input > 0)
        {
            // if Nitro pressed and nitro not active
            if (!isNitroActive && NitroBoostAvailable > 0.1f)
            {
                StartNitroBoost();
                
            }
            if (NitroBoostAvailable > 0.1f)
            {
                // Remaining nitro is the time left until the deadline. With capacity 10 and a
                // boost started at t=100 with 10 left, at t=104 it is 6 and the bar shows 0.6.
                NitroBoostAvailable = NitroActiveTime - Time.time;
                _dashboardDisplay.nitroBar.fillAmount = NitroBoostAvailable / nitroUpgrade;
                if (CarController.speed > 75)
                {
                    // The wind effect fades in above speed 75; at speed 150 its alpha is
                    // (150-75)/150 = 0.5.
                    NitroWindEffect.material.color = new Color(1, 1, 1, (CarController.speed - 75) / 150);
                }
            }
            else if (isNitroActive)
            {
                StopNitroBoost();
            }
        }else if(_uiController.input == 0 && isNitroActive)
        {
            // Releasing the button stops the boost but keeps the remaining amount; the next press
            // sets a new deadline from it.
            StopNitroBoost();
        }
        // Progress is 1000 per waypoint passed plus the distance from the previous waypoint, so
        // waypoint 3 and 40 units gives 3040. It stops changing once the finish line is reached.
        if(gotWayPoint && !reachedFinishLine)
        distanceTravelled = currentWaypointID * 1000 + Vector3.Distance(lastWaypoint.transform.position, transform.position);

        // Any drop in progress from one frame to the next shows the wrong-way indicator; the
        // stored value is updated in both cases.
        if(lastDistance > distanceTravelled)
        {
            _gamePlayManager.wrongwayObject.SetActive(true);
            lastDistance = distanceTravelled;
        }
        else
        {
            _gamePlayManager.wrongwayObject.SetActive(false);
            lastDistance = distanceTravelled;
        }

    }
	float lastDistance;
    void Start()
    {
        // The player car's camera config is looked up one second after Start; until then carCamera
        // is null and the zoom calls are skipped.
        Invoke("getPlayerScript", 1);
        
    }
    void getPlayerScript()
    {
        GameObject go = GameObject.FindWithTag("Player");
        carCamera = go.GetComponent<RCCCarCameraConfig>();
    }
    public void StartNitroBoost()
	{
        if (carCamera) carCamera.cameraZoom();
        extraSoundsAudioSource.PlayOneShot (NitroBoostStartSound);
		extraSoundsAudioSource.Play ();
		
		isNitroActive = true;
		// The deadline is now plus what remains, so nitro is only used up while the button is
		// held.
		NitroActiveTime = NitroBoostAvailable + Time.time;

		// Torque rises by 40% of the original and both RPM limits by 50%, so a torque of 1000
		// becomes 1400.
		CarController.engineTorque += OrignalEngineTorque * (.40f);
		CarController.maxEngineRPM += OrignalMaxRPM * (.50f);
		CarController.minEngineRPM += OrignalMinRPM * (.50f);

	

		for (int i = 0; i < NitroParticleTransform.childCount; i++)
		{
			NitroParticleTransform.GetChild (i).GetComponent<ParticleSystem> ().Play ();
		}

	}

	public void StopNitroBoost()
	{
        if (carCamera) carCamera.cameraZoomEnd();
        NitroWindEffect.material.color = new Color(1, 1, 1,.0f);
		extraSoundsAudioSource.Stop ();
		
		CarController.engineTorque = OrignalEngineTorque;
		CarController.maxEngineRPM = OrignalMaxRPM;
		CarController.minEngineRPM = OrignalMinRPM;

		for (int i = 0; i < NitroParticleTransform.childCount; i++)
		{
			NitroParticleTransform.GetChild (i).GetComponent<ParticleSystem> ().Stop ();
		}

		isNitroActive = false;

	}

	

    /// <summary>
    /// A pickup refills nitro to capacity and moves the deadline, so an active boost continues from
    /// full; the pickup position is passed to GamePlayManager.regenerateNitro.
    /// </summary>
    public void RefilNitro(Vector3 pos)
    {
        for (int i = 0; i < nitroEffects.Length; i++)
        {
            nitroEffects[i].Play();
        }
        NitroBoostAvailable = nitroUpgrade;
        NitroActiveTime = Time.time + NitroBoostAvailable;
        _dashboardDisplay.nitroBar.fillAmount = NitroBoostAvailable / nitroUpgrade;
        extraSoundsAudioSource.PlayOneShot(NitroCylenderCatchSound);
        _gamePlayManager.regenerateNitro(pos);

    }

    float NitroActiveTime;
    float NitroActiveTimeMultiplayer = 1;
    int currentWaypointID = -1;
    GameObject  currentWaypoint;
    GameObject lastWaypoint;
    public float distanceTravelled;
    [HideInInspector]
    public bool gotWayPoint;
    bool reachedFinishLine;
    /// <summary>
    /// Only a higher waypoint ID advances the car; the previous current waypoint becomes
    /// lastWaypoint, which progress is measured from. Progress tracking begins once an ID above 0
    /// is reached.
    /// </summary>
    public void SetWaypoints(GameObject currentPoint,int waypointID)
    {
        if(waypointID > currentWaypointID)
        {
            currentWaypointID = waypointID;

            if (currentWaypoint != null)
            {
                lastWaypoint = currentWaypoint;
            }
            currentWaypoint = currentPoint;
        }
        if (waypointID > 0)
        {
            gotWayPoint = true;
        }
    }


    /// <summary>
    /// The player takes the first empty position slot and the first zero time slot, so cars that
    /// finished earlier keep their places; reachedFinishLine stops this from running twice.
    /// </summary>
    void OnTriggerEnter (Collider other)
	{
        if (other.tag.Equals("FinishLine") && !reachedFinishLine)
        {
            for (int i = 0; i < _gamePlayManager.GameOverPositions.Length; i++)
            {
                if (_gamePlayManager.GameOverPositions[i] == string.Empty)
                {
                    _gamePlayManager.GameOverPositions[i] = "You";
                    _gamePlayManager.playerFinalPosition = i;
                    break;
                }
            }
            for (int i = 0; i < _gamePlayManager.GameOverTimes.Length; i++)
            {
                if (_gamePlayManager.GameOverTimes[i] == 0)
                {
                    _gamePlayManager.GameOverTimes[i] = gameTime;
                    break;
                }
            }
            // Ends the race and takes control away, setting brake input to 6000 to stop the car.
            _gamePlayManager.GameOver();
            GetComponent<RCCCarControllerV2>().canControl = false;
            GetComponent<RCCCarControllerV2>().KillOrStartEngine();
            GetComponent<RCCCarControllerV2>().brakeInput = 6000;
            reachedFinishLine = true;
        }
	}
}
