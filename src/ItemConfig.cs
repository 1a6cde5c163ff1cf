/// <summary>
/// One row of the item table. Type 3 is an equipment card; lower types stack.
/// </summary>
public class ItemConfig
{
    public int ID;
    public int Type;
    public int Quality;
    public int Subtype;
}
