/*
 * Drives an AI race car through RCCCarControllerV2. Awake caches the car's stock torque and RPM
 * limits. StartNitroBoost raises those limits, StopNitroBoost restores the cached values, and
 * LateUpdate counts the boost down against a deadline. SetWaypoints supplies the index that
 * LateUpdate turns into a distance score. Crossing a FinishLine trigger writes a random name, an
 * icon and the elapsed time into the first free GamePlayManager result slots.
 */
using UnityEngine;

public class AIControll : MonoBehaviour {
    /// <summary>
    /// Seconds of boost left; it starts at nitroUpgrade and, while boosting, is recomputed from
    /// NitroActiveTime rather than decremented.
    /// </summary>
    private float NitroBoostAvailable;

	private RCCCarControllerV2 CarController;
    public Transform Chassis;

    /// <summary>
    /// Stock engine values from Awake; the boost increments are fractions of these, and
    /// StopNitroBoost resets to them.
    /// </summary>
    float OrignalEngineTorque;
    float OrignalMinRPM;
    float OrignalMaxRPM;
    [HideInInspector]
    public bool isNitroActive;
    [HideInInspector]
    public float gameTime;
    [HideInInspector]
    public float gameStartTime;

    GamePlayManager _gamePlayManager;


    /// <summary>
    /// Absolute Time.time at which the current boost runs out.
    /// </summary>
    float NitroActiveTime;
    public Transform NitroParticleTransform;
    public ParticleSystem[] nitroEffects;
    GameObject currentWaypoint;
    GameObject lastWaypoint;
    int currentWaypointID;
    public float distanceTravelled;
    [HideInInspector]
    public bool gotWayPoint;

    public MeshRenderer positionMeshRenderer;
    public Texture[] positionSprites;

    //sounds
    [Header("Extra Sounds")]
    public AudioSource extraSoundsAudioSource;
    public AudioClip NitroBoostStartSound;
    public AudioClip NitroBoostLoopSound,NitroCylenderCatchSound;

    Color[] ColorCollection = new Color[]
   {
       new Color(0.4257f,0f,0f,1f),
       new Color(0.0156f,0.1992f,0f,1f),
       new Color(0f,0.1096f,0.4257f,1f),
       new Color(0.4375f,0f,0.6679f,1f),
       new Color(0f,0.1875f,0.1875f,1f),
       new Color(0.0434f,0.0434f,0.0434f,1f),
       new Color(0.4531f,0.4531f,0.4531f,1f),
       new Color(0.4257f,0.3242f,0f,1f)
   };
    [HideInInspector]
    public float nitroUpgrade=10;

    void Awake () {
        gameStartTime = Time.time;
        _gamePlayManager = FindObjectOfType<GamePlayManager>();
        Chassis.GetComponent<MeshRenderer>().material.color = ColorCollection[Random.Range(0, ColorCollection.Length)];
        NitroBoostAvailable = nitroUpgrade;
        CarController = GetComponent<RCCCarControllerV2> ();
        // These cached values are what StopNitroBoost restores, so they must be read before any
        // boost changes the controller.
        OrignalEngineTorque = CarController.engineTorque;
        OrignalMaxRPM = CarController.maxEngineRPM;
        OrignalMinRPM = CarController.minEngineRPM;
	}
    void saveValues()
    {
        
    }
	void LateUpdate () {
        // Below speed 20 the remaining time is not rewritten, but the deadline keeps passing, so
        // slow stretches still use up boost.
        if (isNitroActive&& CarController.speed > 20 && !reachedFinishLine)
        {
            // Example: a boost started at Time.time 5 with 10 s has a deadline of 15, so at 12
            // this becomes 3; once it is 0.1 or less, the next frame stops the boost.
            if (NitroBoostAvailable > .1f)
                NitroBoostAvailable = NitroActiveTime - Time.time;
            else
              StopNitroBoost();
        }
        if (gotWayPoint && isRacing)
        {
            // Each waypoint index is worth 1000, plus the straight-line distance from the previous
            // waypoint; for example, ID 3 at 25 units gives 3025.
            distanceTravelled = ((currentWaypointID*1000f) + (Vector3.Distance(lastWaypoint.transform.position, transform.position)));

        }
        if (!reachedFinishLine)
        {
            // Freezes at the finish, so the time written in OnTriggerEnter stays final.
            gameTime = Time.time - gameStartTime;
        }
	}
    [HideInInspector]
    public bool reachedFinishLine;
    float NitroActiveTimeMultiplayer = 1;
    public void StartNitroBoost()
    {
        extraSoundsAudioSource.PlayOneShot(NitroBoostStartSound);
        extraSoundsAudioSource.Play();

        // A boost starts only with time left, none already running, and before the finish.
        if (NitroBoostAvailable > 0 && !isNitroActive && !reachedFinishLine)
        {
            // For example, a stock torque of 100 becomes 140, and a max RPM of 7000 becomes 10500.
            CarController.engineTorque += OrignalEngineTorque * .4f;
            CarController.maxEngineRPM += OrignalMaxRPM * .5f;
            CarController.minEngineRPM += OrignalMinRPM * .5f;
            for (int i = 0; i < NitroParticleTransform.childCount; i++)
            {
                NitroParticleTransform.GetChild(i).GetComponent<ParticleSystem>().Play();
            }
            // Turns the remaining seconds into a deadline that LateUpdate reads back.
            NitroActiveTime = Time.time + NitroBoostAvailable;
            isNitroActive = true;
        }
    }
    /// <summary>
    /// Restores the stock values instead of subtracting the boost, and leaves NitroBoostAvailable
    /// at what remained for a later start.
    /// </summary>
    public void StopNitroBoost()
    {
        extraSoundsAudioSource.Stop();
        CarController.engineTorque = OrignalEngineTorque;
        CarController.maxEngineRPM = OrignalMaxRPM;
        CarController.minEngineRPM = OrignalMinRPM;
        for (int i = 0; i < NitroParticleTransform.childCount; i++)
        {
            NitroParticleTransform.GetChild(i).GetComponent<ParticleSystem>().Stop();
        }
        isNitroActive = false;
    }
    public void Initilize()
    {
        
        GetComponent<RCCCarControllerV2>().KillOrStartEngine();
    }
    public void startControl()
    {
        GetComponent<RCCCarControllerV2>().canControl = true;
    }
    public void RaceFinished()
    {
        GetComponent<RCCCarControllerV2>().KillOrStartEngine();
    }
    public void RefilNitro(Vector3 pos)
    {
        for (int i = 0; i < nitroEffects.Length; i++)
        {
            nitroEffects[i].Play();
        }    
        NitroBoostAvailable = nitroUpgrade;
        // A boost already running gets the full nitroUpgrade seconds from now.
        NitroActiveTime = Time.time + NitroBoostAvailable;
        _gamePlayManager.regenerateNitro(pos);
    }
    public void SetWaypoints(GameObject currentPoint,int waypointID)
    {
        currentWaypointID = waypointID;
        // currentWaypoint is null before the first call, so lastWaypoint is set only from the
        // second call on.
        if (currentWaypoint!=null)
        {
            lastWaypoint = currentWaypoint;
        }
        currentWaypoint = currentPoint;
        // Waypoint ID 0 does not enable distance tracking.
        if (waypointID>0)
        {
            gotWayPoint = true;
        }
        
    }
    public void changePosition(int PosIndex)
    {
        positionMeshRenderer.material.mainTexture = positionSprites[PosIndex];
    }

    bool isRacing=true;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("FinishLine") && isRacing)
        {
            // Fills the first empty name slot, and the same index in AIPlayersIconID, with random
            // choices; if no slot is empty, nothing is written.
            for (int i = 0; i < _gamePlayManager.GameOverPositions.Length; i++)
            {
                if (_gamePlayManager.GameOverPositions[i] == string.Empty)
                {
                    _gamePlayManager.GameOverPositions[i] =_gamePlayManager.playerNames [Random.Range(0,_gamePlayManager.playerNames.Length)];
                    _gamePlayManager.AIPlayersIconID[i] = Random.Range(0, _gamePlayManager.playerIconSprites.Length);
                    print(string.Empty);
                    break;
                }
            }
            // The time slot is searched on its own, as the first entry still at 0.
            for (int i = 0; i < _gamePlayManager.GameOverTimes.Length; i++)
            {
                if (_gamePlayManager.GameOverTimes[i] == 0f)
                {
                    _gamePlayManager.GameOverTimes[i] = gameTime;
                    break;
                }
            }

            _gamePlayManager.refreshGameOverScreen();
            // Clearing isRacing stops distance updates and repeat finishes; reachedFinishLine
            // freezes gameTime and blocks nitro.
            isRacing = false;
            reachedFinishLine = true;

        }
    }
}
