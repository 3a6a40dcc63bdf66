/*
 * Drives the "game" scene through the Play helpers and checks what a player would see. Load resets
 * the saved ints, time scale and ad readiness, then loads the scene, so every test starts from the
 * same global state; that state is shared, which is why tests run one at a time. Run sends the
 * host text commands: enter or exit a trigger, wait some seconds, click a named handler, and show
 * the minimap. Output captures what those commands print.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class RaceTests : Play
{
    /// <summary>
    /// Pads the number to three digits, e.g. 7 gives "Waypoint 007", the same names the commands
    /// below use.
    /// </summary>
    static GameObject Waypoint(int number) => Find("Waypoint " + number.ToString("000"));

    [Fact]
    public void TheSavedCarIsSpawnedInItsColourAndWiredUp()
    {
        // Saved PlayerCar 1 and Color 2 are expected to spawn Truck_A painted with the blue ute
        // material.
        Load("game", ("PlayerCar", 1), ("Color", 2));
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        Assert.Equal("Truck_A(Clone)", player.name);
        Assert.Equal(Find("PlayerSpawn").transform.position, player.transform.position);
        Assert.Equal("Vehicle_Ute_Blue", Paint("Truck_A(Clone)"));
        Assert.Equal("Player", player.transform.Find("Body").tag);
        // Neither the AI driver nor the standard car controller may be enabled on the player; only
        // the RCC controller is wired to the dashboard and handbrake.
        Assert.False(player.GetComponent<CarAIControl>().enabled || player.GetComponent<CarController>().enabled);
        RCCCarControllerV2 rcc = player.GetComponent<RCCCarControllerV2>();
        Assert.True(rcc.dashBoard);
        Assert.Same(Get<RCCDashboardInputs>("Dashboard"), rcc.UIInputs);
        Assert.Same(Get<RCCUIController>("HandBrake"), rcc.handbrakeUI);
        Assert.Same(player.transform.Find("Target"), Get<SmoothFollow>("MainCamera").target);
        Assert.Same(player.transform, Get<RaceRanking>("GameController").Player);
        Assert.Same(Get<WaypointCircuit>("WayPoints"), player.GetComponent<WaypointProgressTracker>().circuit);
        Assert.Same(player, Get<MiniMap>("MiniMap").me);
    }

    [Fact]
    public void TheRouteIsBuiltFromTheChildrenOfWayPointsInOrder()
    {
        Load("game");
        Transform route = Find("WayPoints").transform;
        WaypointCircuit.WaypointList list = route.GetComponent<WaypointCircuit>().waypointList;
        // With 49 children the indices run 0 to 48, so waypoint 048 is the last one.
        Assert.Equal(49, list.items.Length);
        Assert.Same(route.GetChild(7), list.items[7]);
        Assert.Same(route.GetComponent<WaypointCircuit>(), list.circuit);
        Assert.Equal(7, Waypoint(7).GetComponent<WayPoint>().number);
    }

    [Fact]
    public void CheckpointsRecordTheLastWaypointAndTargetTheNext()
    {
        Load("game");
        // Entering a waypoint records it as the car's last waypoint and points the tracker at the
        // next number, here 5 to 6.
        Run("enter Car(Clone) Waypoint 005");
        Assert.Same(Waypoint(5), Get<CarHelper>("Car(Clone)").LastWaypoint);
        Assert.Same(Waypoint(6).transform, Get<WaypointProgressTracker>("Car(Clone)").target);

        Run("enter Bot1 Waypoint 010");
        CarAIControl ai = Get<CarAIControl>("Bot1");
        Assert.Same(Waypoint(10), Get<CarHelper>("Bot1").LastWaypoint);
        Assert.Same(Waypoint(11).transform, ai.target);
        // An AI car also slows down at the waypoint it just entered, and that waypoint stops being
        // a spawn spot until the car exits.
        Assert.Same(Waypoint(10), ai.slowDownAt);
        Assert.Same(Waypoint(11).transform, Get<WaypointProgressTracker>("Bot1").target);
        Assert.False(Waypoint(10).GetComponent<WayPoint>().CanSpawn);
        Run("exit Bot1 Waypoint 010");
        Assert.True(Waypoint(10).GetComponent<WayPoint>().CanSpawn);

        // After the last waypoint, 048, the target wraps round to waypoint 000.
        Run("enter Bot2 Waypoint 048");
        Assert.Same(Waypoint(0).transform, Get<CarAIControl>("Bot2").target);
    }

    [Fact]
    public void PositionFollowsProgressAndTiesRankBehind()
    {
        Load("game");
        // At the start no car has passed a waypoint, and tied cars rank the player behind them, so
        // it shows 4/4.
        Run("wait 0.1");
        Assert.Equal(("Position: 4/4", "Lap: 1/1"), (Label("CarRankingLabel"), Label("LapLabel")));
        // Bot1 and the player tie at 005 while the other two bots are behind; the tie again puts
        // the player behind Bot1, giving 2/4.
        Run("enter Bot1 Waypoint 005", "enter Car(Clone) Waypoint 005", "wait 0.1");
        Assert.Equal("Position: 2/4", Label("CarRankingLabel"));
        Assert.Equal("Position: 2/4", Label("CarRankingShadow"));
        // One waypoint further, the player passes Bot1 and leads.
        Run("enter Car(Clone) Waypoint 006", "wait 0.1");
        Assert.Equal("Position: 1/4", Label("CarRankingLabel"));
    }

    [Theory]
    [InlineData(0, 1, 500)]
    [InlineData(1, 2, 400)]
    [InlineData(2, 3, 300)]
    [InlineData(3, 4, 150)]
    public void ReachingTheLastWaypointEndsTheRaceAndPaysThePrize(int botsAhead, int rank, int prize)
    {
        // Money starts at 100, so the saved total must be 100 plus the prize.
        Load("game", ("Money", 100));
        // Each bot at 010 is ahead of the player at 005, so rank is botsAhead + 1; e.g. 2 bots
        // give rank 3, prize 300 and money 400.
        for (int i = 1; i <= botsAhead; i++) Run("enter Bot" + i + " Waypoint 010");
        Run("enter Car(Clone) Waypoint 005", "wait 0.1");
        string output = Output("enter Car(Clone) Waypoint 048");
        Assert.Contains("ad shown: defaultZone", output);
        Assert.Equal("Rank " + rank + " = " + prize, Label("RewardLabel"));
        Assert.Equal(100 + prize, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, Time.timeScale);
        if (rank == 1) Assert.Equal("You Win!", Label("YouWinText"));
        else Assert.Equal("You finished" + System.Environment.NewLine + rank, Label("YouLoseText"));
    }

    [Fact]
    public void ACrashBarrierEndsTheRace()
    {
        Load("game");
        // A bot hitting the barrier leaves time running; only the player's crash ends the race.
        Run("enter Bot1 Barrier");
        Assert.Equal(1, Time.timeScale);
        Run("enter Car(Clone) Barrier");
        Assert.Equal("Crashed!", Label("YouLoseText"));
        Assert.NotNull(Find("PausePanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTimeAndResumeStartsIt()
    {
        Load("game");
        // The same Pause click toggles: the first stops time and opens the panel, the second
        // closes it and restarts time.
        Run("click GameController Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get<Text>("PauseText").enabled);
        Assert.Equal((true, false), (Find("BackButton") != null, Find("PauseButton") != null));
        Run("click GameController Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PausePanel"));
        Assert.NotNull(Find("PauseButton"));
    }

    [Fact]
    public void RewardedVideoInTheRacePauses()
    {
        Load("game");
        Assert.Contains("ad shown: rewardedVideoZone", Output("click GameController ShowRVideo"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RespawnPutsThePlayerTwoAboveItsLastWaypoint()
    {
        Load("game");
        // Respawn keeps the waypoint's x, z and rotation but sets the height to exactly 2.
        Run("enter Car(Clone) Waypoint 010", "click GameController LastRestpawn");
        Transform point = Waypoint(10).transform;
        Transform player = Find("Car(Clone)").transform;
        Assert.Equal(new Vector3(point.position.x, 2, point.position.z), player.position);
        Assert.Equal(point.rotation, player.rotation);
    }

    [Fact]
    public void ASlowAICarIsPutBackAtItsLastWaypointOnceTheSpotIsFree()
    {
        Load("game");
        Vector3 start = Find("Bot1").transform.position;
        // Bot2 holds waypoint 000, so that spot is not free while Bot1 stands still.
        Run("enter Bot2 Waypoint 000", "wait 3");
        // Bot3 moves briefly, so only Bot1 stays put through the waits.
        Get<Rigidbody>("Bot3").velocity = new Vector3(5, 0, 0);
        Run("wait 0.02");
        Get<Rigidbody>("Bot3").velocity = new Vector3(0, 0, 0);
        Run("wait 2");
        // Bot1 is not moved while its spot is still taken.
        Assert.Equal(start, Find("Bot1").transform.position);
        Run("wait 1");
        Assert.Equal(start, Find("Bot1").transform.position);
        // Once Bot2 leaves, Bot1 is moved; Bot3 and the player are not.
        Run("exit Bot2 Waypoint 000");
        Assert.Equal(new Vector3(0, 2, 40), Find("Bot1").transform.position);
        Assert.Equal(new Vector3(-14, 0, 38), Find("Bot3").transform.position);
        Assert.Equal(Find("PlayerSpawn").transform.position, Find("Car(Clone)").transform.position);
    }

    [Fact]
    public void AfterTheRaceMenuOpensTheGarageAndReplayTheRaceWithTimeRunning()
    {
        Load("game");
        // Replay reloads the scene from the pause panel with time set back to 1.
        Run("click GameController Pause", "click GameController Replay");
        Assert.Equal(("game", 1f), (Application.loadedLevelName, Time.timeScale));
        Run("click GameController Pause", "click GameController NextLevel");
        Assert.Equal(1, Time.timeScale);
        Run("click GameController Pause", "click GameController Menu");
        Assert.Equal(("garage", 1f), (Application.loadedLevelName, Time.timeScale));
    }

    [Fact]
    public void TheMinimapDrawsThePlayerAndThreeCarsWhereTheyAreTurnedWithThem()
    {
        Load("game");
        // "show" prints every minimap icon with its rectangle and turn angle.
        string output = Output("show");
        Assert.Contains("draw meArrow at (855, 10.5, 15, 15) turned -90", output);
        Assert.Contains("draw Bot3Icon at (832.5, 14.1, 15, 15) turned -90", output);
        // Putting the player at the origin with no rotation moves its arrow and changes its angle.
        Find("Car(Clone)").transform.position = new Vector3(0, 0, 0);
        Find("Car(Clone)").transform.rotation = Quaternion.Euler(0, 0, 0);
        Assert.Contains("draw meArrow at (867.5, 82.5, 15, 15) turned -180", Output("show"));
    }

    [Fact]
    public void AShadowLabelCopiesItsParentLabel()
    {
        Load("game");
        // The reward panel is switched on so the labels under it can be found by name.
        Get<RaceRanking>("GameController").RewardPanel.SetActive(true);
        Get<Text>("RewardLabel").text = "Rank 2 = 400";
        // One short wait lets the shadow copy its parent's new text.
        Run("wait 0.02");
        Assert.Equal("Rank 2 = 400", Label("RewardShadow"));
    }

    [Fact]
    public void ASpawnSpotIsFreeOnlyWhileNothingIsInside()
    {
        Load("game");
        // PlayerSpawn is free only while nothing is inside its trigger.
        Run("enter Bot1 PlayerSpawn");
        Assert.False(Get<EmptySpace>("PlayerSpawn").CanSpawn);
        Run("exit Bot1 PlayerSpawn");
        Assert.True(Get<EmptySpace>("PlayerSpawn").CanSpawn);
    }

    [Fact]
    public void TheRaceTimerCountsGameSecondsAndTimeZeroResetsIt()
    {
        Load("game");
        Run("wait 1");
        // One second of game time, allowing one frame's step either way.
        Assert.InRange(Get<WayPointChecker>("WayPoints").timer, 0.99f, 1.03f);
        // TimeZero resets the timer and the pause stops time, so the one second waited adds only a
        // frame or so.
        Run("click WayPoints TimeZero", "click GameController Pause", "wait 1");
        Assert.InRange(Get<WayPointChecker>("WayPoints").timer, 0.01f, 0.03f);
    }
}
