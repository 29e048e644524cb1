/*
 * Serializable data for level missions: each LevelMission holds four MissionList entries, each
 * pairing a mission number with a MissionType, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class MissionList
{
    public int MissionNumber;
    public MissionType missionType;
}

public enum MissionType
{
    Combo,
    HardScoreMore,
    ScoreMore,
    ScoreLess,
    HurtLess,
    DestroyLandUnitsMore,
    DestroyPlaneMore,
    DestroyLargeAircraftMore,
    DestroyBatteryMore,
    DestroyBatteryLess,
    DestroyBoatMore,
    HardPass,
}

[System.Serializable]
public class LevelMission
{
    public MissionList[] missionList = new MissionList[4];

}
