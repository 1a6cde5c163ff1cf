using System.IO;

/// <summary>
/// One owned hero. EquipCardUID holds the UIDs of the cards the hero wears, 0 for an empty slot.
/// </summary>
public class HeroData
{
    public int ID;
    public int[] EquipCardUID = new int[5];
    public HeroData()
    {
    }
    public HeroData(int id)
    {
        ID = id;
    }
    public void Save(BinaryWriter w)
    {
        w.Write(ID);
        for (int i = 0; i < EquipCardUID.Length; i++)
        {
            w.Write(EquipCardUID[i]);
        }
    }
    public void Load(BinaryReader r)
    {
        ID = r.ReadInt32();
        for (int i = 0; i < EquipCardUID.Length; i++)
        {
            EquipCardUID[i] = r.ReadInt32();
        }
    }
}
