/*
 * Records the level's test layout and puts it back. Save, run from the component's context menu,
 * copies the poses of the start and end park points, the transmission belt, the car marker cube
 * and the stock heap into serialized fields, and Load writes them back into the open scene. Both
 * methods look each object up again by name or by type on every call. Load always hides the marker
 * cube, and it hides the end point and the heap when their stored position is the zero vector, so
 * zero means "not in this level". GetTargetPosition is a separate static helper that clamps a
 * point's height against the ground below it.
 */
using UnityEngine;

public class ManyPos : MonoBehaviour
{
    //是否根据预设初始化测试范围
    public bool testCarStartPositon;
    public GameObject carstarPositionObject;

    //测试用世界交付终点
    public GameObject StartFinalPointLoad;
    //测试用终点协作装载点
    public GameObject EndFinalPointLoad;

    public TransmissionControl transmission;
    //石料堆
    public StartPointStockHeap startPointStockHeap;

    //测试关卡初始化机械车辆
    public Vector3 startParkPos = Vector3.zero;
    public Vector3 startParkRotation = Vector3.zero;
    public Vector3 transmissionPos = Vector3.zero;
    public Vector3 transmissionRotation = Vector3.zero;
    public Vector3 endParkPos = Vector3.zero;
    public Vector3 endParkRotation = Vector3.zero;
    /// <summary>
    /// Save uses this value two ways: the linecast reaches this far above and below carPos, and the
    /// car is lifted to half of it above the ground it hits.
    /// </summary>
    public float carHeight = 4.0f;
    public Vector3 carPos = Vector3.zero;
    public Vector3 carRotation = Vector3.zero;

    //清除垃圾车状态
    public Vector3 loaderPos = Vector3.zero;
    public Vector3 loaderRotation = Vector3.zero;

    //垃圾车土堆状态
    public Vector3 startPointStockHeapPos = Vector3.zero;
    public Vector3 startPointStockHeapRotation = Vector3.zero;

	// Use this for initialization
	void Start ()
	{
	}

    //--------测试方法--------

    /// <summary>
    /// 是否记录位置
    /// </summary>
    [ContextMenu("SavePositionsInfo")]
    public void Save()
    {
        // When no active object has this name, Find returns null and the start park fields keep
        // their earlier values.
        this.StartFinalPointLoad = GameObject.Find("StartFinalPointLoad");
        //关卡初始化玩家车辆停靠点
        if (StartFinalPointLoad != null)
        {
            // The poses are local, relative to the parent, and Load writes them back as local too,
            // so they match only under the same parent.
            this.startParkPos = this.StartFinalPointLoad.transform.localPosition;
            this.startParkRotation = this.StartFinalPointLoad.transform.localEulerAngles;
        }
        //关卡延伸装载点位置
        this.endParkPos = GameObject.Find("EndFinalPointLoad").transform.localPosition;
        this.endParkRotation = GameObject.Find("EndFinalPointLoad").transform.localEulerAngles;

        //关卡石材传送装置
        this.transmission = FindObjectOfType<TransmissionControl>();
        if (this.transmission != null)
        {
            this.transmissionPos = this.transmission.transform.localPosition;
            this.transmissionRotation = this.transmission.transform.localEulerAngles;
        }
        //垃圾车初始化
        // Load deactivates the cube, and Find skips inactive objects, so the stored one is kept.
        this.carstarPositionObject = GameObject.Find("CarPositionCube") ?? this.carstarPositionObject;
        // The car pose is stored in world space, unlike the park points.
        this.carPos = this.carstarPositionObject.transform.position;
        RaycastHit hit;
        // Example: carPos.y = 10 and carHeight = 4 cast a line from 14 down to 6. A hit at 9 is
        // above 8, so carPos.y becomes 11. A hit at 7 leaves carPos unchanged.
        if (Physics.Linecast(this.carPos + Vector3.up * this.carHeight, this.carPos - Vector3.up * this.carHeight, out hit))
        {
            if (hit.point.y > this.carPos.y - this.carHeight * 0.5f)
            {
                this.carPos.y = hit.point.y + this.carHeight * 0.5f;
            }
        }
        this.carRotation = this.carstarPositionObject.transform.eulerAngles;

        //石材堆放位置, rotation 不起作用
        this.startPointStockHeap = FindObjectOfType<StartPointStockHeap>();
        // The heap is stored in world space. A zero position here makes Load hide the heap.
        this.startPointStockHeapPos = this.startPointStockHeap.transform.position;
        this.startPointStockHeapRotation = this.startPointStockHeap.transform.rotation.eulerAngles;
    }

    /// <summary>
    /// 是否加载记录的位置
    /// </summary>
    [ContextMenu("LoadPositionsInfo")]
    public void Load()
    {
        this.carstarPositionObject = GameObject.Find("CarPositionCube") ?? this.carstarPositionObject;
        // The marker is deactivated and then moved to the saved world pose. A later Save falls
        // back to this stored reference and reads the same values back.
        this.carstarPositionObject.SetActive(false);
        this.carstarPositionObject.transform.position = this.carPos;
        this.carstarPositionObject.transform.eulerAngles = this.carRotation;
        //关卡初始化玩家车辆停靠点
        this.StartFinalPointLoad = GameObject.Find("StartFinalPointLoad");
        if (StartFinalPointLoad != null)
        {
            this.StartFinalPointLoad.transform.localPosition = this.startParkPos;
            this.StartFinalPointLoad.transform.localEulerAngles = this.startParkRotation;
        }
        //延伸装载点
        this.EndFinalPointLoad = GameObject.Find("EndFinalPointLoad");

        if (EndFinalPointLoad != null)
        {
            // A zero endParkPos is read as "no end point in this level", so the object is hidden
            // instead of placed. An end point that really sits at local origin would also be
            // hidden.
            if (this.endParkPos != Vector3.zero)
            {
                this.EndFinalPointLoad.transform.localPosition = this.endParkPos;
                this.EndFinalPointLoad.transform.localEulerAngles = this.endParkRotation;

            }
            else {
                EndFinalPointLoad.gameObject.SetActive(false);
            }
        }

        //初始化石材传送带
        this.transmission = FindObjectOfType<TransmissionControl>();
        if (this.transmission != null)
        {
            // The belt's local pose is restored only when a TransmissionControl exists in the
            // scene.
            this.transmission.transform.localPosition = this.transmissionPos;
            this.transmission.transform.localEulerAngles = this.transmissionRotation;
        }

        // StartPointStockHeap
        this.startPointStockHeap = FindObjectOfType<StartPointStockHeap>() ?? this.startPointStockHeap;
        // The same zero rule applies to the heap. The heap must exist, or be the one an earlier
        // Load hid, because the result is used without a check.
        if (this.startPointStockHeapPos == Vector3.zero)
        {
            // not in level. hide it
            this.startPointStockHeap.gameObject.SetActive(false);
        }
        else
        {
            this.startPointStockHeap.transform.position = this.startPointStockHeapPos;
            // The stored Euler angles are turned back into a rotation with Quaternion.Euler.
            this.startPointStockHeap.transform.rotation = Quaternion.Euler(this.startPointStockHeapRotation);
        }
    }

    /// <summary>
    /// Clamps source.y to lie between the ground plus minHeight and the ground plus maxHeight. The
    /// ground is the first hit of a line from detection above to detection below. Example: ground
    /// at 0, min 1, max 3 turns y = 5 into 3 and y = 0.5 into 1. With no hit, the point is returned
    /// unchanged.
    /// </summary>
    public static Vector3 GetTargetPosition(Vector3 source, float minHeight, float maxHeight, float detection)
    {
        RaycastHit hit;
        if (Physics.Linecast(source + Vector3.up * detection, source - Vector3.up * detection, out hit))
        {
            if (source.y < hit.point.y + minHeight)
            {
                source.y = hit.point.y + minHeight;
            }
            if (source.y > hit.point.y + maxHeight)
            {
                source.y = hit.point.y + maxHeight;
            }
        }
        // Vector3 is a struct, so only this copy was changed and the caller's vector stays as it
        // was.
        return source;
    }
}
