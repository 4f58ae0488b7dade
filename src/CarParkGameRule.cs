using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's rule: holds what the level's scripts read, and runs the level's missions in order.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;

    public CarControl userCar;
    public CarControl nowcar;
    public Camera maincam;
    public Button ExplodeButton;
    public DumpTruckArea userDumpArea;
    public float dumpTruckPitAreaClearDuration = 2f;
    public bool cankdCamera = true;
    public int nowCameraIndex;
    public GameObject[] cameraViews = new GameObject[0];
    public MissionNode[] missions = new MissionNode[0];

    private int runningMission;

    void Awake()
    {
        single = this;
    }

    void Start()
    {
        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].MissionInit();
        }
        runningMission = 0;
        if (missions.Length > 0)
        {
            missions[0].MissionStart();
        }
    }

    /// <summary>
    /// Shows camera view index and hides the others.
    /// </summary>
    public void SetCameraView(int index)
    {
        for (int i = 0; i < cameraViews.Length; i++)
        {
            cameraViews[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// The running mission completed: the next one starts. Any other mission completing starts nothing.
    /// </summary>
    public void OnMissionComplete(MissionNode mission)
    {
        if (runningMission >= missions.Length || missions[runningMission] != mission)
        {
            return;
        }
        runningMission++;
        if (runningMission < missions.Length)
        {
            missions[runningMission].MissionStart();
        }
    }
}
