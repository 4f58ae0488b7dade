/*
 * Runs the conveyor delivery sequence. StartTransmit turns on the belt camera and sets inMoving.
 * Update then scrolls the belt texture and, once per Loadtime cycle, spawns a copy of a random
 * GoodTriger item at the StartPoint child and pushes it along. When the named item stops touching
 * this object's collider, OnCollisionExit sends it to DropTarget and allows the next spawn. After
 * goodsCount items, StopTransmit's name is handed to FadeEffect.DoFade and m_Transmission.Complete
 * runs one second later. StopTransmit switches back to the main camera, destroys the spawned goods
 * and gives control back to the car.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class TransmissionControl : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so GetInstance returns null until some instance has started, and the last one
    /// to start wins.
    /// </summary>
    private static TransmissionControl instance = null;

    public static TransmissionControl GetInstance()
    {
        return instance;
    }

    [Header("------Camera------")]
    // 视角移动
    public GameObject transmissionCamera;

    //缴费口相关
    public Material belt;   // 使用动态贴
    public float speed;
    /// <summary>
    /// Every step of Update depends on this flag.
    /// </summary>
    public bool inMoving = false;
    public GameObject[] goodsGameObject;
    public int objectIndex;
    public GameObject movingGameObject;
    public Vector3 goodslocalPosition;

    private Vector2 offset = Vector2.zero;

    public Vector3 velocitySpeed;
    /// <summary>
    /// Lets StartTransmit take effect only once per component, because StopTransmit never clears
    /// it.
    /// </summary>
    private bool hasTransmit;

    public string goodsName;

    public PhysicMaterial newMaterial;
    private Vector3 localAngle;

    /// <summary>
    /// Replaced in Init by m_Transmission.StoneNum.
    /// </summary>
    public int goodsCount = 10;

    /// <summary>
    /// False while a spawned item is on the belt. OnCollisionExit sets it back to true.
    /// </summary>
    private bool needGoods = true;

    public Transmission m_Transmission;
    public string[] nameList = new string[]{"Box","Stone","Bag","Pipe"};

    public List<GameObject> goods = new List<GameObject>();
    void Awake()
    {

    }

    public void StartTransmit()
    {
        if (!hasTransmit)
        {
            inMoving = true;
            transmissionCamera.gameObject.SetActive(true);
            hasTransmit = true;
        }
    }

    public void StopTransmit()
    {
        inMoving = false;
        transmissionCamera.gameObject.SetActive(false);
        CarParkGameRule.single.maincam.gameObject.SetActive(true);
        Debug.Log("3  ========="+transmissionCamera.gameObject.activeSelf);
        GameObject.Find("GoodTriger").GetComponent<GoodTriger>().Show();
        for (int i = 0; i < goods.Count; i++)
        {
            Destroy(goods[i]);
        }
        CarParkGameRule.single.userCar.canControl = true;
    }

    float sendspeed = 5.0f;

	// Use this for initialization
	void Start ()
    {
        instance = this;
        inMoving = false;
        transmissionCamera.gameObject.SetActive(false);
        Debug.Log("1  =========" + transmissionCamera.gameObject.activeSelf);
        belt.mainTextureOffset = offset;
        goodsGameObject = GameObject.FindGameObjectsWithTag("Goods");
        objectIndex = 0;
        // Init is called by name 0.1 s later, so renaming Init breaks this call.
        Invoke("Init",0.1f);
    }

    void Init()
    {
        // Converted once from local to world space. TransformVector also applies the transform's
        // scale.
        velocitySpeed = transform.TransformVector(velocitySpeed);

        localAngle = transform.TransformVector(new Vector3(0,0,340));

        // time starts at the full Loadtime, so the first spawn waits one whole cycle.
        Loadtime = m_Transmission.Loadtime;
        time = Loadtime;
        goodsCount = m_Transmission.StoneNum;
        Debug.Log("goodsCount========"+goodsCount);
    }

    float Loadtime = 1.0f;
    float time = 1.0f;

	// Update is called once per frame
	void Update ()
    {
        if (inMoving)
        {
            // Advances by speed on every frame without multiplying by deltaTime, so the scroll
            // rate follows the frame rate.
            offset.x += speed;
            belt.mainTextureOffset = offset;

            // canLoad is true for the single frame after time drops below 0, and then the timer
            // restarts. If needGoods is false on that frame, the chance is lost until the next
            // cycle.
            if (time >= 0)
            {
                time-=Time.deltaTime;
                canLoad = false;
            }
            else
            {
                canLoad = true;
                time = Loadtime;
            }

            if (needGoods)
            {
                if ( objectIndex < goodsCount && canLoad)
                {
                    //时间
                    needGoods = false;
                    // Integer Random.Range(0,7) returns 0 to 6. The clone is made from that entry
                    // of the goods on the object named GoodTriger.
                    movingGameObject = GameObject.Instantiate(GameObject.Find("GoodTriger").GetComponent<GoodTriger>().goods[Random.Range(0,7)].gameObject);
                    //新建的物体位置让在配置的开始位置
                    if (transform.FindChild("StartPoint"))
                    {
                        movingGameObject.transform.forward = transform.FindChild("StartPoint").forward;
                        movingGameObject.transform.position = transform.FindChild("StartPoint").position;
                    }

                    movingGameObject.SetActive(true);
                    movingGameObject.GetComponent<Collider>().material = newMaterial;
                    // Parenting and then unparenting leaves the clone at the scene root with its
                    // world pose unchanged.
                    movingGameObject.transform.parent = transform;
                    movingGameObject.transform.parent = null;
                    // This name is how OnCollisionExit recognizes the item on the belt.
                    movingGameObject.name = goodsName;

                    //时间
                    objectIndex++;

                    goods.Add(movingGameObject);
                    if (objectIndex == goodsCount)
                    {
                        // Reached on the spawn that makes objectIndex equal goodsCount, so it
                        // happens only once.
                        FadeEffect.DoFade(0.5f, gameObject, "StopTransmit", 0.5f);
                        DOVirtual.DelayedCall(1f, () => { m_Transmission.Complete(); });
                    }
                }
                else if (objectIndex >= goodsCount)
                {
                    // Once every item is out, clearing this stops the velocity push below.
                    movingGameObject = null;
                }
            }
            if (movingGameObject != null)
            {
                // The push is 5 units per second along StartPoint's forward with y zeroed.
                // Gravity's vertical speed is overwritten every frame, and a tilted StartPoint
                // lowers the speed. Example: a 30° tilt gives about 4.33.
                Vector3 velocity = transform.FindChild("StartPoint").forward*5 ;
                velocity.y = 0;
                movingGameObject.GetComponent<Rigidbody>().velocity = velocity;
            }
        }
    }

    private void OnTransmitObject()
    {

    }

    public bool canLoad = true;
    void OnCollisionEnter(Collision collision)
    {
       
    }

    void OnCollisionExit(Collision collisionInfo)
    {
        // Matches the name given at spawn. The steps below act on movingGameObject, the latest
        // spawn, and not on the colliding object itself.
        if (collisionInfo.gameObject.name == goodsName)
        {
            if (movingGameObject != null)
            {
                movingGameObject.GetComponent<Rigidbody>().freezeRotation = false;
                movingGameObject.transform.parent = null;
                movingGameObject.GetComponent<Collider>().material = new PhysicMaterial();
                movingGameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                // The new name stops this item from matching goodsName on later exits.
                movingGameObject.name = "Good";
                movingGameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
                // SetUpdate(true) makes the 1.5 s move to DropTarget ignore Time.timeScale.
                movingGameObject.transform.DOMove(GameObject.Find("DropTarget").transform.position,1.5f).SetUpdate(true);
                // Shrinks the box collider to 70% on each axis, for example 1×1×1 to 0.7×0.7×0.7.
                movingGameObject.GetComponent<BoxCollider>().size = new Vector3(movingGameObject.GetComponent<BoxCollider>().size.x * 0.7f, movingGameObject.GetComponent<BoxCollider>().size.y * 0.7f, movingGameObject.GetComponent<BoxCollider>().size.z * 0.7f);
                sendspeed--;
            }
            // Set even when movingGameObject is null, so the next timer tick can spawn again.
            needGoods = true;
        }
    }

}
