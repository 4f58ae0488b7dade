/*
 * Builds scene objects, sends trigger messages by name and advances the host to test trigger
 * zones, saved placements, a walking crowd and several controllers. Enter makes a tagged collider
 * under a separate root, which is how zones receive cars and players. ZoneTests covers zones,
 * placements and the crowd; ControlTests covers stick and platform movement, a restart trigger,
 * colour and texture animation and a logged angle.
 */
using CustomJoystick;
using UnityEngine;
using UnityStandardAssets.Copy._2D;
using Xunit;

public class ZoneTests : SceneTest
{
    /// <summary>
    /// Creates a collider named Body under a root object (Car by default) and tags the collider
    /// itself, not the root.
    /// </summary>
    static Collider Enter(string tag, string root = "Car")
    {
        var body = Add<BoxCollider>("Body", Obj(root).transform);
        body.tag = tag;
        return body;
    }

    /// <summary>
    /// The zone changes nothing while the rule's cankdCamera is false. Once allowed, a staying car
    /// sets camera index 1, shows only view 1 and hides the rain. Leaving sets index 0, shows view
    /// 0 and brings the rain back.
    /// </summary>
    [Fact]
    public void TheCameraZoneSwitchesToViewOneAndRainOffWhileTheCarIsInside()
    {
        var rule = Add<CarParkGameRule>("Rule");
        rule.cameraViews = new[] { Obj("View0"), Obj("View1") };
        rule.nowcar = Add<CarControl>("Car");
        var zone = Add<KDCamera>("Zone");
        zone.rain = Obj("Rain");
        var car = Enter("Untagged");
        rule.cankdCamera = false;
        zone.SendMessage("OnTriggerStay", car);
        Assert.True(zone.rain.activeSelf);
        rule.cankdCamera = true;
        zone.SendMessage("OnTriggerStay", car);
        Assert.Equal(1, rule.nowCameraIndex);
        Assert.True(rule.cameraViews[1].activeSelf && !rule.cameraViews[0].activeSelf);
        Assert.False(zone.rain.activeSelf);
        zone.SendMessage("OnTriggerExit", car);
        Assert.Equal(0, rule.nowCameraIndex);
        Assert.True(rule.cameraViews[0].activeSelf && zone.rain.activeSelf);
    }

    /// <summary>
    /// Only a Player-tagged collider shows the arrow. With the exit at (-5, 2, 0), one frame later
    /// the arrow faces straight left, so the 2 of height difference is left out of its heading.
    /// Leaving hides the arrow and the exit and sets hasShowTip.
    /// </summary>
    [Fact]
    public void TheArrowShowsInsideTheZoneAndTurnsToTheExit()
    {
        var zone = Add<ArrowTriger>("Zone");
        zone.arrow = Obj("Arrow", null, typeof(Arrow));
        zone.exit = Obj("Exit");
        zone.exit.transform.position = new Vector3(-5, 2, 0);
        zone.arrow.SetActive(false);
        zone.SendMessage("OnTriggerEnter", Enter("Untagged"));
        Assert.False(zone.arrow.activeSelf);
        var player = Enter("Player");
        zone.SendMessage("OnTriggerEnter", player);
        Assert.True(zone.arrow.activeSelf);
        zone.ChangeTargetToExit();
        Assert.True(zone.exit.activeSelf);
        Host.Frame();
        Near(Vector3.left, zone.arrow.transform.forward);
        zone.SendMessage("OnTriggerExit", player);
        Assert.False(zone.arrow.activeSelf || zone.exit.activeSelf);
        Assert.True(zone.hasShowTip);
    }

    /// <summary>
    /// Both colliders enter, but only the Player-tagged one posts OutSide, so the listener hears
    /// exactly one message.
    /// </summary>
    [Fact]
    public void ThePlayerLeavingTheMapIsPosted()
    {
        var listener = Add<Listener>("Listener");
        NotificationCenter.DefaultCenter.AddObserver(listener, "OutSide");
        var zone = Add<OutSideTriger>("Edge");
        zone.SendMessage("OnTriggerEnter", Enter("Untagged"));
        zone.SendMessage("OnTriggerEnter", Enter("Player"));
        Assert.Equal(1, listener.heard);
    }

    /// <summary>
    /// The ground box has its default unit size, so its top is at 9. With the cube at (3, 10, 0)
    /// over the ground, the saved car spot is (3, 11, 0); at (5, 10, 0) no ground is below and the
    /// cube's position is saved as it is. Load restores the saved places and hides the cube. Zeroed
    /// end and heap positions hide those objects, and a second Load keeps the heap hidden.
    /// </summary>
    [Fact]
    public void PlacementsAreSavedAndLoadedAndAZeroHidesThePlace()
    {
        var start = Obj("StartFinalPointLoad");
        var end = Obj("EndFinalPointLoad");
        var cube = Obj("CarPositionCube");
        var heap = Add<StartPointStockHeap>("Heap");
        var ground = Add<BoxCollider>("Ground");
        ground.transform.position = new Vector3(3, 8.5f, 0);
        start.transform.localPosition = new Vector3(1, 0, 0);
        end.transform.localPosition = new Vector3(2, 0, 0);
        end.transform.localEulerAngles = new Vector3(0, 90, 0);
        cube.transform.position = new Vector3(3, 10, 0);
        heap.transform.position = new Vector3(0, 0, 4);
        var places = Add<ManyPos>("Places");
        places.Save();
        Near(new Vector3(3, 11, 0), places.carPos);
        start.transform.localPosition = end.transform.localPosition = cube.transform.position = heap.transform.position = Vector3.one;
        places.Load();
        Near(new Vector3(1, 0, 0), start.transform.localPosition);
        Near(new Vector3(0, 90, 0), end.transform.localEulerAngles);
        Near(new Vector3(3, 11, 0), cube.transform.position);
        Assert.False(cube.activeSelf);
        Near(new Vector3(0, 0, 4), heap.transform.position);
        cube.transform.position = new Vector3(5, 10, 0);
        places.Save();
        Near(new Vector3(5, 10, 0), places.carPos);
        places.endParkPos = places.startPointStockHeapPos = Vector3.zero;
        places.Load();
        Assert.False(end.activeSelf || heap.gameObject.activeSelf);
        places.Load();
        Assert.False(heap.gameObject.activeSelf);
    }

    /// <summary>
    /// The unit ground box centred at 1.5 has its top at 2. Heights below 1 above it are raised, so
    /// y 0 becomes 3; heights over 3 above it are lowered, so y 7 becomes 5; y 4 lies between and
    /// stays. At x 9 no ground lies below, so the point is returned unchanged.
    /// </summary>
    [Fact]
    public void TargetPositionsStayBetweenTheHeightsAboveTheGround()
    {
        Add<BoxCollider>("Ground").transform.position = new Vector3(0, 1.5f, 0);
        Near(new Vector3(0, 3, 0), ManyPos.GetTargetPosition(new Vector3(0, 0, 0), 1, 3, 10));
        Near(new Vector3(0, 5, 0), ManyPos.GetTargetPosition(new Vector3(0, 7, 0), 1, 3, 10));
        Near(new Vector3(0, 4, 0), ManyPos.GetTargetPosition(new Vector3(0, 4, 0), 1, 3, 10));
        Near(new Vector3(9, 0, 0), ManyPos.GetTargetPosition(new Vector3(9, 0, 0), 1, 3, 10));
    }

    /// <summary>
    /// A new dancer is in the dance state, part way through. WalkToTarget puts it on the first
    /// point at the origin. By 2.5 seconds it heads for point 2 in the UphillWalk state, standing
    /// above the ground. After the last point it is deactivated with walkToTarget cleared. The
    /// dancer placed at (2, 0, 4) starts with nowPoint 1.
    /// </summary>
    [Fact]
    public void TheCrowdDancesThenWalksThePointsClimbsAndLeaves()
    {
        var dancer = Obj("Dancer", null, typeof(Animator), typeof(DancePeople)).GetComponent<DancePeople>();
        dancer.transform.position = new Vector3(-1, 5, 0);
        Host.Frame();
        var state = dancer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        Assert.True(state.IsName("dance"));
        Assert.InRange(state.normalizedTime, 0f, 0.9f);
        Add<BoxCollider>("Ground").transform.position = new Vector3(0, -0.5f, 0);
        var points = new[] { Obj("P0").transform, Obj("P1").transform, Obj("P2").transform };
        points[1].position = new Vector3(0, 0, 2);
        points[2].position = new Vector3(0, 0, 4);
        dancer.WalkToTarget(points);
        Near(Vector3.zero, dancer.transform.position);
        Host.Run(2.5f);
        Assert.Equal(2, dancer.nowPoint);
        Assert.True(dancer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("UphillWalk"));
        Assert.True(dancer.transform.position.y > 0.1f);
        Host.Run(2f);
        Assert.False(dancer.gameObject.activeSelf || dancer.walkToTarget);
        var late = Obj("Late", null, typeof(Animator), typeof(DancePeople)).GetComponent<DancePeople>();
        late.transform.position = new Vector3(2, 0, 4);
        late.WalkToTarget(points);
        Assert.Equal(1, late.nowPoint);
    }
}

/// <summary>
/// Checks controllers against axes and buttons set through the host, plus a restart trigger, a
/// cycling door colour, a scrolling belt texture and a logged angle.
/// </summary>
public class ControlTests : SceneTest
{
    /// <summary>
    /// Adds a MainCamera-tagged camera at the given pitch and yaw.
    /// </summary>
    static Transform Camera(float pitch, float yaw)
    {
        var camera = Add<UnityEngine.Camera>("Camera");
        camera.tag = "MainCamera";
        camera.transform.eulerAngles = new Vector3(pitch, yaw, 0);
        return camera.transform;
    }

    /// <summary>
    /// Camera yaw 90 turns forward input into +x: 0.1 seconds moves the player 0.1 along x and
    /// turns it to face right. It also drops 0.981, that is 9.81 per second over the frame. The
    /// 45-degree pitch adds no vertical movement.
    /// </summary>
    [Fact]
    public void TheThirdPersonStickMovesAlongTheCameraAndFalls()
    {
        Camera(45, 90);
        var player = Add<ThidPersonExampleController>("Player");
        Host.SetAxis("Vertical", 1);
        Host.Frame(0.1f);
        Near(new Vector3(0.1f, -0.981f, 0), player.transform.position);
        Near(Vector3.right, player.transform.forward);
    }

    /// <summary>
    /// Input (0.9, -0.3) is mostly sideways and snaps to pure +x, giving 0.5 in 0.5 seconds. A
    /// 0.001 input moves nothing.
    /// </summary>
    [Fact]
    public void TheFourWayStickSnapsToTheNearestWay()
    {
        Camera(0, 0);
        var player = Add<FourWayController>("Player");
        Host.SetAxis("Horizontal", 0.9f);
        Host.SetAxis("Vertical", -0.3f);
        Host.Frame(0.5f);
        Near(new Vector3(0.5f, 0, 0), player.transform.position);
        Host.SetAxis("Horizontal", 0.001f);
        Host.SetAxis("Vertical", 0);
        Host.Frame(0.5f);
        Near(new Vector3(0.5f, 0, 0), player.transform.position);
    }

    /// <summary>
    /// Input of -0.5 gives x velocity -5 and flips localScale.x to -1 in the first frame. The press
    /// shows up as y velocity 8 one frame later, and after velocity is cleared the next frame adds
    /// no second jump.
    /// </summary>
    [Fact]
    public void ThePlatformerRunsFacesItsWayAndJumpsOncePerPress()
    {
        var player = Add<Platformer2DUserControl>("Player");
        var body = player.GetComponent<Rigidbody2D>();
        Host.SetAxis("Horizontal", -0.5f);
        Host.PressButton("Jump");
        Host.Frame(0.02f);
        Assert.Equal(-5f, body.velocity.x);
        Assert.Equal(-1f, player.transform.localScale.x);
        Host.Frame(0.02f);
        Assert.Equal(8f, body.velocity.y);
        body.velocity = Vector2.zero;
        Host.Frame(0.02f);
        Assert.Equal(0f, body.velocity.y);
    }

    /// <summary>
    /// The rock leaves the edge in place. The Player-tagged collider destroys it and reloads Level,
    /// which builds a new Restarter, while the Other level's builder never runs.
    /// </summary>
    [Fact]
    public void ThePlayerFallingOutRestartsTheLevel()
    {
        int built = 0;
        Host.AddLevel("Level", () => Add<Restarter>("Edge"));
        Host.AddLevel("Other", () => built++);
        Application.LoadLevel("Level");
        var edge = Object.FindObjectOfType<Restarter>();
        edge.SendMessage("OnTriggerEnter2D", Add<Collider2D>("Rock"));
        Assert.False(edge == null);
        var player = Add<Collider2D>("Player");
        player.tag = "Player";
        edge.SendMessage("OnTriggerEnter2D", player);
        Assert.True(edge == null);
        Assert.NotNull(Object.FindObjectOfType<Restarter>());
        Assert.Equal(0, built);
    }

    /// <summary>
    /// The door goes red, green, yellow and back to red at half strength, one step per 0.3 seconds
    /// of 0.01-second frames. Comparing the ToString text, which rounds, keeps tiny float
    /// differences from failing the check.
    /// </summary>
    [Fact]
    public void TheDoorCyclesRedGreenYellow()
    {
        var door = Obj("Door", null, typeof(MeshRenderer), typeof(ColorDoor));
        Host.Frame(0.01f);
        var material = door.GetComponent<Renderer>().material;
        Color[] cycle = { Color.red * 0.5f, Color.green * 0.5f, Color.yellow * 0.5f, Color.red * 0.5f };
        foreach (var colour in cycle)
        {
            Host.Run(0.3f, 0.01f);
            Assert.Equal(colour.ToString(), material.color.ToString());
        }
    }

    /// <summary>
    /// The offset moves by speed times time and wraps by whole units. x goes from 0.5 to 0.6 after
    /// 1 second and 0.75 after 2.5. y reaches -0.4, then -1.0 wraps to 0; at 0.5 per second for 2
    /// seconds it reaches 1, which wraps to 0. Disabling puts back the starting (0.5, 0).
    /// </summary>
    [Fact]
    public void TheBeltScrollsWrapsAndIsPutBackWhenDisabled()
    {
        var belt = Add<Test>("Belt");
        belt.aa = new Material { mainTextureOffset = new Vector2(0.5f, 0) };
        belt.beltOffsetMoveSpeed = new Vector2(0.1f, -0.4f);
        Host.Run(1f, 0.1f);
        Assert.Equal(new Vector2(0.6f, -0.4f), belt.aa.mainTextureOffset);
        Host.Run(1.5f, 0.1f);
        Assert.Equal(new Vector2(0.75f, 0), belt.aa.mainTextureOffset);
        belt.beltOffsetMoveSpeed = new Vector2(0, 0.5f);
        Host.Run(2f, 0.1f);
        Assert.Equal(0f, belt.aa.mainTextureOffset.y, 3);
        belt.enabled = false;
        Assert.Equal(new Vector2(0.5f, 0), belt.aa.mainTextureOffset);
    }

    /// <summary>
    /// The other transform faces yaw 270, a quarter turn from the test object's default forward, so
    /// the logged angle is 90. Parsing with the invariant culture reads the logged decimal point
    /// whatever the machine's locale.
    /// </summary>
    [Fact]
    public void TheAngleBetweenTheForwardsIsLogged()
    {
        var other = Obj("Other").transform;
        other.eulerAngles = new Vector3(0, 270, 0);
        var test = Add<Test02>("Angle");
        test.obj = other;
        Near(90f, float.Parse(Log(() => Host.Frame()), System.Globalization.CultureInfo.InvariantCulture));
    }
}
