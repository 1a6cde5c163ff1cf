/// <summary>
/// Names of the game's events.
/// </summary>
public class BattleConfig
{
    public const string GoldChange_event = "GoldChange_event";
}
