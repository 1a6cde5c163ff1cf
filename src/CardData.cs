/*
 * Holds one inventory entry by item ID, with a stack count, UID, level and equip flag. Its
 * ItemConfig is fetched from DataManager on construction and after Load.
 */
using Newtonsoft.Json;
using UnityEngine;
using System.IO;

public class CardData
{
    public int ID;
    private int num;
    public ItemConfig Config;
    public int UID;
    static int random = 10;
    public int Level;
    public bool bEquip;

    public CardData(int id)
    {
        ID = id;

        // The count is stored minus random, so a new card holds -9 and GetNum returns 1.
        num = -random + 1;
        Level = 1;
        init();
    }
    public int GetNum()
    {
        return num + random;
    }
    public void ChangeNum(int _num)
    {
        num += _num;
    }
    /// <summary>
    /// Config stays null until Load sets it.
    /// </summary>
    public CardData()
    {

    }
    void init()
    {
        Config = DataManager.Instance.GetItemConfig(ID);
    }
    public void Save(BinaryWriter w)
    {
        w.Write(ID);
        w.Write(num);
        w.Write(UID);
        w.Write(Level);
        w.Write(bEquip);

    }
    public void Load(BinaryReader r)
    {
        ID = r.ReadInt32();
        num = r.ReadInt32();
        UID = r.ReadInt32();
        Level = r.ReadInt32();
        bEquip = r.ReadBoolean();
        init();
    }

}
