/*
 * Drives races on track level 0 through the Player's text commands (wait, axis, tilt, touch,
 * click, trigger). It checks what the car, computer car, boost, coin, pause, camera and rider
 * scripts put into their wheel colliders, prefs and transforms. Tests that need motion wait past
 * the start lights at about five seconds, then change one input or value and wait a short step so
 * that the scripts' updates run. Wheel rpm is set directly to stand for the car's speed.
 */
using UnityEngine;
using Xunit;

public class DrivingTests
{
    // A PC, where the axes drive the car.
    static (Player, CarScript) Racing()
    {
        // WindowsPlayer makes the axis commands drive; tests that use new Player() get Android's
        // tilt and touch controls instead.
        var player = new Player(RuntimePlatform.WindowsPlayer);
        player.Load("0");
        // Five seconds take the race past the start lights, before which the car is held on its
        // brakes.
        player.Run("wait 5");
        return (player, Game.Script<CarScript>("Car0"));
    }

    [Fact]
    public void CarIsHeldOnItsBrakesUnderTheLights()
    {
        var player = new Player(RuntimePlatform.WindowsPlayer);
        player.Load("0");
        player.Run("axis Vertical 1");
        // Two seconds is still inside the start countdown, so full throttle gives brake torque and
        // no drive.
        player.Run("wait 2");
        var car = Game.Script<CarScript>("Car0");
        Assert.Equal(150f, car.WheelColliderRR.brakeTorque);
        Assert.Equal(0f, car.WheelColliderRR.motorTorque);
    }

    [Fact]
    public void GasGivesTorqueForwardsAndTheWheelSteersWithFrontGripAsSet()
    {
        var (player, car) = Racing();
        // Before any steering, the front wheels' sideways stiffness is 1.25 times the 0.015 that
        // it drops back to once the wheels are turned, as the last assert checks.
        Assert.Equal(0.015f * 1.25f, car.WheelColliderFL.sidewaysFriction.stiffness, 5);
        player.Run("axis Vertical 1");
        player.Run("axis Horizontal -1");
        player.Run("wait 0.1");
        // Motor torque reaches the front wheels as well as the rear, 65 at full throttle, and full
        // left on the axis gives a 17.5 degree steer as a negative angle.
        Assert.Equal(65f, car.WheelColliderRL.motorTorque);
        Assert.Equal(65f, car.WheelColliderFR.motorTorque);
        Assert.Equal(-17.5f, car.WheelColliderFR.steerAngle);
        Assert.True(car.Left);
        Assert.Equal(0.015f, car.WheelColliderFL.sidewaysFriction.stiffness, 5);
    }

    [Theory]
    [InlineData(-50f, -65f)]
    [InlineData(-200f, 0f)]
    public void ReverseIsLimitedInSpeed(float rpm, float torque)
    {
        // Reversing at -50 rpm gets the full -65 torque, but at -200 rpm the torque is cut to
        // zero, and neither case brakes.
        var (player, car) = Racing();
        car.WheelColliderRL.rpm = rpm;
        player.Run("axis Vertical -1");
        player.Run("wait 0.1");
        Assert.Equal(torque, car.WheelColliderRR.motorTorque);
        Assert.Equal(0f, car.WheelColliderRR.brakeTorque);
    }

    [Fact]
    public void InputAgainstTheMotionBrakes()
    {
        var (player, car) = Racing();
        // A positive rpm means rolling forwards, so a reverse input brakes here instead of
        // driving.
        car.WheelColliderRL.rpm = 100;
        player.Run("axis Vertical -1");
        player.Run("wait 0.1");
        Assert.Equal(150f, car.WheelColliderRL.brakeTorque);
        Assert.Equal(0f, car.WheelColliderRL.motorTorque);
    }

    [Fact]
    public void OnAndroidTheTiltSteersAndTheTouchPedalsDrive()
    {
        var player = Game.At("0");
        player.Run("wait 5");
        var car = Game.Script<CarScript>("Car0");
        // Tilt 0.5 gives a 17.5 degree steer. The touch near the bottom right corner is the gas
        // pedal and the one near the bottom left drives in reverse, since the car is at rest.
        player.Run("tilt 0.5");
        player.Run("touch 0.9 0.9");
        player.Run("wait 0.1");
        Assert.Equal(17.5f, car.WheelColliderFL.steerAngle, 3);
        Assert.Equal(65f, car.WheelColliderRL.motorTorque);
        player.Run("release");
        player.Run("touch 0.1 0.9");
        player.Run("wait 0.1");
        Assert.Equal(-65f, car.WheelColliderRL.motorTorque);
        Assert.DoesNotContain("Wheel512x512", player.Run("screen"));
    }

    [Fact]
    public void OnAndroidInWheelModeTheWheelIsDrawnAndAFingerOnItSteersThatWay()
    {
        // SteeringModeType.Wheel in the Steering pref switches Android to the drawn wheel. A touch
        // at 10% of the width steers left and one at 25% steers right, so the wheel's centre lies
        // between them.
        var player = Game.At("0", ("Steering", SteeringModeType.Wheel));
        player.Run("wait 5");
        Assert.Contains("texture Wheel512x512", player.Run("screen"));
        var car = Game.Script<CarScript>("Car0");
        player.Run("touch 0.1 0.5");
        player.Run("wait 0.1");
        Assert.True(car.WheelColliderFL.steerAngle < 0);
        player.Run("touch 0.25 0.5");
        player.Run("wait 0.1");
        Assert.True(car.WheelColliderFR.steerAngle > 0);
    }

    [Fact]
    public void PassedWaypointsSetTheNextWaypointAndItsDistance()
    {
        var (player, car) = Racing();
        // Passing Waypoints/61 wraps the next index to 0, and passing 0 makes 1 the next, so the
        // distance is then measured from the car to waypoint 1. NextWaypointIndex is static, so it
        // is shared by all cars.
        player.Run("trigger Car0 Waypoints/61");
        Assert.Equal(0, CarScript.NextWaypointIndex);
        player.Run("trigger Car0 Waypoints/0");
        player.Run("wait 0.1");
        Assert.Equal(1, CarScript.NextWaypointIndex);
        Assert.Equal((WaypointsScript.ListOfWaypoints[1].position - car.transform.position).magnitude, car.DistanceToTheNextWaypoint, 3);
    }
}

public class BoostTests
{
    [Fact]
    public void BoostMultipliesTheTorqueWhileTheBarLasts()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 5");
        var car = Game.Script<CarScript>("Car0");
        var touch = Game.Script<TouchInputScript>("TouchInput");
        // Holding the boost button for one second leaves about 0.1 of the bar. After the finger
        // moves to the gas pedal and two more seconds pass, the bar is empty, the touch no longer
        // counts as boost and the torque is back to 65.
        player.Run("touch 0.9 0.65");
        player.Run("wait 1");
        Assert.True(touch.BoostButtonTouched);
        Assert.Equal(65f * 1.1f, car.WheelColliderRL.motorTorque, 3);
        Assert.InRange(touch.BoostBarAmount, 0.09f, 0.11f);
        Assert.Contains("texture BoostBarFull (712, 2", player.Run("screen"));
        player.Run("touch 0.9 0.9");
        player.Run("wait 2");
        Assert.False(touch.BoostLeft);
        Assert.False(touch.BoostButtonTouched);
        Assert.Equal(65f, car.WheelColliderRL.motorTorque);
    }

    [Fact]
    public void BarIsRefilledBySixthEveryFortyFiveSeconds()
    {
        // The bar starts at a sixth and gains another sixth once 45 seconds have passed since the
        // level loaded, between 44.9 and 45.1.
        var player = Game.Race(0, 1);
        var touch = Game.Script<TouchInputScript>("TouchInput");
        player.Run("wait 44.9");
        Assert.Equal(1 / 6f, touch.BoostBarAmount, 4);
        player.Run("wait 0.2");
        Assert.Equal(2 / 6f, touch.BoostBarAmount, 4);
    }
}

public class CoinTests
{
    [Fact]
    public void CoinAppearsFiveWaypointsAheadWrappingAndIsPickedUpOnce()
    {
        var player = Game.Race(0, 1);
        player.Run("wait 5");
        // Passing Waypoints/58 makes 59 the next. Five on from 59 wraps past 61 to Waypoints/2,
        // where the coin appears once 45.1 seconds (5 + 40.1) have passed, together with the
        // refill that lifts the bar to 2/6.
        player.Run("trigger Car0 Waypoints/58");
        var coin = GameObject.Find("CoinBoost");
        var touch = Game.Script<TouchInputScript>("TouchInput");
        Assert.False(coin.renderer.enabled);
        player.Run("wait 40.1");
        Assert.True(coin.renderer.enabled);
        Assert.Equal(GameObject.Find("Waypoints/2").transform.position, coin.transform.position);
        // The pickup adds a sixth (2/6 to 3/6), plays the sound once and hides the coin; a second
        // trigger on the hidden coin changes nothing.
        player.Run("trigger Car0 CoinBoost");
        Assert.Equal(3 / 6f, touch.BoostBarAmount, 4);
        Assert.Equal(1, Game.Script<CoinBoostScript>("CoinBoost").CoinPickupAudioSource.PlayCount);
        Assert.False(coin.renderer.enabled);
        player.Run("trigger Car0 CoinBoost");
        Assert.Equal(3 / 6f, touch.BoostBarAmount, 4);
    }

    [Fact]
    public void CoinFillsTheBarAtMostAndIsSilentWithoutSoundEffects()
    {
        var player = Game.Race(0, 1, 0, ("SFX", 0));
        player.Run("wait 45.1");
        var touch = Game.Script<TouchInputScript>("TouchInput");
        // The bar is set just below full, so a sixth more would pass 1; it is capped at 1, and SFX
        // 0 keeps the pickup sound from playing.
        touch.BoostBarAmount = 0.95f;
        player.Run("trigger Car0 CoinBoost");
        Assert.Equal(1f, touch.BoostBarAmount);
        Assert.Equal(0, Game.Script<CoinBoostScript>("CoinBoost").CoinPickupAudioSource.PlayCount);
    }
}

public class PauseAndBackTests
{
    [Fact]
    public void PauseStopsGameTimeUntilPressedAgain()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 6");
        // The pause button sits at 0.95 0.08 in the top right, and timeScale 0 stops the race
        // timer as well.
        player.Run("click 0.95 0.08");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("texture GamePaused", player.Run("screen"));
        float raceTime = Game.Manager.RaceTimeForCar;
        player.Run("wait 2");
        Assert.Equal(raceTime, Game.Manager.RaceTimeForCar);
        player.Run("click 0.95 0.08");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("GamePaused", player.Run("screen"));
    }

    [Fact]
    public void BackShowsTheInterstitialAndLoadsSelectRaceType()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 6");
        // With the game paused, 0.87 0.08 is the back button. It shows the interstitial, restores
        // timeScale to 1 before leaving and counts the ad in the static
        // MainScript.InterstitialCounter.
        player.Run("click 0.95 0.08");
        var output = player.Run("click 0.87 0.08");
        Assert.Contains("AdMob displayInterstital", output);
        Assert.Contains("level loaded: SelectRaceType", output);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, MainScript.InterstitialCounter);
    }

    [Fact]
    public void NoPauseOnceResultsAreBeingLoaded()
    {
        var player = Game.Race(0, 1);
        player.Run("wait 5");
        // One crossing of the LapTimeManager line and two full laps end this time trial, and once
        // the results are loading the pause button no longer pauses.
        player.Run("trigger Car0 LapTimeManager");
        Game.Lap(player, "Car0", 1);
        Game.Lap(player, "Car0", 1);
        player.Run("click 0.95 0.08");
        Assert.NotEqual(0f, Time.timeScale);
    }
}

public class ComputerCarTests
{
    [Fact]
    public void ComputerCarWaitsUnderTheLightsThenDrivesTowardsItsAgent()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 1");
        var car = Game.Script<CarAIScript>("CarAI1");
        // Under the lights the computer car brakes with 50 and has no torque. After them, an agent
        // placed 10 units to its right makes it drive with 65 torque and turn its front wheels 35
        // degrees right.
        Assert.Equal(50f, car.WheelColliderFL.brakeTorque);
        Assert.Equal(0f, car.WheelColliderRL.motorTorque);
        player.Run("wait 4");
        car.NavMeshAgentForCarAI.transform.position = car.transform.position + car.transform.right * 10;
        player.Run("wait 0.1");
        Assert.Equal(0f, car.WheelColliderFL.brakeTorque);
        Assert.Equal(65f, car.WheelColliderRL.motorTorque);
        Assert.Equal(35f, car.WheelColliderFL.steerAngle, 2);
    }

    [Fact]
    public void AgentHeadsForTheWaypointAfterTheOneItPassedWithItsOffset()
    {
        var player = Game.Race(0, 0);
        player.Run("wait 5");
        // The agent passing Waypoints/3 targets waypoint 4, at that waypoint's position shifted
        // along its forward axis by RandomPoikkeamaHorizontal, which is either -2 or 2.
        player.Run("trigger CarAI1/NavMeshAgent Waypoints/3");
        player.Run("wait 0.1");
        var agent = Game.Script<NavMeshAgentForCarAIScript>("CarAI1/NavMeshAgent");
        var target = WaypointsScript.ListOfWaypoints[4];
        Assert.Equal(4, agent.TargetWaypointIndex);
        Assert.Equal(target.position + target.forward * agent.RandomPoikkeamaHorizontal, agent.NavMesh.destination);
        Assert.Contains(agent.RandomPoikkeamaHorizontal, new[] { -2, 2 });
    }

    [Fact]
    public void CarWithNoNewWaypointForFiveSecondsIsPutBackOnItsNextWaypoint()
    {
        var player = Game.Race(0, 0);
        // No waypoint is passed on the grid, so between 9.4 and 9.6 seconds the car is moved to
        // within 1.9 to 4.5 units of waypoint 0, at that waypoint's height, with its velocity
        // cleared.
        player.Run("wait 9.4");
        var car = Game.Script<CarAIScript>("CarAI1");
        var grid = car.transform.position;
        player.Run("wait 0.2");
        var next = WaypointsScript.ListOfWaypoints[0].position;
        Assert.NotEqual(grid, car.transform.position);
        Assert.Equal(next.y, car.transform.position.y, 3);
        Assert.InRange((car.transform.position - next).magnitude, 1.9f, 4.5f);
        Assert.Equal(Vector3.zero, car.rigidbody.velocity);
    }
}

public class CameraAndRiderTests
{
    [Fact]
    public void CameraFollowsBehindTheCarLookingAtIt()
    {
        // With car 1 chosen, after three seconds the camera sits 4.5 units along x and 2 units
        // above the car and looks at it to within about 18 degrees (cos 18° ≈ 0.95).
        var player = Game.Race(0, 0, 1);
        player.Run("wait 3");
        var camera = GameObject.Find("Main Camera").transform;
        var car = GameObject.Find("Car1").transform;
        Assert.Equal(car.position.x + 4.5f, camera.position.x, 1);
        Assert.Equal(car.position.z, camera.position.z, 1);
        Assert.Equal(car.position.y + 2, camera.position.y, 1);
        Assert.True(Vector3.Dot(camera.forward, (car.position - camera.position).normalized) > 0.95f);
    }

    [Fact]
    public void RiderAnimationFollowsTheStateAndSpeed()
    {
        var player = Game.Race(0, 0);
        var rider = GameObject.Find("Car0/Rider");
        player.Run("wait 1");
        // Idle-b plays under the lights and again at a low forward rpm of 5, while 100 rpm gives
        // drive-nitro and -10 gives backwards.
        Assert.Equal("Idle-b", rider.animation.Playing);
        player.Run("wait 4");
        Game.Script<CarScript>("Car0").WheelColliderRL.rpm = 100;
        player.Run("wait 0.1");
        Assert.Equal("drive-nitro", rider.animation.Playing);
        Game.Script<CarScript>("Car0").WheelColliderRL.rpm = -10;
        player.Run("wait 0.1");
        Assert.Equal("backwards", rider.animation.Playing);
        Game.Script<CarScript>("Car0").WheelColliderRL.rpm = 5;
        player.Run("wait 0.1");
        Assert.Equal("Idle-b", rider.animation.Playing);
    }

    [Fact]
    public void RidersTurnWithTheirCarsAndLeanIntoTurns()
    {
        var player = Game.Race(0, 0);
        // With tilt set before the start, after five seconds the player's rider faces yaw 90 and
        // leans 30 degrees on z. The computer car, driving at 200 rpm towards an agent on its
        // left, leans the other way, with z between 300 and 359.
        player.Run("tilt 0.5");
        player.Run("wait 5");
        var rider = GameObject.Find("Car0/Rider").transform;
        Assert.Equal(90f, rider.eulerAngles.y, 1);
        Assert.Equal(30f, rider.eulerAngles.z, 1);
        var computer = Game.Script<CarAIScript>("CarAI1");
        computer.WheelColliderFL.rpm = 200;
        computer.NavMeshAgentForCarAI.transform.position = computer.transform.position - computer.transform.right * 10;
        player.Run("wait 3");
        Assert.Equal("drive-nitro", GameObject.Find("CarAI1/Rider").animation.Playing);
        Assert.InRange(GameObject.Find("CarAI1/Rider").transform.eulerAngles.z, 300f, 359f);
    }
}
