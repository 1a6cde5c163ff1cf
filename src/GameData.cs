/*
 * Holds a player's whole save state as a singleton: currencies, owned heroes, cards, boss and
 * Shilaimu records, stage progress, teams and timers. Init builds a new game. Save and Load write
 * and read one binary file, and their field order must match exactly, including the nested
 * HeroData, CardData, BossData, ShiLianData and TeamTagData records. After reading, Load repairs
 * the state: it rebuilds empty boss lists, resets team tags when reading failed, empties team
 * slots for heroes not owned and clears hero equip UIDs that match no card. Every currency change
 * raises GoldChange_event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class GameData : Singleton<GameData>
{
    public List<HeroData> HeroDataList = new List<HeroData>();
    public int[] ChengjiuData = new int[10];
    public int[] ChengjiuStar = new int[10];

    /// <summary>
    /// Per-box start times in seconds since the epoch, read by GetMovieBoxCDTime at indexes 0 to 4.
    /// </summary>
    public int[] timeStamp = new int[5];
    public float DoubleGoldTime;
    public float DoubleSpeedTime;
    public float DoubleAttackTime;
    private int ShopUpdateTime;

    public int TeachIndex;

    public TeamTagData[] TeamTag = new TeamTagData[3];

    public bool bBuyfirst;
    public bool bBuyHero;

    public int GiftTime;
    public int goldboxOpenTimes;
    public int Hero8MovieNum;
    public bool bduihuan1;
    public bool bduihuan2;
    public bool bduihuan3;
    public int TeamTagIndex;
    public int ShilaimuOpenIndex;
    public int ShilaimuTimes;
    public int ShilaimuTimesAddTime;
    /// <summary>
    /// Holds five entries after Init, and Save writes and Load reads exactly five.
    /// </summary>
    private List<BossData> ShilaimuDataList = new List<BossData>();
    public int[] BossDiamond = { 100, 150, 200, 250, 300, 400 };
    public int[] BossCard = { 1,2,3,4,5,6};
    /// <summary>
    /// This order is the unlock order: killing the boss at index i opens the one at i + 1. InitBoss
    /// also gives index i level (i + 1) * 10.
    /// </summary>
    private int[] BossID = { 1101, 1102, 1002, 1001, 1004, 1000 };
    public List<BossData> BossList = new List<BossData>();
    public List<int> OpenBossIDList = new List<int>();
    public int BossTimes;
    public int BossTimesAddTime;
    public int TeamLeaderID = 1;
    /// <summary>
    /// Six team slots where 0 means empty; BInTeam, GetTeamHeroNum, Save and Load all use the fixed
    /// count 6.
    /// </summary>
    public int[] TeamIdList = new int[6];
    public int[] TeamEquipCardUIDs = new int[5];

    public List<CardData> CardList= new List<CardData>();
    /// <summary>
    /// UpdateStageInfo only raises StageID and caps it at MaxNormalStageNum; StageProgressNum is
    /// the progress recorded on that map.
    /// </summary>
    public int StageID;
    public int StageProgressNum;

    public int JingjiChangNum;
    public string FileName = "gamedata2_";
    /// <summary>
    /// A random offset chosen in Init. The three currency fields store balance minus this value,
    /// and Save writes it first so Load restores the same offset.
    /// </summary>
    private int baseRandom;
    private int _diamond;
    private int _gold;
    private int _bone;
    private int cardUIDIndex;
    public static int AllHeroNum=21;
    public static int MaxNormalStageNum = 12;
    /// <summary>
    /// Resets to a new game. cardUIDIndex is set to 1 before the AddItem calls, so fresh cards take
    /// UIDs counting up from it. Team tag 0 mirrors TeamIdList, with hero 1 as leader.
    /// </summary>
    public void Init()
    {
        ShilaimuOpenIndex = 0;
        baseRandom = UnityEngine.Random.Range(100, 1000);
        // Storing -baseRandom makes each getter return 0; for example, baseRandom 250 stores -250.
        _diamond = -baseRandom;
        _gold = -baseRandom;
        _bone = -baseRandom;
        Hero8MovieNum = 0;
        GiftTime = 0;
        DoubleSpeedTime = 0;
        goldboxOpenTimes = 0;
        DoubleGoldTime = 0;
        DoubleAttackTime = 0;
        cardUIDIndex = 1;
        ChengjiuData = new int[10];
        ChengjiuStar = new int[10];
        ShopUpdateTime = 0;
        TeachIndex = 0;
        HeroDataList.Clear();
        bBuyfirst = false;
        bBuyHero = false;
        StageID = 1;
        StageProgressNum = 0;
        HeroData hData = new HeroData(1);
        HeroDataList.Add(hData);
        for (int i = 0; i < 5; i++)
        {
            timeStamp[i] = 0;
        }
        TeamIdList = new int[6];
        // Hero 1 goes in slot 1, and slot 0 stays empty.
        TeamIdList[1] = 1;
        TeamLeaderID = 1;
        TeamEquipCardUIDs = new int[5];
        JingjiChangNum = 0;
        bduihuan1 = false;
        bduihuan2 = false;
        bduihuan3 = false;
        AddItem(1000,1);
        AddItem(1001, 1);
        AddItem(1002, 1);
        InitBoss();
        InitShilaimu();
        ShiLianData.Instance.ReInit();
        for (int i = 0; i < 3; i++)
        {
            TeamTag[i] = new TeamTagData();
        }
        TeamTag[0].TeamID[1] = 1;
        TeamTag[0].TeamLeader = TeamLeaderID;
        TeamTagIndex = 0;
    }
    private void InitShilaimu()
    {
        ShilaimuDataList.Clear();
        for(int i = 0; i < 5; i++)
        {
            // IDs 600 to 604 at levels 10 to 50, with Index 0 to 4 matching GetShilaimuData
            // lookups.
            BossData bd = new BossData(600 + i,(i + 1) * 10, i);
            bd.Init();
            ShilaimuDataList.Add(bd);
        }
    }
    public void DelShilaimuTimes()
    {
        ShilaimuTimes--;
        if (ShilaimuTimes < 0)
            ShilaimuTimes = 0;
        // The add time is recorded only while it is 0, so a timer already running keeps its start.
        if(ShilaimuTimesAddTime == 0)
        {
            System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            ShilaimuTimesAddTime = (int)ts.TotalSeconds;
        }
    }
    public BossData GetShilaimuData(int index)
    {
        for(int i = 0; i < ShilaimuDataList.Count; i++)
        {
            if (ShilaimuDataList[i].Index == index)
                return ShilaimuDataList[i];
        }
        return null;
    }
    void InitBoss()
    {
        BossList.Clear();
        for(int i = 0; i < BossID.Length; i++)
        {
            BossData bd = new BossData(BossID[i],(i + 1) * 10,i);
            bd.Init();
            BossList.Add(bd);
        }
        OpenBossIDList.Clear();
        // Only the first boss starts open, with 6 boss attempts.
        OpenBossIDList.Add(BossID[0]);
        BossTimes = 6;
        BossTimesAddTime = 0;
    }
    public void KillBossCheckOpen(int index)
    {
        // The last index has no next boss, so nothing opens, and the Contains check keeps IDs from
        // repeating.
        if(index < BossID.Length - 1 && !OpenBossIDList.Contains(BossID[index + 1]))
        {
            OpenBossIDList.Add(BossID[index + 1]);
        }
    }
    /// <summary>
    /// Never drops below 0, and as in DelShilaimuTimes the add time is stamped only when it is
    /// unset.
    /// </summary>
    public void DelBossTimes()
    {
        BossTimes--;
        if (BossTimes < 0)
            BossTimes = 0;
        if (BossTimesAddTime == 0)
        {
            System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            BossTimesAddTime = (int)ts.TotalSeconds;
        }
    }
    public BossData GetBossData(int id)
    {
        for(int i = 0; i < BossList.Count; i++)
        {
            if (BossList[i].ID == id)
                return BossList[i];
        }
        return null;
    }
    /// <summary>
    /// Records the result of the battle held in Battlelogic and returns whether stored progress
    /// changed. On map 100, JingjiChangNum moves only when currentStage beats it, taking
    /// currentStage on success or one less on failure. Maps outside 1 to 100 change nothing.
    /// </summary>
    public bool UpdateStageInfo()
    {
        if(Battlelogic.Instance.mapID == 100)
        {
            if(JingjiChangNum < Battlelogic.Instance.currentStage)
            {
                if (Battlelogic.Instance.bSuccess)
                {
                    JingjiChangNum = Battlelogic.Instance.currentStage;
                }
                else
                {
                    JingjiChangNum = Battlelogic.Instance.currentStage-1;
                }
                return true;
            }
            return false;
        }
        if (Battlelogic.Instance.mapID > 100 || Battlelogic.Instance.mapID < 1)
            return false;
        // Entering a map above StageID raises StageID first, so the progress check below applies
        // to that map.
        if(Battlelogic.Instance.mapID > StageID)
        {
            StageID = Battlelogic.Instance.mapID;
        }
        // Example: StageID 3, progress 2, and currentStage 5 of MaxStage 5 won gives progress 4,
        // then StageID 4 with progress 0, and returns true. Clearing the last stage of map 12
        // clamps StageID to 12 and keeps progress at currentStage.
        if (Battlelogic.Instance.mapID == StageID && StageProgressNum < Battlelogic.Instance.currentStage)
        {
            StageProgressNum = Battlelogic.Instance.currentStage-1;
            if(Battlelogic.Instance.currentStage == Battlelogic.Instance.MaxStage && Battlelogic.Instance.bSuccess)
            {
                StageID++;
                StageProgressNum = Battlelogic.Instance.currentStage;
                if (StageID > MaxNormalStageNum)
                {
                    StageID = MaxNormalStageNum;
                    return true;
                }
                else
                {
                    StageProgressNum = 0;
                }
            }
            // When currentStage is 1 the method returns false even though the fields above were
            // set.
            if (Battlelogic.Instance.currentStage == 1)
                return false;
            return true;
        }
        return false;
    }
    public bool BInTeam(int id)
    {
        for(int i = 0; i < 6; i++)
        {
            if (TeamIdList[i] == id)
                return true;
        }
        return false;
    }
    public int GetTeamHeroNum()
    {
        int num = 0;
        for (int i = 0; i < 6; i++)
        {
            if (TeamIdList[i] > 0)
                num++;
        }
        return num;
    }
    public HeroData GetHeroData(int hid)
    {
        for(int i = 0; i < HeroDataList.Count; i++)
        {
            if (HeroDataList[i].ID == hid)
                return HeroDataList[i];
        }
        return null;
    }
    /// <summary>
    /// Clears any hero equip UID that no longer matches a card UID in CardList, so removed cards
    /// leave no dangling equip slots.
    /// </summary>
    void HeroEquipCheck()
    {
        for(int i = 0; i < HeroDataList.Count; i++)
        {
            HeroData hdata = HeroDataList[i];
            for(int j = 0; j < hdata.EquipCardUID.Length; j++)
            {
                if(hdata.EquipCardUID[j] >0 && GetItemData(hdata.EquipCardUID[j]) == null)
                {
                    hdata.EquipCardUID[j] = 0;
                }
            }
        }
    }
    public void ChengjiuCheck()
    {
        // Slot 5 holds the owned hero count, which AddHero also keeps current.
        ChengjiuData[5] = HeroDataList.Count;
    }

    public int GetMovieBoxCDTime(int index)
    {
        // The base cooldown is 1 hour, or 2 hours for index 2. Without bPay it is 20 minutes, or
        // 30 minutes for index 2.
        int time = 60 * 60;
        if (index == 2)
            time = 60 * 60 * 2;
        if (!bPay)
        {
            time = 60 * 20;
            if (index == 2)
                time = 60 * 30;
        }
        System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
        // Example: without bPay, index 2 stamped 600 seconds ago gives 1800 - 600 = 1200. A stamp
        // more than one period in the future pushes cd above twice the time and yields 0.
        int cd = time - ((int)ts.TotalSeconds - timeStamp[index]);
        if (cd < 0)
            cd = 0;
        if (cd > time * 2)
            cd = 0;
        return cd;
    }
    public void SetMovieBoxCDTime(int index)
    {
        System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
        timeStamp[index] = (int)ts.TotalSeconds;
    }
    public void SetGiftTime()
    {
        System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
        GiftTime = (int)ts.TotalSeconds;
    }
    public int GetGiftTime()
    {
        int time = 60 * 20;
        if (!bPay)
        {
            time = 60 * 20;
        }
        System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
        int cd = time - ((int)ts.TotalSeconds - GiftTime);
        if (cd < 0)
            cd = 0;
        if (cd > time * 2)
            cd = 0;
        return cd;
    }
    public int GetDiamond()
    {
        // Returns the stored value plus baseRandom; for example, baseRandom 250 with _diamond -150
        // returns 100.
        return _diamond + baseRandom;
    }
    public void AddDiamond(int num)
    {
        _diamond += num;
        // Every change to diamonds, gold or bone raises this same event so listeners can refresh.
        GameEventMgr.Instance.ExecuteEvent(BattleConfig.GoldChange_event);
    }
    public void UseDiamond(int num)
    {
        _diamond -= num;
        // Clamping at -baseRandom keeps the returned balance from dropping below 0.
        if (_diamond < -baseRandom)
            _diamond = -baseRandom;
        GameEventMgr.Instance.ExecuteEvent(BattleConfig.GoldChange_event);
    }
    public int GetGold()
    {
        return _gold + baseRandom;
    }
    public void AddGold(int num)
    {
        _gold += num;
        GameEventMgr.Instance.ExecuteEvent(BattleConfig.GoldChange_event);
    }
    public void UseGold(int num)
    {
        _gold -= num;
        if (_gold < -baseRandom)
            _gold = -baseRandom;
        GameEventMgr.Instance.ExecuteEvent(BattleConfig.GoldChange_event);
    }
    public int GetBone()
    {
        return _bone + baseRandom;
    }
    public void AddBone(int num)
    {
        _bone += num;
        GameEventMgr.Instance.ExecuteEvent(BattleConfig.GoldChange_event);
    }
    public void UseBone(int num)
    {
        _bone -= num;
        if (_bone < -baseRandom)
            _bone = -baseRandom;
        GameEventMgr.Instance.ExecuteEvent(BattleConfig.GoldChange_event);
    }
    public static bool bPay = false;
    /// <summary>
    /// A hero already owned is not added twice, and ChengjiuData slot 5 is refreshed to the owned
    /// hero count.
    /// </summary>
    public void AddHero(int heroid)
    {
        if (!BHaveHero(heroid))
        {
            HeroData hData = new HeroData(heroid);
            HeroDataList.Add(hData);
        }
        ChengjiuData[5] = HeroDataList.Count;
    }

    public bool BHaveHero(int id)
    {
        for(int i = 0; i < HeroDataList.Count; i++)
        {
            if (HeroDataList[i].ID == id)
                return true;
        }
        return false;
    }
    public void AddKillMonster()
    {
        ChengjiuData[2]++;
    }
    public void AddKillBoss()
    {
        ChengjiuData[3]++;
    }
    public void AddOpenBox()
    {
        ChengjiuData[6]++;
    }
    public void SortCard()
    {
        CardList.Sort(Cardsort);
    }
    int Cardsort(CardData c1,CardData c2)
    {
        // When both cards have Type below 3, only the UID decides the order, newest first. A card
        // with Type 3 or above comes before one with Type below 3.
        if (c1.Config.Type < 3 && c2.Config.Type < 3)
        {
            return c2.UID.CompareTo(c1.UID);
        }
        // Otherwise, when the types differ, the higher Type sorts first.
        if (c1.Config.Type != c2.Config.Type)
        {
            return c2.Config.Type.CompareTo(c1.Config.Type);
           
        }
        // Two Type 3 cards sort by higher Quality, then higher Level, then lower Subtype.
        if (c1.Config.Type == c2.Config.Type && c2.Config.Type == 3)
        {
            if (c1.Config.Quality != c2.Config.Quality)
            {
                return c2.Config.Quality.CompareTo(c1.Config.Quality);
            }
            if(c1.Level != c2.Level)
            {
                return c2.Level.CompareTo(c1.Level);
            }
            if (c1.Config.Subtype != c2.Config.Subtype)
            {
                return c1.Config.Subtype.CompareTo(c2.Config.Subtype);
            }
        }
        // Remaining ties, including two cards of the same type above 3, fall back to ascending ID
        // and then ascending UID.
        if (c2.ID != c1.ID)
        {
            return c1.ID.CompareTo(c2.ID);
        }
        return c1.UID.CompareTo(c2.UID);
    }
    public void AddItem(int id,int num = 1)
    {
        CardData cdata;
        // IDs of 1000 or more stack onto the first card with that ID. Lower IDs always get a new
        // entry with its own UID.
        if (id >= 1000)
        {
            for (int i = 0; i < CardList.Count; i++)
            {
                if (CardList[i].ID == id )
                {
                    CardList[i].ChangeNum(num);
                    return;
                }
            }
        }
        cdata = new CardData(id);
        cdata.UID = GetCardUID();
        // A new card starts at count 1, so adding num - 1 leaves count num; a num of 1 or less
        // leaves count 1.
        if (num > 1)
        {
            cdata.ChangeNum(num - 1);
        }
        cdata.Level = 1;
        CardList.Add(cdata);
        

    }
    public void ChangeItemNum(int id,int num)
    {
        for(int i = 0; i < CardList.Count; i++)
        {
            if(CardList[i].ID == id)
            {
                // Only the first card with this ID changes, and it is removed once its count
                // reaches 0 or less.
                CardList[i].ChangeNum(-num);
                if(CardList[i].GetNum() <= 0)
                {
                    CardList.RemoveAt(i);
                }
                return;
            }
        }
    }
    public int GetItemNum(int id)
    {
        for (int i = 0; i < CardList.Count; i++)
        {
            if (CardList[i].ID == id)
            {
                return CardList[i].GetNum();
            }
        }
        return 0;
    }
    /// <summary>
    /// Looks up by UID, not by item ID, and returns null when nothing matches, which HeroEquipCheck
    /// relies on.
    /// </summary>
    public CardData GetItemData(int uid)
    {
        for (int i = 0; i < CardList.Count; i++)
        {
            if (CardList[i].UID == uid)
            {
                return CardList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the counter and then increments it; cardUIDIndex is saved and loaded with the file,
    /// so numbering resumes after a load.
    /// </summary>
    int GetCardUID()
    {
        return cardUIDIndex++;
    }
    public void RemoveItemByID(int id,int num)
    {
        for (int i = 0; i < CardList.Count; i++)
        {
            if (CardList[i].ID == id)
            {
                // A count above num is reduced; otherwise the whole entry is removed. For example,
                // count 3 with num 3 or 5 removes it.
                if(CardList[i].GetNum() > num)
                {
                    CardList[i].ChangeNum( -num);
                    return;
                }
                CardList.RemoveAt(i);
                return;
            }
        }
    }
    public void RemoveItemByUID(int uid, int num)
    {
        for (int i = 0; i < CardList.Count; i++)
        {
            if (CardList[i].UID == uid)
            {
                if (CardList[i].GetNum() > num)
                {
                    CardList[i].ChangeNum(-num);
                    return;
                }
                CardList.RemoveAt(i);
                return;
            }
        }
    }
    /// <summary>
    /// Writes fields in the exact order Load reads them, so any new field must be added at the same
    /// place in both.
    /// </summary>
    public void Save()
    {
        FileStream myStream = new FileStream(FilePath.GetDataFilePath(FileName), FileMode.OpenOrCreate, FileAccess.ReadWrite);
        BinaryWriter w = new BinaryWriter(myStream);
        w.Write(baseRandom);
        w.Write(_diamond);
        w.Write(_gold);
        w.Write(_bone);
        w.Write(cardUIDIndex);
        w.Write(HeroDataList.Count);
        for (int i = 0; i < HeroDataList.Count; i++)
        {
            HeroDataList[i].Save(w);
        }
        w.Write(CardList.Count);
        for (int i = 0; i < CardList.Count; i++)
        {
            CardList[i].Save(w);
        }
        for (int i = 0; i < 10; i++)
        {
            w.Write(ChengjiuData[i]);
            w.Write(ChengjiuStar[i]);
        }
        w.Write(TeachIndex);
        for(int i = 0; i < 6; i++)
        {
            w.Write(TeamIdList[i]);
        }
        for (int i = 0; i < 5; i++)
        {
            w.Write(TeamEquipCardUIDs[i]);
        }
        w.Write(TeamLeaderID);
        w.Write(bBuyfirst);
        w.Write(bBuyHero);
        w.Write(StageID);
        w.Write(StageProgressNum);
        for(int i = 0; i < 5; i++)
        {
            w.Write(timeStamp[i]);
        }
        w.Write(GiftTime);
        w.Write(JingjiChangNum);
        w.Write(goldboxOpenTimes);
        w.Write(Hero8MovieNum);
        w.Write(bduihuan1);
        w.Write(bduihuan2);
        w.Write(bduihuan3);
        w.Write(BossList.Count);
        for (int i = 0; i < BossList.Count; i++)
        {
            BossList[i].Save(w);
        }
        w.Write(OpenBossIDList.Count);
        for (int i = 0; i < OpenBossIDList.Count; i++)
        {
            w.Write(OpenBossIDList[i]);
        }
        w.Write(BossTimesAddTime);
        w.Write(BossTimes);

        w.Write(ShilaimuOpenIndex);
        w.Write(ShilaimuTimes);
        w.Write(ShilaimuTimesAddTime);
        for (int i = 0; i < 5; i++)
        {
            // ShilaimuDataList must hold five records at this point.
            ShilaimuDataList[i].Save(w);
        }
        ShiLianData.Instance.Save(w);


        w.Write(TeamTagIndex);

        for (int i = 0; i < 3; i++)
        {
            TeamTag[i].Save(w);
        }

        w.Close();
        myStream.Close();
        Debug.LogError("save");
    }
    /// <summary>
    /// Reads the file written by Save. A read failure is logged and ends reading, leaving the
    /// fields already read in place; the checks after the try then fill in what is missing.
    /// </summary>
    public void Load()
    {
        FileStream myStream = new FileStream(FilePath.GetDataFilePath(FileName), FileMode.Open, FileAccess.Read);
        BinaryReader r = new BinaryReader(myStream);
        bool bsucc = false;
        try
        {
            baseRandom = r.ReadInt32();
            _diamond = r.ReadInt32();
            _gold = r.ReadInt32();
            _bone = r.ReadInt32();
            cardUIDIndex = r.ReadInt32();
            int count = r.ReadInt32();
            HeroDataList.Clear();
            for (int i = 0; i < count; i++)
            {
                HeroData data = new HeroData();
                data.Load(r);
                HeroDataList.Add(data);

            }
            count = r.ReadInt32();
            CardList.Clear();
            for (int i = 0; i < count; i++)
            {
                CardData data = new CardData();
                data.Load(r);
                CardList.Add(data);
            }
            for (int i = 0; i < 10; i++)
            {
                ChengjiuData[i] = r.ReadInt32();
                ChengjiuStar[i] = r.ReadInt32();
            }
            TeachIndex = r.ReadInt32();
            for (int i = 0; i < 6; i++)
            {
                TeamIdList[i] = r.ReadInt32();
            }
            for (int i = 0; i < 5; i++)
            {
                TeamEquipCardUIDs[i] = r.ReadInt32();
            }
            TeamLeaderID = r.ReadInt32();
            bBuyfirst = r.ReadBoolean();
            bBuyHero = r.ReadBoolean();
            StageID = r.ReadInt32();
            StageProgressNum = r.ReadInt32();
            for (int i = 0; i < 5; i++)
            {
                timeStamp[i] = r.ReadInt32();
            }
            GiftTime = r.ReadInt32();
            JingjiChangNum = r.ReadInt32();
            goldboxOpenTimes = r.ReadInt32();
            Hero8MovieNum = r.ReadInt32();
            bduihuan1 = r.ReadBoolean();
            bduihuan2 = r.ReadBoolean();
            bduihuan3 = r.ReadBoolean();
            BossList.Clear();
            int bossCount = r.ReadInt32();
            for(int i = 0; i < bossCount; i++)
            {
                BossData bd = new BossData();
                bd.Load(r);
                BossList.Add(bd);
            }
            OpenBossIDList.Clear();
            int openCount = r.ReadInt32();
            for (int i = 0; i < openCount; i++)
            {
                OpenBossIDList.Add(r.ReadInt32());
            }
            BossTimesAddTime = r.ReadInt32();
            BossTimes = r.ReadInt32();
            ShilaimuOpenIndex = r.ReadInt32();
            ShilaimuTimes = r.ReadInt32();
            ShilaimuTimesAddTime = r.ReadInt32();
            ShilaimuDataList.Clear();
            for (int i = 0; i < 5; i++)
            {
                BossData bd = new BossData();
                bd.Load(r);
                ShilaimuDataList.Add(bd);
            }
            ShiLianData.Instance.Load(r);

            TeamTagIndex = r.ReadInt32();
            for (int i = 0; i < 3; i++)
            {
                TeamTag[i] = new TeamTagData();
            }
            for (int i = 0; i < 3; i++)
            {
                TeamTag[i].Load(r);
            }
            bsucc = true;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
        // A boss list that is still empty after the read is rebuilt from scratch.
        if (BossList.Count == 0)
            InitBoss();
        if (ShilaimuDataList.Count == 0)
            InitShilaimu();
        if (ShiLianData.Instance.Herodatas[0] == null)
            ShiLianData.Instance.ReInit();
        if (TeamTagIndex > 2)
            TeamTagIndex = 0;
        // After a failed read, team tag 0 is rebuilt from TeamIdList. With no leader, the first
        // positive hero ID becomes leader of both the tag and TeamLeaderID.
        if (!bsucc)
        {
            Debug.LogError("teamtag error");
            TeamTagIndex = 0;
            for (int i = 0; i < 3; i++)
            {
                TeamTag[i] = new TeamTagData();
            }
            TeamTag[0].TeamLeader = TeamLeaderID;
            for (int j = 0; j < 6; j++)
            {
                TeamTag[0].TeamID[j] = TeamIdList[j];
                
                if (TeamTag[0].TeamLeader == 0 && TeamTag[0].TeamID[j] > 0)
                {
                    TeamTag[0].TeamLeader = TeamTag[0].TeamID[j];
                    TeamLeaderID = TeamTag[0].TeamID[j];
                }
            }
        }
        
        // Slots holding a hero the player no longer owns are emptied, and an empty leader takes
        // the first remaining hero ID.
        for(int i = 0; i < 6; i++)
        {
            if (TeamIdList[i] > 0 && !BHaveHero(TeamIdList[i]))
                TeamIdList[i] = 0;
            if(TeamLeaderID == 0 && TeamIdList[i] > 0)
            {
                TeamLeaderID = TeamIdList[i];
            }
        }
        // A save at stage 6 with progress 45 moves on to stage 7 with progress 0.
        if(StageID == 6 && StageProgressNum == 45)
        {
            StageID = 7;
            StageProgressNum = 0;
        }

        r.Close();
        myStream.Close();
        // Runs after cards are loaded, so equip UIDs are checked against the loaded CardList.
        HeroEquipCheck();
        Debug.LogError("load");
    }
}

/// <summary>
/// One saved team: six hero ID slots and a leader ID, written and read in the same order.
/// </summary>
public class TeamTagData
{
    public int[] TeamID = new int[6];
    public int TeamLeader;
    public void Save(BinaryWriter w)
    {
        for (int i = 0; i < 6; i++)
        {
            w.Write(TeamID[i]);
        }
        w.Write(TeamLeader);
    }
    public void Load(BinaryReader r)
    {
        for (int i = 0; i < 6; i++)
        {
            TeamID[i] = r.ReadInt32();
        }
        TeamLeader = r.ReadInt32();
    }
}
