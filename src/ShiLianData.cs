using System.IO;

/// <summary>
/// The trial: one hero record a place for every hero, empty until ReInit fills it.
/// </summary>
public class ShiLianData : Singleton<ShiLianData>
{
    public HeroData[] Herodatas = new HeroData[GameData.AllHeroNum];
    public void ReInit()
    {
        for (int i = 0; i < Herodatas.Length; i++)
        {
            Herodatas[i] = new HeroData(i + 1);
        }
    }
    public void Save(BinaryWriter w)
    {
        for (int i = 0; i < Herodatas.Length; i++)
        {
            Herodatas[i].Save(w);
        }
    }
    public void Load(BinaryReader r)
    {
        for (int i = 0; i < Herodatas.Length; i++)
        {
            Herodatas[i] = new HeroData();
            Herodatas[i].Load(r);
        }
    }
}
