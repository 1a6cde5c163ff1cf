/*
 * Tracks one boss's level, HP and kill cooldown, and saves or loads six ints in the same order.
 * Each kill raises the effective level by 5, which raises max HP, and HP is refilled to that new
 * maximum.
 */
using UnityEngine;
using System.IO;

public class BossData
{
    public int ID;
    public int Index;
    private int Level;
    public int killTime;
    private int killNum;
    private int HP;
    public BossData()
    {
    }
    public BossData(int id, int lv,int i)
    {
        ID = id;
        Level = lv;
        Index = i;
    }

    public void SetHP(int value)
    {
        HP = value;
    }
    public void Init()
    {
        killNum = 0;
        killTime = 0;
        reInit();
    }
    private void reInit()
    {
        HP = GetBossMaxHP();
    }
    public void KillBoss()
    {
        killNum++;
        // killTime is whole seconds since a fixed epoch, and GetBossLeftCDTime measures from the
        // same epoch.
        System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
        killTime = (int)ts.TotalSeconds;
        reInit();
    }
    public int GetLevel()
    {
        return Level + killNum * 5;
    }
    
    public float GetBossHpBarValue()
    {
        return HP * 1.0f / GetBossMaxHP();
    }
    public int getBossCurrentHP()
    {
        return HP;
    }
    public int GetBossMaxHP()
    {
        int lv = GetLevel();
        // Example: level 10 gives 70 * 71 * 10 + 1000 = 50700.
        return (60 + lv) * (61 + lv) * lv + 1000;
    }
    public int GetBossLeftCDTime()
    {
        System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
        // The cooldown is 1800 seconds from the last kill. A killTime later than now pushes cd
        // above 1800 and yields 0.
        int cd = 1800 - ((int)ts.TotalSeconds - killTime);
        if (cd < 0)
        {
            cd = 0;
        }
        if (cd > 1800)
            cd = 0;
        return cd;
    }

    public void Save(BinaryWriter w)
    {
        w.Write(ID);
        w.Write(Level);
        w.Write(Index);
        w.Write(killNum);
        w.Write(killTime);
        w.Write(HP);
    }
    public void Load(BinaryReader r)
    {
        ID = r.ReadInt32();
        Level = r.ReadInt32();
        Index = r.ReadInt32();
        killNum = r.ReadInt32();
        killTime = r.ReadInt32();
        HP = r.ReadInt32();
        // Loaded HP is capped at the max derived from the loaded level and kill count.
        if (HP > GetBossMaxHP())
            HP = GetBossMaxHP();
    }
}
