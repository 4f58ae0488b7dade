/*
 * Plays the dump-truck unload routine as a chain of callbacks. Open posts HideCollider and backs
 * the truck up through aiControl. On arrival, OpenContainer tilts the container, hides or rotates
 * the back cover, tweens the pit value to 0 and sets isOpen. When the tilt finishes,
 * CarMoveForward waits aiActionDelay and drives forward. Close then turns the container and cover
 * back after keepContainerOpenDuration, and CloseComplete posts DumpTruckUnloadMissionOver and
 * clears isOpen. Player control is set to false at each step. While isOpen is set, Update
 * refreshes the pit area and the snow particles every frame.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class TruckAni : MonoBehaviour
{
    public Transform container;
	public float animationTime = 1.5f;

	public Transform backCover;
	public bool hideBackCover = true;

    public bool isOpen = false;

	public float keepContainerOpenDuration = 2;

	public Vector3 containerTargetRotation;
	public Vector3 containerCloseRotation = Vector3.zero;
	public Vector3 backCoverTargetRotation;
	public Vector3 backCoverCloseRotation = Vector3.zero;
	public Vector3 obj01TargetRotation;
	public float objTargetScale_y;

	public float aiActionDelay = 1;

	public float moveForwardOffset;
	public float moveBackwardOffset = 2;
	public Transform targetPosition;
	public VehiclePositionAiControl aiControl;

	public List<Collider> containerCollider = new List<Collider>();
	public PhysicMaterial icePhysicMaterial;
	public DumpTruckArea dumpTruckArea;
	public CarParkGameRule gameRule;
	void Awake()
	{
    }

    void Start()
    {

    }

	void Update()
	{
		// Missing references are filled from CarParkGameRule.single on the first Update.
		if (gameRule == null)
		{
			gameRule = CarParkGameRule.single;
		}
		if (dumpTruckArea == null)
		{
			dumpTruckArea = CarParkGameRule.single.userDumpArea;
		}
        if (isOpen == true)
        {
            // Reads the pit value that OpenContainer is tweening toward 0 and drives the snow
            // particles with it.
            dumpTruckArea.pitArea.FreshValue();
            dumpTruckArea.UpdateSnowParticle(dumpTruckArea.pitArea.value);
        }
	}

	[ContextMenu("GetContainerColliderList")]
	public void GetContainerColliderList()
	{
		// The list is cleared first so running the menu again does not duplicate entries.
		containerCollider.Clear();
		containerCollider.AddRange(container.gameObject.GetComponentsInChildren<Collider>());
	}

	public void SetIceCollider()
	{
		for (int i = 0; i < containerCollider.Count; i++)
		{
			// Entries whose colliders have been destroyed compare equal to null and are skipped.
			if (containerCollider[i] != null)
			{
				containerCollider[i].material = icePhysicMaterial;
			}
		}
	}

	public void CarMoveBackward()
	{
		// The target is detached so it stays in place while the truck drives toward it.
		targetPosition.parent = null;
		// Example: with moveBackwardOffset = 2, the target is 2 units behind the truck.
		targetPosition.position = transform.position - transform.forward * moveBackwardOffset;
        //表演过程中不允许控制
        CarParkGameRule.single.userCar.canControl = false;
		aiControl.BeginMoveTargetPosition(targetPosition, aiControl.pointCondition, OpenContainer);
	}

	[ContextMenu("Open")]
	public void Open()
	{
        NotificationCenter.DefaultCenter.PostNotification(this, "HideCollider");
        //屏蔽collider
        
		CarMoveBackward();
	}

	public void OpenContainer()
	{
        //表演过程中不允许控制
        CarParkGameRule.single.userCar.canControl = false;
		SetIceCollider();

		// Finishing the tilt starts CarMoveForward, which continues the chain.
		container.DOLocalRotate(containerTargetRotation, animationTime).OnComplete(CarMoveForward);
		if (hideBackCover == true)
		{
			backCover.gameObject.SetActive(false);
		}
		else
		{
			backCover.DOLocalRotate(backCoverTargetRotation, animationTime);
		}
		// TuiBan, when present, grows to scale 1 after aiActionDelay.
		if (GameObject.Find("TuiBan"))
			GameObject.Find("TuiBan").transform.DOScale(new Vector3(1, 1, 1), animationTime).SetEase (Ease.Linear).SetDelay(aiActionDelay);

        // The pit value goes to 0 over dumpTruckPitAreaClearDuration, starting halfway through the
        // tilt. Example: animationTime 1.5 starts it at 0.75 s.
        DOTween.To(() => dumpTruckArea.pitArea.value, x => dumpTruckArea.pitArea.value = x, 0,
            gameRule.dumpTruckPitAreaClearDuration).SetDelay(animationTime/2.0f);
        isOpen = true;

	}

	void OpenComplete()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
	}

	public void CarMoveForward()
	{
		targetPosition.parent = null;
		// moveForwardOffset defaults to 0, and then the target is the truck's current position.
		targetPosition.position = transform.position + transform.forward * moveForwardOffset;
        //表演过程中不允许控制
        CarParkGameRule.single.userCar.canControl = false;
		// BeginMoveTargetPosition runs only after aiActionDelay, and Close runs when the truck
		// arrives.
		DOVirtual.DelayedCall(aiActionDelay, () => { aiControl.BeginMoveTargetPosition(targetPosition, aiControl.pointCondition, Close); });
	}

	void Close()
	{
		container.DOLocalRotate(containerCloseRotation, animationTime).SetDelay(keepContainerOpenDuration);
		// Both tweens wait keepContainerOpenDuration. Only the back cover tween calls
		// CloseComplete.
		backCover.DOLocalRotate(backCoverCloseRotation, animationTime).SetDelay(keepContainerOpenDuration).OnComplete(CloseComplete);
        // The snow particles stop as soon as closing starts, before the container turns back.
        dumpTruckArea.ToggleSnowParticles(false);
        CarParkGameRule.single.userCar.canControl = false;
	}

	void CloseComplete()
	{
		//为完成垃圾车清理环节广播任务完成
		NotificationCenter.DefaultCenter.PostNotification(this, "DumpTruckUnloadMissionOver");
		isOpen = false;
	}
}
