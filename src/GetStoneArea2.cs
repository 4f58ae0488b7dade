/*
 * Mission step that shows a stone trigger and a cube on start. It completes once Next, called for
 * each delivered stone, has run stoneNum times, and completion hides both objects.
 */
using UnityEngine;

public class GetStoneArea2 : MissionNode
{
    [HeaderAttribute("------需要拖动石头数量------")]
    public int stoneNum = 1;
    [HideInInspector]
    public int nowNum;
    public GameObject stoneTrigger;
    public GameObject cube;
    public override void MissionInit()
    {
        stoneTrigger.gameObject.SetActive(false);
        cube.gameObject.SetActive(false);
        base.MissionInit();
    }
    public override void MissionStart()
    {
        stoneTrigger.gameObject.SetActive(true);
        cube.gameObject.SetActive(true);
        base.MissionStart();
    }
    public void Next()
    {
        nowNum++;
        // Because the test is >=, with stoneNum 3 the third Next call completes the mission.
        if(nowNum>=stoneNum)
        {
            MissionComplete();
        }
    }
    public override void MissionComplete()
    {
        stoneTrigger.gameObject.SetActive(false);
        cube.gameObject.SetActive(false);
        base.MissionComplete();
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(stoneNum,"stoneNum");
        RegisterValue(nowNum,"nowNum");
    }

}
