/*
 * Runs a mission step in which the player detonates a large stone. MissionInit hides the mission
 * camera and the explode button, attaches ClickExplode to the button and applies the saved camera
 * and stone layout. MissionStart swaps the main camera for the mission camera and shows the button
 * while hiding the control UI. ClickExplode plays the explosion and, three seconds later, calls
 * MissionComplete, which reverses those swaps. MissionStart must run before MissionComplete,
 * because maincam is only set there. The fifteen hidden floats hold the saved layout, and
 * GetExData registers them as extra mission data.
 */
using milaTor.Widget;
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class ExplodeStone : MissionNode
{
    [Header("-----------目标石头----------------")]
    public GameObject BigStone;
    [Header("-----------Camera-----------------")]
    public GameObject camera;
    /// <summary>
    /// Holds the main camera object that MissionStart disables, so that MissionComplete can turn it
    /// back on.
    /// </summary>
    private GameObject maincam;
    [HideInInspector]
    public float copyCameraPosition1;
    [HideInInspector]
    public float copyCameraPosition2;
    [HideInInspector]
    public float copyCameraPosition3;
    [HideInInspector]
    public float copyCameraRotation1;
    [HideInInspector]
    public float copyCameraRotation2;
    [HideInInspector]
    public float copyCameraRotation3;
    [HideInInspector]
    public float copyBigStonePosition1;
    [HideInInspector]
    public float copyBigStonePosition2;
    [HideInInspector]
    public float copyBigStonePosition3;
    [HideInInspector]
    public float copyBigStoneRotation1;
    [HideInInspector]
    public float copyBigStoneRotation2;
    [HideInInspector]
    public float copyBigStoneRotation3;
    [HideInInspector]
    public float copyBigStoneScale1;
    [HideInInspector]
    public float copyBigStoneScale2;
    [HideInInspector]
    public float copyBigStoneScale3;

    public override void MissionInit()
    {
        camera.gameObject.SetActive(false);
        CarParkGameRule.single.ExplodeButton.gameObject.SetActive(false);
        // The listener is attached while the button is hidden, so it is ready as soon as
        // MissionStart shows the button.
        CarParkGameRule.single.ExplodeButton.onClick.AddListener(ClickExplode);
        SetCamera();
        base.MissionInit();
    }
    public override void MissionStart()
    {
        camera.gameObject.SetActive(true);
        // This is captured before the camera is deactivated, because Camera.main no longer returns
        // an inactive camera.
        maincam = Camera.main.gameObject;
        Camera.main.gameObject.SetActive(false);

        CarParkGameRule.single.ExplodeButton.gameObject.SetActive(true);
        UITween.HideTween("ControlTypes");
        base.MissionStart();
    }
    public override void MissionComplete()
    {
        BigStone.gameObject.SetActive(false);
        camera.gameObject.SetActive(false);
        maincam.gameObject.SetActive(true);
        CarParkGameRule.single.ExplodeButton.gameObject.SetActive(false);
        UITween.ShowTween("ControlTypes");
        base.MissionComplete();
    }

    public void ClickExplode()
    {
        // Only the child named BigStone is hidden, so the ParticleSystem on the parent stays
        // active and can play. The whole object is hidden later, in MissionComplete.
        BigStone.transform.FindChild("BigStone").gameObject.SetActive(false);
        BigStone.GetComponent<ParticleSystem>().Play();
        MasterAudio.PlaySound("bomb");  //播放爆炸声

        Handheld.Vibrate();
        // The final true makes the delay ignore Time.timeScale, so completion still fires three
        // seconds later while the game is paused.
        DOVirtual.DelayedCall(3f, () =>  MissionComplete( ), true);
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(copyCameraPosition1,"copyCameraPosition1");
        RegisterValue(copyCameraPosition2,"copyCameraPosition2");
        RegisterValue(copyCameraPosition3,"copyCameraPosition3");
        RegisterValue(copyCameraRotation1,"copyCameraRotation1");
        RegisterValue(copyCameraRotation2, "copyCameraRotation2");
        RegisterValue(copyCameraRotation3, "copyCameraRotation3");
        RegisterValue(copyBigStonePosition1, "copyBigStonePosition1");
        RegisterValue(copyBigStonePosition2, "copyBigStonePosition2");
        RegisterValue(copyBigStonePosition3, "copyBigStonePosition3");
        RegisterValue(copyBigStoneRotation1, "copyBigStoneRotation1");
        RegisterValue(copyBigStoneRotation2, "copyBigStoneRotation2");
        RegisterValue(copyBigStoneRotation3, "copyBigStoneRotation3");
        RegisterValue(copyBigStoneScale1, "copyBigStoneScale1");
        RegisterValue(copyBigStoneScale2, "copyBigStoneScale2");
        RegisterValue(copyBigStoneScale3, "copyBigStoneScale3");
    }



    [ContextMenu("保存信息")]
    public void SaveCamera()
    {
        // Copies the current local position, Euler rotation and scale into the float fields, one
        // component per field, with suffixes 1, 2 and 3 holding x, y and z. Run it from the
        // context menu once the camera and stone are placed; the public hidden fields are
        // serialized, so the values persist.
        copyCameraPosition1 = camera.transform.localPosition.x;
        copyCameraPosition2 = camera.transform.localPosition.y;
        copyCameraPosition3 = camera.transform.localPosition.z;
        copyCameraRotation1 = camera.transform.localEulerAngles.x;
        copyCameraRotation2 = camera.transform.localEulerAngles.y;
        copyCameraRotation3 = camera.transform.localEulerAngles.z;

        copyBigStonePosition1 = BigStone.transform.localPosition.x;
        copyBigStonePosition2 = BigStone.transform.localPosition.y;
        copyBigStonePosition3 = BigStone.transform.localPosition.z;
        copyBigStoneRotation1 = BigStone.transform.localEulerAngles.x;
        copyBigStoneRotation2 = BigStone.transform.localEulerAngles.y;
        copyBigStoneRotation3 = BigStone.transform.localEulerAngles.z;

        copyBigStoneScale1 = BigStone.transform.localScale.x;
        copyBigStoneScale2 = BigStone.transform.localScale.y;
        copyBigStoneScale3 = BigStone.transform.localScale.z;


    }
    [ContextMenu("设置信息")]
    public void SetCamera()
    {
        // Writes the stored values back as local transforms, so the final placement depends on
        // each object's parent. Reapplied Euler angles give the same rotation even if Unity later
        // reports different numbers.
        camera.transform.localPosition = new Vector3(copyCameraPosition1, copyCameraPosition2, copyCameraPosition3);
        camera.transform.localEulerAngles = new Vector3(copyCameraRotation1, copyCameraRotation2, copyCameraRotation3);

        BigStone.transform.localPosition = new Vector3(copyBigStonePosition1, copyBigStonePosition2, copyBigStonePosition3);
        BigStone.transform.localEulerAngles = new Vector3(copyBigStoneRotation1, copyBigStoneRotation2, copyBigStoneRotation3);

        BigStone.transform.localScale = new Vector3(copyBigStoneScale1, copyBigStoneScale2, copyBigStoneScale3);

    }

}
