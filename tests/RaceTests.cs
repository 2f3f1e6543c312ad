/*
 * Drives the race scene end to end. The constructor starts the engine, loads level 0 through
 * MainMenus.loadLevel and caches its GamePlayManager. Tests then press and release UI buttons,
 * wait simulated seconds, and check cars, UI text and PlayerPrefs. AICars and Marker read each AI
 * car's progress and the marker texture naming its place. Counters such as racesStarted already
 * include the load done in the constructor.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game;

public class RaceTests
{
    /// <summary>
    /// Cached in the constructor; a test that reloads the level must fetch it again, because the
    /// reload brings a new manager.
    /// </summary>
    GamePlayManager race;

    public RaceTests()
    {
        Start();
        Do("MainMenus.loadLevel 0");
        race = Get<GamePlayManager>();
    }

    static RCCCarControllerV2 PlayerCar() { return Player().GetComponent<RCCCarControllerV2>(); }

    static List<AIControll> AICars()
    {
        List<AIControll> cars = new List<AIControll>();
        // The order of Engine.Live decides which car is ai[0] and ai[1] in the assertions.
        foreach (GameObject go in Engine.Live())
            if (go.GetComponent<AIControll>())
                cars.Add(go.GetComponent<AIControll>());
        return cars;
    }

    /// <summary>
    /// The marker texture is named "marker" plus the car's 1-based place.
    /// </summary>
    static string Marker(AIControll car) { return car.positionMeshRenderer.sharedMaterial.mainTexture.name; }

    [Fact]
    public void RaceStartsWithFourColouredAICarsAndTheUpgradedPlayerCar()
    {
        // Set before restartGame so that the restarted race applies them: torque 4000, top speed
        // 220 and a nitro upgrade of 20 are expected.
        PlayerPrefs.SetInt("Car0AccUpgradeLevel", 1);
        PlayerPrefs.SetInt("Car0SpeedUpgradeLevel", 2);
        PlayerPrefs.SetInt("Car0NitroUpgradeLevel", 3);
        Do("GamePlayManager.restartGame");
        List<AIControll> ai = AICars();
        Assert.Equal(4, ai.Count);
        Assert.NotSame(ai[0].Chassis.GetComponent<MeshRenderer>().sharedMaterial, ai[1].Chassis.GetComponent<MeshRenderer>().sharedMaterial);
        Assert.Equal("marker2", Marker(ai[1]));
        Assert.Equal(4000f, PlayerCar().engineTorque);
        Assert.Equal(220f, PlayerCar().maxspeed);
        Assert.Equal(20f, Player().GetComponent<playerSetupControlls>().nitroUpgrade);
        Assert.True(PlayerCar().engineRunning);
        Assert.Same(Player().transform, Get<RCCCarCamera>().playerCar);
        Assert.True(Get<RCCCamManager>().enabled);
        Assert.NotNull(Find("WayPoints0"));
        Assert.NotNull(Find("BreakPoints0"));
        Assert.Null(Find("WayPoints1"));
        Assert.NotNull(Find("NitroPickup(Clone)"));
        // Two starts are expected: the load in the constructor and the restart above.
        Assert.Equal(2, PlayerPrefs.GetInt("racesStarted"));
        Assert.NotNull(Find("goText"));
        Do("wait 2.1");
        Assert.Null(Find("goText"));
    }

    [Fact]
    public void ClockRunsAndPositionsFollowProgress()
    {
        Do("press gasButton", "wait 5.2");
        Assert.Matches("^0:5:[0-9][0-9]$", Text("gameTimeText"));
        List<AIControll> ai = AICars();
        float player = Player().GetComponent<playerSetupControlls>().distanceTravelled;
        // The player's place is 1 plus the number of AI cars further along, out of 5 cars in all.
        Assert.Equal("POS: " + (1 + ai.FindAll(car => car.distanceTravelled > player).Count) + "/5", Text("gamePlayPlayerPositionText"));
        foreach (AIControll car in ai)
        {
            // An AI car's place counts the AI cars and the player ahead of it; with two AI cars
            // and the player ahead, it shows marker4.
            int place = 1 + ai.FindAll(other => other.distanceTravelled > car.distanceTravelled).Count + (player > car.distanceTravelled ? 1 : 0);
            Assert.Equal("marker" + place, Marker(car));
        }
    }

    [Fact]
    public void PlayerNitroBoostsUntilReleasedOrEmpty()
    {
        Do("press gasButton", "wait 4", "press boostButton", "wait 1");
        playerSetupControlls player = Player().GetComponent<playerSetupControlls>();
        // Nitro is expected to scale base torque 3000 by 1.4 and max RPM 7000 by 1.5, and to pull
        // the camera out from 6 to 9.
        Assert.Equal(3000f * 1.4f, PlayerCar().engineTorque);
        Assert.Equal(7000f * 1.5f, PlayerCar().maxEngineRPM);
        Assert.True(player.NitroParticleTransform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(9f, Get<RCCCarCamera>().distance);
        // One second of boost leaves the bar between 0.85 and 0.95.
        Assert.InRange(Image("nitroBar").fillAmount, 0.85f, 0.95f);
        Assert.True(player.NitroWindEffect.material.color.a > 0f);
        Do("release boostButton", "wait 0.4");
        Assert.Equal(3000f, PlayerCar().engineTorque);
        Assert.Equal(6f, Get<RCCCarCamera>().distance);
        Assert.False(player.NitroParticleTransform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        // Together with the first second, this 9.5-second hold should empty the tank, which
        // switches nitro off and restores 7000 RPM even though the button is still held.
        Do("press boostButton", "wait 9.5");
        Assert.False(player.isNitroActive);
        Assert.Equal(7000f, PlayerCar().maxEngineRPM);
    }

    [Fact]
    public void PickupRefillsNitroAndComesBackAfterThreeSeconds()
    {
        // The tank is drained first so that the refill to a full bar can be seen.
        Do("wait 1", "press boostButton", "wait 1.5", "release boostButton");
        // The pickup sits 30 units ahead and 8 to the side; 3.5 seconds of driving is expected to
        // run through it.
        Vector3 place = Player().transform.position + new Vector3(8f, 1.24f, 30f);
        Object.Instantiate(race.nitroPrefab, place, Quaternion.identity).name = "TestPickup";
        Do("press gasButton", "wait 3.5");
        Assert.Null(Find("TestPickup"));
        Assert.Equal(1f, Image("nitroBar").fillAmount);
        Assert.True(Player().GetComponent<playerSetupControlls>().nitroEffects[0].isPlaying);
        Do("wait 3");
        // The collected pickup should come back as NitroPickup(Clone) at the same spot, within
        // 0.01.
        Assert.Contains(Engine.Live(), go => go.name == "NitroPickup(Clone)" && Vector3.Distance(go.transform.position, place) < 0.01f);
    }

    [Fact]
    public void WrongWayShowsWhileReversingAndHidesGoingForward()
    {
        // After 1 second of braking the car is still rolling forward, so no wrong-way warning
        // shows yet.
        Do("press gasButton", "wait 5", "release gasButton", "press brakeButton", "wait 1");
        Assert.Null(Find("wrongwayObject"));
        Do("wait 3");
        // Three more seconds of braking put the car in reverse.
        Assert.True(PlayerCar().speed < 0f);
        Assert.NotNull(Find("wrongwayObject"));
        Do("release brakeButton", "press gasButton", "wait 3");
        Assert.Null(Find("wrongwayObject"));
    }

    [Fact]
    public void FinishFillsResultsInOrderAndPaysThePlayer()
    {
        // Saves a name, reloads the level and drives 30 seconds so that the race finishes.
        Do("GamePlayManager.backToMenu", "MainMenus.savePlayerName Racer", "MainMenus.loadLevel 0", "wait 4", "press gasButton", "wait 30");
        race = Get<GamePlayManager>();
        // The 0-based finishing index: place 0 gets 500 cash and 5 stars, and it is also the
        // player's row in the name and time tables.
        int place = race.playerFinalPosition;
        Assert.NotNull(Find("gameOverScreen"));
        Assert.Null(Find("PlayerControlsUI"));
        Assert.Equal("Racer", Text("playerNameText"));
        Assert.Equal("position" + place, Image("playerPositionImage").sprite.name);
        Assert.Equal("You", race.AIPlayerNameTexts[place].text);
        Assert.Contains(race.AIPlayerNameTexts[0].text, race.playerNames);
        // Finishing times are expected to rise down the results table.
        Assert.True(race.GameOverTimes[0] < race.GameOverTimes[1] && race.GameOverTimes[3] < race.GameOverTimes[4]);
        Assert.Equal(((5 - place) * 100).ToString(), Text("CashAward"));
        Assert.Equal(5 - place, PlayerPrefs.GetInt("Level0Stars"));
        Assert.Equal(1, PlayerPrefs.GetInt("racesFinished"));
        Assert.False(PlayerCar().engineRunning);
        Assert.Equal(0f, PlayerCar().speed);
        Do("GamePlayManager.backToMenu");
        // Cash starts at 300 (the default in the next test), so the menu shows 300 plus the award.
        Assert.Equal((300 + (5 - place) * 100).ToString(), Text("AvailableCash"));
        Assert.Equal("1", Text("playerStatus2"));
    }

    [Fact]
    public void PlacesGiveStarsAndCashAndTheBestStarsStay()
    {
        // Stars start at 3. Places 3, 1, 4 and 0 earn 2, 4, 1 and 5 stars, and only a better
        // result replaces the stored count, giving 3, 4, 4, 5. Cash grows by (5 - place) * 100
        // every time.
        PlayerPrefs.SetInt("Level0Stars", 3);
        int[] places = { 3, 1, 4, 0 };
        int[] stars = { 3, 4, 4, 5 };
        for (int i = 0; i < places.Length; i++)
        {
            int cash = PlayerPrefs.GetInt("cash", 300);
            // Set again before each call, so every GameOver runs as a live race.
            race.isGamePlay = true;
            race.playerFinalPosition = places[i];
            race.GameOver();
            Assert.Equal(stars[i], PlayerPrefs.GetInt("Level0Stars"));
            Assert.Equal(cash + (5 - places[i]) * 100, PlayerPrefs.GetInt("cash"));
        }
        // Only place 0 counts as a win.
        Assert.Equal(1, PlayerPrefs.GetInt("racesWon"));
        Assert.Equal(new Color(1, 1, 1, 1), race.playerStars[4].color);
    }

    [Fact]
    public void PauseStopsTheClockAndTheRaceCanRestartOrLeave()
    {
        Do("wait 1", "GamePlayManager.pauseGame");
        string clock = Text("gameTimeText");
        Do("wait 1");
        Assert.Equal(clock, Text("gameTimeText"));
        Assert.NotNull(Find("pauseScreen"));
        Do("GamePlayManager.resumeGame", "wait 1");
        Assert.NotEqual(clock, Text("gameTimeText"));
        // restartGame is expected to print the ad message and count a second race start.
        Assert.Contains("Interstitial ad shown", Printed("GamePlayManager.restartGame"));
        Assert.Equal(2, PlayerPrefs.GetInt("racesStarted"));
        Do("wait 1", "GamePlayManager.continueToLevelSelection");
        Assert.NotNull(Find("StageScreen"));
        Assert.Null(Find("MainScreen"));
        Do("MainMenus.loadLevel 0", "wait 1", "GamePlayManager.backToMenu");
        Assert.NotNull(Find("MainScreen"));
    }

    [Fact]
    public void DashboardShowsThePlayerSpeed()
    {
        Do("press gasButton", "wait 3");
        // The first word of the label should be within 2 of the car's speed.
        Assert.InRange(float.Parse(Text("KMHLabel").Split(' ')[0]), PlayerCar().speed - 2f, PlayerCar().speed + 2f);
    }

    [Fact]
    public void MobileButtonsRampAndSwitchTheCamera()
    {
        RCCUIController gas = Find("gasButton").GetComponent<RCCUIController>();
        Do("press gasButton", "wait 0.1");
        // Gas input ramps: about 0.4 after 0.1 s, full by 0.4 s, and back to 0 within 0.4 s of
        // release.
        Assert.InRange(gas.input, 0.3f, 0.5f);
        Do("wait 0.3");
        Assert.Equal(1f, gas.input);
        Do("release gasButton", "wait 0.4");
        Assert.Equal(0f, gas.input);
        Do("RCCMobileButtons.ChangeCamera");
        Assert.Equal(1, Get<RCCCamManager>().cameraMode);
    }

    [Fact]
    public void MinimapFollowsThePlayerFromAbove()
    {
        Do("press gasButton", "wait 2");
        Transform map = Find("MinimapCamera").transform;
        // The minimap keeps x 6 and height 165, and follows the player's z and rotation.
        Assert.Equal(new Vector3(6f, 165f, Player().transform.position.z), map.position);
        Assert.Equal(Player().transform.rotation, map.rotation);
    }

    [Fact]
    public void AICarBoostsWhileItHasNitroAndAnswersItsCalls()
    {
        AIControll ai = Get<AIControll>();
        RCCCarControllerV2 car = ai.GetComponent<RCCCarControllerV2>();
        // Pickups are removed so that the AI car cannot refill by driving over one, which keeps
        // the tank count predictable.
        foreach (GameObject pickup in Engine.Live())
            if (pickup.GetComponent<Nitro>())
                Object.Destroy(pickup);
        Do("AIControll.StartNitroBoost");
        Assert.True(ai.isNitroActive);
        // A full tank lasts under 10.5 s; once it is empty, StartNitroBoost does nothing until
        // RefilNitro.
        Do("wait 10.5");
        Assert.False(ai.isNitroActive);
        Do("AIControll.StartNitroBoost");
        Assert.False(ai.isNitroActive);
        ai.RefilNitro(ai.transform.position);
        Do("AIControll.StartNitroBoost");
        Assert.True(ai.isNitroActive);
        Do("AIControll.StopNitroBoost");
        Assert.False(ai.isNitroActive);
        Do("AIControll.RaceFinished");
        Assert.False(car.engineRunning);
        // After RaceFinished, Initilize and startControl are expected to bring back the engine and
        // control.
        Do("AIControll.Initilize", "AIControll.startControl");
        Assert.True(car.engineRunning && car.canControl);
        Do("wait 30");
        Assert.True(ai.reachedFinishLine);
        // Once the car has reached the finish line, nitro is no longer expected to start.
        Do("AIControll.StartNitroBoost");
        Assert.False(ai.isNitroActive);
    }
}
