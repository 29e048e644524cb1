using UnityEngine;

[System.Serializable]
public class MissionList
{
    public int MissionNumber;
    public MissionType missionType;
}

[System.Serializable]
public class LevelMission
{
    public MissionList[] missionList = new MissionList[4];

}
