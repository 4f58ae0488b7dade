/*
 * Mission step that hides a transmission object on init and completion and shows it on start.
 * Complete gives other code a plain public way to finish the mission. Init also places the mission
 * camera from six saved floats, which SaveCamera fills from the camera's current local position
 * and Euler rotation. GetExData registers those floats together with Loadtime and StoneNum.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class Transmission : MissionNode
{
    [Header("------摄像机------")]
    public GameObject camera;
    public GameObject transmission;
    [Header("------石头生成的间隔时间------")]
    public float Loadtime = 1;
    [Header("------石头目标数量------")]
    public int StoneNum = 10;
    [HideInInspector]
    public float _copyCameraPosition1;
    [HideInInspector]
    public float _copyCameraPosition2;
    [HideInInspector]
    public float _copyCameraPosition3;
    [HideInInspector]
    public float _copyCameraRotation1;
    [HideInInspector]
    public float _copyCameraRotation2;
    [HideInInspector]
    public float _copyCameraRotation3;

    public override void MissionInit()
    {
        transmission.gameObject.SetActive(false);
        SetCamera();
        base.MissionInit();
    }
    public override void MissionStart()
    {
        transmission.gameObject.SetActive(true);
        base.MissionStart();
    }
    public void Complete()
    {
        MissionComplete();
    }
    public override void MissionComplete()
    {
        transmission.gameObject.SetActive(false);
        base.MissionComplete();
    }
    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(Loadtime, "Loadtime");
        RegisterValue(StoneNum, "StoneNum");
        RegisterValue(_copyCameraPosition1, "_copyCameraPosition1");
        RegisterValue(_copyCameraPosition2, "_copyCameraPosition2");
        RegisterValue(_copyCameraPosition3, "_copyCameraPosition3");
        RegisterValue(_copyCameraRotation1, "_copyCameraRotation1");
        RegisterValue(_copyCameraRotation2, "_copyCameraRotation2");
        RegisterValue(_copyCameraRotation3, "_copyCameraRotation3");
    }

    [ContextMenu("保存信息")]
    public void SaveCamera()
    {
        // Run this from the context menu once the camera is placed; the public hidden fields are
        // serialized, so the values persist.
        _copyCameraPosition1 = camera.transform.localPosition.x;
        _copyCameraPosition2 = camera.transform.localPosition.y;
        _copyCameraPosition3 = camera.transform.localPosition.z;
        _copyCameraRotation1 = camera.transform.localEulerAngles.x;
        _copyCameraRotation2 = camera.transform.localEulerAngles.y;
        _copyCameraRotation3 = camera.transform.localEulerAngles.z;
    }

    [ContextMenu("设置信息")]
    public void SetCamera()
    {
        // Applies the saved values in the camera's local space, with suffixes 1, 2 and 3 holding
        // x, y and z, so the final placement depends on the camera's parent.
        camera.transform.localPosition = new Vector3(_copyCameraPosition1, _copyCameraPosition2, _copyCameraPosition3);
        camera.transform.localEulerAngles = new Vector3(_copyCameraRotation1, _copyCameraRotation2, _copyCameraRotation3);
    }

}
