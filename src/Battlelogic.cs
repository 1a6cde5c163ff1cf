/// <summary>
/// The battle just fought: its map, the wave reached, the map's number of waves and whether it was
/// won. The battle sets these before GameData.UpdateStageInfo reads them.
/// </summary>
public class Battlelogic : Singleton<Battlelogic>
{
    public int mapID;
    public int currentStage;
    public int MaxStage;
    public bool bSuccess;
}
