/*
 * Drives gameplay levels through a Host that builds scenes and steps frames, and checks parking,
 * the conveyor, the missions, the dump truck and the automatic stop. ConveyorLevel builds one
 * scene per test instance inside Host.Build and runs one frame, so each subclass test begins from
 * a started level. Hold then sends the parking cubes the trigger messages physics would send.
 * Mission tests pass control along rule.missions, where only the running mission's completion
 * starts the next. Collisions and triggers are sent with SendMessage, so each test controls which
 * collider touches what and when.
 */
using System.Linq;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Hears the notifications that the level's scripts post.</summary>
public class Listener : MonoBehaviour
{
    /// <summary>
    /// Counts calls of either handler below. The dump truck test registers it for
    /// DumpTruckUnloadMissionOver and expects exactly one call after the unload, so a second post
    /// would show as 2.
    /// </summary>
    public int heard;
    void OutSide() { heard++; }
    void DumpTruckUnloadMissionOver() { heard++; }
}

/// <summary>A conveyor level: a truck, a parking point that starts the conveyor, and two missions.</summary>
public class ConveyorLevel : SceneTest
{
    /// <summary>
    /// Handles to the scene parts the tests reach into. They are assigned inside the Host.Build
    /// callback, so they are set only once the constructor has run it.
    /// </summary>
    protected CarParkGameRule rule;
    protected TrueParkingPoint point;
    protected TransmissionControl conveyor;
    protected Transmission transmission;
    protected GetStoneArea2 stones;
    protected GoodTriger cargo;
    protected BoxCollider carTrigger;

    /// <summary>
    /// With conveyorLast set, the conveyor object itself becomes the transmission mission's object,
    /// and that mission moves to second place after the stone mission. Otherwise a separate Belt
    /// object is used and the transmission mission runs first.
    /// </summary>
    protected ConveyorLevel(bool conveyorLast = false)
    {
        Host.Build(() =>
        {
            rule = Add<CarParkGameRule>("Rule");
            rule.maincam = Add<Camera>("MainCamera");
            var truck = Obj("Truck", null, typeof(Rigidbody), typeof(CarControl));
            rule.userCar = rule.nowcar = truck.GetComponent<CarControl>();
            carTrigger = Add<BoxCollider>("Trigger", truck.transform);
            // The cubes react only to a collider with this tag. The parking test shows that an
            // untagged Wheel collider leaves hitObject null.
            carTrigger.tag = "TriggerPatking";
            cargo = Add<GoodTriger>("GoodTriger", truck.transform);
            // Seven cargo goods start inactive. The conveyor test expects all of them active again
            // once unloading ends.
            cargo.goods = Enumerable.Range(0, 7).Select(i => Obj("Good" + i, cargo.transform, typeof(BoxCollider), typeof(Rigidbody))).ToArray();
            foreach (var good in cargo.goods) good.SetActive(false);
            point = Add<TrueParkingPoint>("ParkingPoint");
            point.isActive = true;
            point.cube01 = Obj("Cube01", point.transform, typeof(MeshRenderer), typeof(StopCube)).GetComponent<StopCube>();
            point.cube02 = Obj("Cube02", point.transform, typeof(MeshRenderer), typeof(StopCube)).GetComponent<StopCube>();
            conveyor = Add<TransmissionControl>("Conveyor");
            conveyor.transmissionCamera = Obj("ConveyorCamera");
            // Goods on the belt carry the name Moving until they leave it, when the test expects
            // the name Good.
            conveyor.belt = new Material();
            conveyor.goodsName = "Moving";
            // Goods appear near this start point at z 5 and travel toward the drop target at z -3,
            // which is why the conveyor test bounds positions by those two values.
            Obj("StartPoint", conveyor.transform).transform.position = new Vector3(0, 1, 5);
            Obj("DropTarget").transform.position = new Vector3(0, 1, -3);
            Obj("Fade", null, typeof(Image), typeof(FadeEffect)).GetComponent<Image>().color = Color.clear;
            transmission = Add<Transmission>("TransmissionMission");
            transmission.camera = Obj("MissionCamera");
            transmission.transmission = conveyorLast ? conveyor.gameObject : Obj("Belt");
            // Three goods are expected on the belt, one about every half second. StoneNum is also
            // the value the later conveyor's goodsCount drops to once its mission starts.
            transmission.Loadtime = 0.2f;
            transmission.StoneNum = 3;
            conveyor.m_Transmission = transmission;
            stones = Add<GetStoneArea2>("StoneMission");
            stones.stoneTrigger = Obj("StoneTrigger");
            stones.cube = Obj("StoneCube");
            rule.missions = conveyorLast ? new MissionNode[] { stones, transmission } : new MissionNode[] { transmission, stones };
        });
        // One frame lets the scene's start-up code run, so the first mission is already active
        // when a test begins.
        Host.Frame();
    }

    /// <summary>Holds the car on both cubes for that time, as the physics would report it.</summary>
    protected void Hold(float seconds)
    {
        // Exit then enter restarts each cube's contact, which the parking test shows resets time
        // to 0. Each Hold therefore measures only its own duration.
        foreach (var cube in new[] { point.cube01, point.cube02 })
        {
            cube.SendMessage("OnTriggerExit", carTrigger);
            cube.SendMessage("OnTriggerEnter", carTrigger);
        }
        // For 0.4 seconds the loop runs about 20 steps of 0.02, each advancing a frame and
        // reporting a stay on both cubes. The extra frame after the loop lets the level react to
        // the final contact time.
        for (float t = 0; t < seconds; t += 0.02f)
        {
            Host.Frame(0.02f);
            point.cube01.SendMessage("OnTriggerStay", carTrigger);
            point.cube02.SendMessage("OnTriggerStay", carTrigger);
        }
        Host.Frame(0.02f);
    }
}

public class ParkingTests : ConveyorLevel
{
    [Fact]
    public void TheCubesHideAndTimeTheirContact()
    {
        // The cube renderers are off from the start, so the stop markers are invisible.
        Assert.False(point.cube01.GetComponent<MeshRenderer>().enabled);
        // An untagged collider is ignored. The tagged trigger sets hitObject to the car's root
        // object rather than to the trigger child.
        point.cube01.SendMessage("OnTriggerEnter", Add<BoxCollider>("Wheel"));
        Assert.Null(point.cube01.hitObject);
        point.cube01.SendMessage("OnTriggerEnter", carTrigger);
        Assert.Same(rule.userCar.gameObject, point.cube01.hitObject);
        // Two stays add up to 0.04, one 0.02 frame each, and leaving the cube clears the time back
        // to 0.
        point.cube01.SendMessage("OnTriggerStay", carTrigger);
        point.cube01.SendMessage("OnTriggerStay", carTrigger);
        Near(0.04f, point.cube01.time, 0.001f);
        point.cube01.SendMessage("OnTriggerExit", carTrigger);
        Assert.Equal(0f, point.cube01.time);
    }

    [Fact]
    public void ACarOffCentreOrAskewStartsNothingUntilItIsStraight()
    {
        // An x offset of 0.5 is too far off centre, while 0.3 is close enough once the heading is
        // right.
        rule.userCar.transform.position = new Vector3(0.5f, 0, 0);
        Hold(0.4f);
        Assert.False(conveyor.inMoving);
        rule.userCar.transform.position = new Vector3(0.3f, 0, 0);
        // A yaw of 25 degrees is too askew, while 345, which is 15 degrees the other way, passes.
        rule.userCar.transform.eulerAngles = new Vector3(0, 25, 0);
        Hold(0.4f);
        Assert.False(conveyor.inMoving);
        rule.userCar.transform.eulerAngles = new Vector3(0, 345, 0);
        // A 0.2 second hold is too short even when aligned. A fresh 0.4 second hold starts the
        // conveyor, switches the parking point off and shows the conveyor camera.
        Hold(0.2f);
        Assert.False(conveyor.inMoving);
        Hold(0.4f);
        Assert.True(conveyor.inMoving && !point.isActive);
        Assert.True(conveyor.transmissionCamera.activeSelf);
    }
}

public class ConveyorTests : ConveyorLevel
{
    [Fact]
    public void ParkingRunsTheConveyorGoodByGoodThenTheNextMission()
    {
        // Before parking, the mission object is on and the next mission's trigger is still off.
        Assert.True(transmission.transmission.activeSelf);
        Assert.False(stones.stoneTrigger.activeSelf);
        Hold(0.4f);
        Assert.True(conveyor.inMoving);
        // Each half second one more good is on the belt: named Moving, between the start z of 5
        // and 8, and moving forward faster than 4. A collision exit renames it to Good.
        for (int i = 1; i <= 3; i++)
        {
            Host.Run(0.5f);
            Assert.Equal(i, conveyor.goods.Count);
            var good = conveyor.goods[i - 1];
            Assert.Equal("Moving", good.name);
            Assert.InRange(good.transform.position.z, 5f, 8f);
            Assert.True(good.GetComponent<Rigidbody>().velocity.z > 4);
            conveyor.SendMessage("OnCollisionExit", new Collision(good));
            Assert.Equal("Good", good.name);
        }
        // Within 0.3 seconds the third good has moved back toward the drop target. The car is not
        // under control while the conveyor still moves.
        Host.Run(0.3f);
        Assert.InRange(conveyor.goods[2].transform.position.z, -3f, 5f);
        Assert.False(rule.userCar.canControl && conveyor.inMoving);
        Host.Run(0.3f);
        // After 0.6 seconds the belt has stopped, its camera is off, the truck's cargo is visible
        // again, the belt goods are destroyed and control is back. The == null check relies on
        // Unity's overloaded equality for destroyed objects.
        Assert.False(conveyor.inMoving || conveyor.transmissionCamera.activeSelf);
        Assert.True(cargo.goods.All(g => g.activeSelf));
        Assert.True(conveyor.goods.All(g => g == null));
        Assert.True(rule.userCar.canControl);
        // Half a second later the transmission mission has ended and the stone mission's trigger
        // is on.
        Host.Run(0.5f);
        Assert.False(transmission.transmission.activeSelf);
        Assert.True(stones.stoneTrigger.activeSelf);
    }

    [Fact]
    public void TheMissionPlacesItsCameraFromTheSavedPose()
    {
        // The pose saved here is zeroed, then restored by SetCamera. GetExData then exports it:
        // the key ending in 2 holds the y rotation of 20, and StoneNum is exported as 3.
        transmission.camera.transform.localPosition = new Vector3(1, 2, 3);
        transmission.camera.transform.localEulerAngles = new Vector3(10, 20, 30);
        transmission.SaveCamera();
        transmission.camera.transform.localPosition = Vector3.zero;
        transmission.camera.transform.localEulerAngles = Vector3.zero;
        transmission.SetCamera();
        Near(new Vector3(1, 2, 3), transmission.camera.transform.localPosition);
        Near(new Vector3(10, 20, 30), transmission.camera.transform.localEulerAngles);
        transmission.GetExData();
        Assert.Equal(20f, transmission.exData["_copyCameraRotation2"], 3);
        Assert.Equal(3f, transmission.exData["StoneNum"]);
    }
}

/// <summary>The same level with the conveyor itself as the second mission's object.</summary>
public class LaterConveyorTests : ConveyorLevel
{
    /// <summary>
    /// Passing true builds the conveyor as the second mission's object.
    /// </summary>
    public LaterConveyorTests() : base(true) { }

    [Fact]
    public void AConveyorItsMissionTurnsOffStartsOnlyOnceTheMissionStarts()
    {
        // While the stone mission runs first, the conveyor shows its camera with a goods count of
        // 10. Completing the stone mission starts the transmission mission, which turns the camera
        // off and sets the count to its StoneNum of 3.
        Host.Run(0.2f);
        Assert.True(conveyor.transmissionCamera.activeSelf);
        Assert.Equal(10, conveyor.goodsCount);
        stones.MissionComplete();
        Host.Run(0.2f);
        Assert.False(conveyor.transmissionCamera.activeSelf);
        Assert.Equal(3, conveyor.goodsCount);
    }
}

public class MissionTests : SceneTest
{
    CarParkGameRule rule;
    GetStoneArea2 stones;
    ExplodeStone explode;
    Camera mainCamera;
    UITween controls;

    /// <summary>
    /// Builds a stone delivery mission that needs two stones, followed by an explosion mission. The
    /// big stone's copied position 4 and scale 2 are expected to be applied by the first frame.
    /// </summary>
    public MissionTests()
    {
        Host.Build(() =>
        {
            rule = Add<CarParkGameRule>("Rule");
            rule.ExplodeButton = Add<Button>("Explode");
            mainCamera = Add<Camera>("Main");
            mainCamera.tag = "MainCamera";
            stones = Add<GetStoneArea2>("Stones");
            stones.stoneNum = 2;
            stones.stoneTrigger = Obj("StoneTrigger", null, typeof(StoneTarget));
            // The trigger's StoneTarget reports deliveries back to this area.
            stones.stoneTrigger.GetComponent<StoneTarget>().area = stones;
            stones.cube = Obj("Cube");
            explode = Add<ExplodeStone>("Explode");
            explode.camera = Obj("BlastCamera");
            explode.BigStone = Obj("Stone", null, typeof(ParticleSystem));
            Obj("BigStone", explode.BigStone.transform);
            explode.copyBigStonePosition1 = 4;
            explode.copyBigStoneScale1 = explode.copyBigStoneScale2 = explode.copyBigStoneScale3 = 2;
            // The explosion hides this ControlTypes tween, and the end of the blast shows it
            // again.
            controls = Levels.MakeTween("ControlTypes", null);
            rule.missions = new MissionNode[] { stones, explode };
        });
        Host.Frame();
    }

    /// <summary>
    /// Creates a collider with the given tag, used to tell stones from other objects entering the
    /// trigger.
    /// </summary>
    static Collider Thing(string tag)
    {
        var thing = Add<BoxCollider>("Thing");
        thing.tag = tag;
        return thing;
    }

    [Fact]
    public void DeliveredStonesAreCountedAndTheLastStartsTheExplosion()
    {
        Assert.True(stones.stoneTrigger.activeSelf && stones.cube.activeSelf);
        Assert.False(explode.camera.activeSelf || rule.ExplodeButton.gameObject.activeSelf);
        Near(new Vector3(4, 0, 0), explode.BigStone.transform.localPosition);
        Near(Vector3.one * 2, explode.BigStone.transform.localScale);
        var rock = Thing("stone");
        // The untagged thing is ignored and the stone is counted. The stone is gone after a frame
        // because Unity destroys objects at frame end, so rock == null uses Unity's
        // destroyed-object equality.
        stones.stoneTrigger.SendMessage("OnTriggerEnter", Thing("Untagged"));
        stones.stoneTrigger.SendMessage("OnTriggerEnter", rock);
        Host.Frame();
        Assert.True(rock == null);
        Assert.Equal(1, stones.nowNum);
        Assert.False(explode.camera.activeSelf);
        // The second stone reaches the stoneNum of 2. The stone mission hides its trigger and
        // cube, and the explosion mission shows its camera and button, turns off the main camera
        // and hides the controls.
        stones.stoneTrigger.SendMessage("OnTriggerEnter", Thing("stone"));
        Assert.False(stones.stoneTrigger.activeSelf || stones.cube.activeSelf);
        Assert.True(explode.camera.activeSelf && rule.ExplodeButton.gameObject.activeSelf);
        Assert.False(mainCamera.gameObject.activeSelf);
        Assert.True(controls.isHide);
    }

    [Fact]
    public void TheBlastHidesTheStoneAndPutsAllBackThreeSecondsLater()
    {
        // Two Next calls bring the level to the explosion, after which a click on the button runs
        // the blast.
        stones.Next();
        stones.Next();
        string log = Log(rule.ExplodeButton.onClick.Invoke);
        // The click hides the BigStone child, plays the particles, and logs the bomb sound and a
        // vibration.
        Assert.False(explode.BigStone.transform.FindChild("BigStone").gameObject.activeSelf);
        Assert.True(explode.BigStone.GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("MasterAudio: play bomb", log);
        Assert.Contains("Handheld: vibrate", log);
        // At 2.9 seconds the stone is still shown. By 3.1 the stone, the blast camera and the
        // button are off, and the main camera and controls are back.
        Host.Run(2.9f);
        Assert.True(explode.BigStone.activeSelf);
        Host.Run(0.2f);
        Assert.False(explode.BigStone.activeSelf || explode.camera.activeSelf || rule.ExplodeButton.gameObject.activeSelf);
        Assert.True(mainCamera.gameObject.activeSelf && controls.isShow);
    }

    [Fact]
    public void OnlyTheRunningMissionCompletingStartsTheNext()
    {
        // Completing the explosion mission while the stone mission runs changes nothing.
        // Completing the stone mission starts the explosion, and completing it again leaves that
        // state as it is.
        rule.OnMissionComplete(explode);
        Assert.False(explode.camera.activeSelf);
        Assert.True(stones.stoneTrigger.activeSelf);
        stones.MissionComplete();
        Assert.True(explode.camera.activeSelf);
        stones.MissionComplete();
        Assert.True(explode.camera.activeSelf);
        // GetExData exports fields by name, giving stoneNum 2 and nowNum 0 here.
        stones.GetExData();
        Assert.Equal(2f, stones.exData["stoneNum"]);
        Assert.Equal(0f, stones.exData["nowNum"]);
        // A key added to the stone mission's data and a repeated GetExData call still leave the
        // explosion's data at 15 entries. Repeated exports therefore add no entries.
        stones.exData["old"] = 1;
        explode.GetExData();
        explode.GetExData();
        Assert.Equal(15, explode.exData.Count);
        Assert.Equal(4f, explode.exData["copyBigStonePosition1"]);
    }
}

public class DumpTruckTests : SceneTest
{
    [Fact]
    public void OpeningBacksUpTipsDrainsTheLoadDrivesOnClosesAndReports()
    {
        TruckAni truck = null;
        ParticleSystem snow = null;
        Listener listener = null;
        // The truck carries its own AI mover, a container with a single collider, a back cover and
        // a target point. The listener is registered for the unload notification after the scene
        // is built.
        Host.Build(() =>
        {
            var rule = Add<CarParkGameRule>("Rule");
            var area = rule.userDumpArea = Add<DumpTruckArea>("Dump");
            area.pitArea = Add<PitArea>("Pit");
            area.pitArea.load = Obj("Load").transform;
            area.snowParticles = new[] { snow = Add<ParticleSystem>("Snow") };
            var go = Obj("DumpTruck", null, typeof(CarControl), typeof(VehiclePositionAiControl), typeof(TruckAni));
            rule.userCar = go.GetComponent<CarControl>();
            truck = go.GetComponent<TruckAni>();
            truck.aiControl = go.GetComponent<VehiclePositionAiControl>();
            truck.container = Obj("Container", go.transform).transform;
            Add<BoxCollider>("Bed", truck.container);
            truck.backCover = Obj("BackCover", go.transform).transform;
            truck.targetPosition = Obj("Target", go.transform).transform;
            truck.containerTargetRotation = new Vector3(-40, 0, 0);
            truck.icePhysicMaterial = new PhysicMaterial();
            listener = Add<Listener>("Listener");
        });
        NotificationCenter.DefaultCenter.AddObserver(listener, "DumpTruckUnloadMissionOver");
        // The collider list is collected before Open, so the container's one collider is in it to
        // receive the ice material.
        truck.GetContainerColliderList();
        Assert.Single(truck.containerCollider);
        // After 1 second the truck has backed to about z -1.5, lost control, given its container
        // collider the ice material and hidden the back cover.
        truck.Open();
        Host.Run(1f);
        Near(new Vector3(0, 0, -1.5f), truck.transform.position, 0.1f);
        Assert.False(truck.GetComponent<CarControl>().canControl);
        Assert.Same(truck.icePhysicMaterial, truck.containerCollider[0].material);
        Assert.False(truck.backCover.gameObject.activeSelf);
        // By 2.5 seconds snow plays and the pit is partly filled, with the load's y scale matching
        // its value. The container's x angle of -40 reads back as 320, since Unity reports euler
        // angles in 0 to 360.
        Host.Run(1.5f);
        Assert.True(snow.isPlaying);
        float load = truck.dumpTruckArea.pitArea.value;
        Assert.InRange(load, 0.1f, 0.9f);
        Near(load, truck.dumpTruckArea.pitArea.load.localScale.y, 0.05f);
        Assert.Equal(320f, truck.container.localEulerAngles.x, 1);
        // There is no notification at 6 seconds and exactly one by 7. By then the truck is closed,
        // the snow has stopped, the pit is empty and the container is level again.
        Host.Run(3.5f);
        Assert.Equal(0, listener.heard);
        Host.Run(1f);
        Assert.Equal(1, listener.heard);
        Assert.False(truck.isOpen || snow.isPlaying);
        Assert.Equal(0f, truck.dumpTruckArea.pitArea.value);
        Near(Vector3.zero, truck.container.localEulerAngles);
    }
}

public class AutomaticStopTests : SceneTest
{
    [Fact]
    public void TheTruckGlidesToTheStopLosesControlAndGivesBackItsCargo()
    {
        // Built without Host.Build, so the objects exist at once for the trigger messages below.
        var rule = Add<CarParkGameRule>("Rule");
        var truck = Obj("DumpTruck", null, typeof(CarControl), typeof(Rigidbody), typeof(PartyBus));
        rule.nowcar = truck.GetComponent<CarControl>();
        truck.GetComponent<Rigidbody>().velocity = Vector3.forward;
        var cargo = Add<GoodTriger>("GoodTriger", truck.transform);
        cargo.goods = new[] { Obj("Box", cargo.transform) };
        truck.GetComponent<PartyBus>().m_GoodTriger = cargo.gameObject;
        var wheel = Add<BoxCollider>("Wheel", truck.transform);
        var zone = Obj("ParkingPoint3");
        var stop = Add<AutomaticStop>("Stop", Obj("Zone", zone.transform).transform);
        stop.StopPosition = Obj("StopPosition").transform;
        stop.StopPosition.position = new Vector3(6, 3, 8);
        stop.StopPosition.eulerAngles = new Vector3(0, 90, 0);
        // Another car's collider is ignored. The truck's own child collider takes control away,
        // hides the cargo, stops the body and turns it to face +x, matching the stop's 90 degree
        // yaw.
        stop.SendMessage("OnTriggerEnter", Add<BoxCollider>("OtherCar"));
        Assert.True(rule.nowcar.canControl);
        stop.SendMessage("OnTriggerEnter", wheel);
        Assert.False(rule.nowcar.canControl);
        Assert.False(cargo.goods[0].activeSelf);
        Assert.Equal(Vector3.zero, truck.GetComponent<Rigidbody>().velocity);
        Near(Vector3.right, truck.transform.forward);
        // After 2.1 seconds the truck sits at the stop's x and z of 6 and 8, while y stays 0
        // rather than the stop's 3.
        Host.Run(2.1f);
        Near(new Vector3(6, 0, 8), truck.transform.position);
    }
}
