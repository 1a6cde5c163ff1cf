/*
 * Drives the shared GameData singleton through new games, currencies, items, heroes, bosses,
 * stages, cooldowns and save files, with expected numbers traced from a fresh start. Each test
 * first calls NewGame, which points GameData at a file name of its own and resets it, because the
 * singletons keep their state between tests. Save and Load work on that file in the persistent
 * data folder, so the file tests rely on NewGame deleting it first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its data in singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDataTests
{
    /// <summary>
    /// Deletes any earlier save under this name, which File.Delete allows when no file exists, so a
    /// later Load reads only what the test saved.
    /// </summary>
    static GameData NewGame(string fileName)
    {
        GameData gd = GameData.Instance;
        gd.FileName = fileName;
        File.Delete(FilePath.GetDataFilePath(fileName));
        // Init clears the heroes but not the cards: the game runs it once, on a fresh start.
        gd.CardList.Clear();
        gd.Init();
        return gd;
    }

    [Fact]
    public void NewGameStartsWithOneHeroThreeItemsAndTheFirstBossOpen()
    {
        GameData gd = NewGame("new");
        Assert.Equal(new[] { 0, 0, 0 }, new[] { gd.GetGold(), gd.GetDiamond(), gd.GetBone() });
        // Slot 1 of the six-place team holds hero 1, the only hero owned.
        Assert.Equal(new[] { 0, 1, 0, 0, 0, 0 }, gd.TeamIdList);
        Assert.Equal(1, gd.TeamLeaderID);
        Assert.Equal(1, gd.HeroDataList.Single().ID);
        Assert.Equal(new[] { 1000, 1001, 1002 }, gd.CardList.Select(c => c.ID));
        Assert.All(gd.CardList, c => Assert.Equal(1, c.GetNum()));
        Assert.Equal(6, gd.BossList.Count);
        Assert.Equal(new[] { 1101 }, gd.OpenBossIDList);
        Assert.Equal(6, gd.BossTimes);
        Assert.NotNull(gd.GetShilaimuData(4));
        // A new game fills the trial, and its last record is numbered AllHeroNum.
        Assert.Equal(GameData.AllHeroNum, ShiLianData.Instance.Herodatas[GameData.AllHeroNum - 1].ID);
        Assert.Equal(0, gd.TeamTagIndex);
        Assert.Equal(1, gd.TeamTag[0].TeamID[1]);
    }

    [Fact]
    public void CurrenciesAddUseFloorAtZeroAndRaiseTheGoldEvent()
    {
        GameData gd = NewGame("currency");
        int events = 0;
        GameEventMgr.Instance.RegisterEvent(BattleConfig.GoldChange_event, () => events++);
        gd.AddGold(100);
        gd.UseGold(30);
        gd.AddDiamond(5);
        gd.UseDiamond(6);
        gd.AddBone(2);
        gd.UseBone(1);
        // Gold is 100 - 30 = 70, diamonds 5 - 6 stop at 0 instead of going negative, and bone is 2
        // - 1 = 1.
        Assert.Equal(new[] { 70, 0, 1 }, new[] { gd.GetGold(), gd.GetDiamond(), gd.GetBone() });
        // The test expects all six calls, the diamond and bone ones included, to raise the gold
        // event.
        Assert.Equal(6, events);
    }

    [Fact]
    public void ItemsStackFromId1000AndCardsGoWhenTheirCountRunsOut()
    {
        GameData gd = NewGame("items");
        gd.AddItem(1000, 4);
        gd.AddItem(3);
        gd.AddItem(3);
        // Item 1000 stacks, so the starting 1 plus 4 makes 5.
        Assert.Equal(5, gd.GetItemNum(1000));
        // Item 3 does not stack: each AddItem makes a new card, taking UIDs 4 and 5 after the
        // starting items' 1 to 3.
        Assert.Equal(new[] { 4, 5 }, gd.CardList.Where(c => c.ID == 3).Select(c => c.UID));
        Assert.Equal(3, gd.GetItemData(5).ID);
        Assert.Null(gd.GetItemData(6));

        // ChangeItemNum takes the amount away, so 5 - 2 = 3.
        gd.ChangeItemNum(1000, 2);
        Assert.Equal(3, gd.GetItemNum(1000));
        // Item 1001 drops from 1 to 0 and leaves the list, as the final check shows.
        gd.ChangeItemNum(1001, 1);
        gd.RemoveItemByID(1000, 1);
        Assert.Equal(2, gd.GetItemNum(1000));
        // Removing 5 when only 2 are held removes the whole stack.
        gd.RemoveItemByID(1000, 5);
        gd.RemoveItemByUID(4, 1);
        Assert.Equal(new[] { 1002, 3 }, gd.CardList.Select(c => c.ID));
    }

    [Fact]
    public void SortCardPutsStackingItemsNewestFirstAndCardsByQualityLevelSubtype()
    {
        GameData gd = NewGame("sort");
        // The three starting stacks, UIDs 1 to 3, come back newest first.
        gd.SortCard();
        Assert.Equal(new[] { 3, 2, 1 }, gd.CardList.Select(c => c.UID));

        gd.CardList.Clear();
        // Clear does not reset the UIDs, so items 1, 2, 5, 1, 2 get UIDs 4 to 8, and UID 7 is the
        // second item 1.
        foreach (int id in new[] { 1, 2, 5, 1, 2 })
            gd.AddItem(id);
        gd.GetItemData(7).Level = 2;
        // UID 6 is item 5, the quality 3 card. UIDs 5 and 8, both item 2, come before UID 4
        // because item 2 has the lower subtype.
        gd.SortCard();
        // Quality 3 first; among quality 1 the higher level, then the lower subtype, then the lower UID.
        Assert.Equal(new[] { 6, 7, 5, 8, 4 }, gd.CardList.Select(c => c.UID));

        gd.CardList.Clear();
        // Items 5, 1000 and 1 take UIDs 9, 10 and 11.
        foreach (int id in new[] { 5, 1000, 1 })
            gd.AddItem(id);
        gd.SortCard();
        // Cards come before stacking items, whatever their UIDs.
        Assert.Equal(new[] { 9, 11, 10 }, gd.CardList.Select(c => c.UID));
    }

    [Fact]
    public void HeroesAreOwnedOnceAndCountedForTheAchievement()
    {
        GameData gd = NewGame("heroes");
        // The second AddHero(3) adds nothing, so heroes 1 and 3 make two, and achievement counter
        // 5 reads 2.
        gd.AddHero(3);
        gd.AddHero(3);
        Assert.Equal(2, gd.HeroDataList.Count);
        Assert.Equal(2, gd.ChengjiuData[5]);
        Assert.True(gd.BHaveHero(3));
        Assert.Equal(3, gd.GetHeroData(3).ID);
        Assert.Null(gd.GetHeroData(4));
        Assert.True(gd.BInTeam(1));
        Assert.False(gd.BInTeam(3));
        // Only hero 1 stands in the team; owning hero 3 does not place it there.
        Assert.Equal(1, gd.GetTeamHeroNum());
    }

    [Fact]
    public void WorldBossesLevelUpCoolDownAndOpenInOrder()
    {
        GameData gd = NewGame("bosses");
        BossData boss = gd.GetBossData(1101);
        // Boss 1101 at its starting level 10 has 50700 HP, and 25350 is half of that, so the bar
        // reads 0.5.
        Assert.Equal(50700, boss.GetBossMaxHP());
        boss.SetHP(25350);
        Assert.Equal(0.5f, boss.GetBossHpBarValue());
        // A kill raises the level from 10 to 15, sets current HP to 86500 and starts an
        // 1800-second cooldown. InRange allows for the clock ticking over one second.
        boss.KillBoss();
        Assert.Equal(15, boss.GetLevel());
        Assert.Equal(86500, boss.getBossCurrentHP());
        Assert.InRange(boss.GetBossLeftCDTime(), 1799, 1800);
        boss.killTime += 3600;
        Assert.Equal(0, boss.GetBossLeftCDTime());

        // Killing boss index 0 opens 1102, and a second kill adds no duplicate. Index 5, the last
        // of six, opens nothing.
        gd.KillBossCheckOpen(0);
        gd.KillBossCheckOpen(0);
        gd.KillBossCheckOpen(5);
        Assert.Equal(new[] { 1101, 1102 }, gd.OpenBossIDList);
        // Seven uses from the starting six stop at zero, and the refill timer is then set.
        for (int i = 0; i < 7; i++)
            gd.DelBossTimes();
        Assert.Equal(0, gd.BossTimes);
        Assert.NotEqual(0, gd.BossTimesAddTime);
    }

    [Fact]
    public void SlimeDungeonFindsBossesByIndexAndSpendsTries()
    {
        GameData gd = NewGame("slime");
        // Index 4 is the fifth slime boss, ID 604 at level 50. Index 5 is out of range and yields
        // null.
        Assert.Equal(604, gd.GetShilaimuData(4).ID);
        Assert.Equal(50, gd.GetShilaimuData(4).GetLevel());
        Assert.Null(gd.GetShilaimuData(5));
        gd.ShilaimuTimes = 1;
        gd.ShilaimuTimesAddTime = 0;
        gd.DelShilaimuTimes();
        // The second use, with no tries left, keeps the count at 0.
        gd.DelShilaimuTimes();
        Assert.Equal(0, gd.ShilaimuTimes);
        Assert.NotEqual(0, gd.ShilaimuTimesAddTime);
    }

    /// <summary>
    /// Records a fight on a ten-wave map through GameData. The cases below return true only when
    /// the recorded wave count rises.
    /// </summary>
    static bool Fight(int map, int wave, bool won)
    {
        Battlelogic.Instance.mapID = map;
        Battlelogic.Instance.currentStage = wave;
        Battlelogic.Instance.MaxStage = 10;
        Battlelogic.Instance.bSuccess = won;
        return GameData.Instance.UpdateStageInfo();
    }

    [Fact]
    public void StageAndArenaProgress()
    {
        GameData gd = NewGame("stage");
        // Map 100 is the arena. A win records the wave reached, 3, and a loss at wave 5 records
        // the 4 waves cleared. A win at wave 4 is no better than 4, so it returns false.
        Assert.True(Fight(100, 3, true));
        Assert.True(Fight(100, 5, false));
        Assert.False(Fight(100, 4, true));
        Assert.Equal(4, gd.JingjiChangNum);

        // On map 1 a loss at wave 1 clears 0 waves and returns false, while a loss at wave 6
        // records 5.
        Assert.False(Fight(1, 1, false));
        Assert.True(Fight(1, 6, false));
        Assert.Equal(5, gd.StageProgressNum);
        // Winning all 10 waves moves on to stage 2 with its progress back at 0. Maps 0 and 101
        // return false.
        Assert.True(Fight(1, 10, true));
        Assert.Equal(new[] { 2, 0 }, new[] { gd.StageID, gd.StageProgressNum });
        Assert.False(Fight(0, 10, true));
        Assert.False(Fight(101, 10, true));

        // On the last normal stage a full clear keeps the stage and leaves progress at 10.
        gd.StageID = GameData.MaxNormalStageNum;
        Assert.True(Fight(GameData.MaxNormalStageNum, 10, true));
        Assert.Equal(new[] { GameData.MaxNormalStageNum, 10 }, new[] { gd.StageID, gd.StageProgressNum });
    }

    [Fact]
    public void MovieBoxAndGiftCoolDowns()
    {
        GameData gd = NewGame("cooldown");
        gd.SetMovieBoxCDTime(0);
        gd.SetMovieBoxCDTime(2);
        gd.SetGiftTime();
        // Box 0 cools down for 1200 seconds, box 2 for 1800 and the gift for 1200. Box 1 was never
        // set and reads 0.
        Assert.InRange(gd.GetMovieBoxCDTime(0), 1199, 1200);
        Assert.InRange(gd.GetMovieBoxCDTime(2), 1799, 1800);
        Assert.InRange(gd.GetGiftTime(), 1199, 1200);
        Assert.Equal(0, gd.GetMovieBoxCDTime(1));
        // With bPay set, the same stamps give 3600 and 7200. The finally block clears the static
        // flag so other tests see it false.
        GameData.bPay = true;
        try
        {
            Assert.InRange(gd.GetMovieBoxCDTime(0), 3599, 3600);
            Assert.InRange(gd.GetMovieBoxCDTime(2), 7199, 7200);
        }
        finally
        {
            GameData.bPay = false;
        }
        gd.timeStamp[0] += 10000;
        Assert.Equal(0, gd.GetMovieBoxCDTime(0));
    }

    [Fact]
    public void AchievementCounters()
    {
        GameData gd = NewGame("achieve");
        gd.AddKillMonster();
        gd.AddKillBoss();
        gd.AddKillBoss();
        gd.AddOpenBox();
        gd.ChengjiuCheck();
        // Counter 2 counts monster kills, 3 boss kills, 5 heroes owned (still 1) and 6 opened
        // boxes.
        Assert.Equal(new[] { 1, 2, 1, 1 }, new[] { gd.ChengjiuData[2], gd.ChengjiuData[3], gd.ChengjiuData[5], gd.ChengjiuData[6] });
    }

    [Fact]
    public void SaveAndLoadKeepTheProgress()
    {
        GameData gd = NewGame("roundtrip");
        gd.AddDiamond(5);
        gd.AddGold(40);
        gd.AddBone(3);
        gd.AddItem(1000, 4);
        gd.AddItem(2);
        gd.AddHero(3);
        gd.GetHeroData(3).EquipCardUID[0] = 4;
        gd.TeamIdList[2] = 3;
        gd.TeamLeaderID = 3;
        gd.BossList[0].KillBoss();
        gd.StageID = 4;
        gd.StageProgressNum = 7;
        // The save holds gold 40, diamonds 5, bone 3, item 1000 at 1 + 4 = 5, and item 2 as UID 4
        // worn by hero 3. It also holds hero 3 in slot 2 as leader, boss 0 at level 15, and stage
        // 4 with 7 waves.
        gd.Save();

        // Init leaves the cards in place, so the exact list below shows that Load replaces them
        // rather than adding to them.
        gd.Init();
        gd.Load();
        Assert.Equal(new[] { 40, 5, 3 }, new[] { gd.GetGold(), gd.GetDiamond(), gd.GetBone() });
        Assert.Equal(new[] { "1000:1:5", "1001:2:1", "1002:3:1", "2:4:1" }, gd.CardList.Select(c => c.ID + ":" + c.UID + ":" + c.GetNum()));
        Assert.Equal(4, gd.GetHeroData(3).EquipCardUID[0]);
        Assert.Equal(new[] { 0, 1, 3, 0, 0, 0 }, gd.TeamIdList);
        Assert.Equal(3, gd.TeamLeaderID);
        Assert.Equal(15, gd.BossList[0].GetLevel());
        Assert.Equal(new[] { 4, 7 }, new[] { gd.StageID, gd.StageProgressNum });
        // The next UID follows the highest one loaded, 4, so the new card gets 5.
        gd.AddItem(5);
        Assert.Equal(5, gd.CardList.Last().UID);
    }

    [Fact]
    public void LoadingAMissingFileThrows()
    {
        // NewGame deleted the file, so Load has nothing to open.
        GameData gd = NewGame("missing");
        Assert.Throws<FileNotFoundException>(() => gd.Load());
    }

    [Fact]
    public void LoadRepairsTheTeamTheStageAndEquipSlots()
    {
        GameData gd = NewGame("repair");
        // Hero 5 is not owned, leader ID 0 names no hero, stage 6 claims 45 cleared waves, and
        // slot 1 wears UID 9, which no card has.
        gd.TeamIdList = new[] { 0, 5, 1, 0, 0, 0 };
        gd.TeamLeaderID = 0;
        gd.StageID = 6;
        gd.StageProgressNum = 45;
        gd.AddItem(2);
        gd.GetHeroData(1).EquipCardUID = new[] { 4, 9, 0, 0, 0 };
        gd.Save();

        gd.Load();
        // Load drops hero 5 from the team and makes hero 1 the leader. It counts stage 6 as
        // cleared and moves on to stage 7. It empties the slot holding UID 9 but keeps card 4, the
        // item 2 added above.
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 0 }, gd.TeamIdList);
        Assert.Equal(1, gd.TeamLeaderID);
        Assert.Equal(new[] { 7, 0 }, new[] { gd.StageID, gd.StageProgressNum });
        Assert.Equal(new[] { 4, 0, 0, 0, 0 }, gd.GetHeroData(1).EquipCardUID);
    }

    // A new game's file: 283 bytes up to the boss count; the last 712 bytes are the slime bosses,
    // the trial and the team presets.
    [Theory]
    [InlineData(290, true)]
    [InlineData(-700, false)]
    public void ACutShortFileLoadsWhatItCanAndRepairsTheRest(int cut, bool inBosses)
    {
        // A cut of 290 ends 7 bytes into the bosses. A cut of -700 keeps 12 of the last 712 bytes,
        // so it ends inside the slime bosses.
        GameData gd = NewGame("cut");
        gd.AddGold(25);
        gd.BossList[0].KillBoss();
        gd.GetShilaimuData(0).KillBoss();
        gd.Save();
        string path = FilePath.GetDataFilePath(gd.FileName);
        byte[] bytes = File.ReadAllBytes(path);
        File.WriteAllBytes(path, bytes.Take(cut > 0 ? cut : bytes.Length + cut).ToArray());

        // None of these changes made after the save may survive the Load. Gold goes back to 25,
        // the trial is refilled, and the team preset and its index return to their defaults.
        gd.AddGold(10);
        ShiLianData.Instance.Herodatas = new HeroData[GameData.AllHeroNum];
        gd.TeamTag[0].TeamID[1] = 0;
        gd.TeamTagIndex = 2;
        gd.Load();

        Assert.Equal(25, gd.GetGold());
        // The section that was cut short starts afresh at level 10; the other keeps its kill.
        Assert.Equal(inBosses ? 10 : 15, gd.BossList[0].GetLevel());
        Assert.Equal(inBosses ? 15 : 10, gd.GetShilaimuData(0).GetLevel());
        Assert.Equal(1, ShiLianData.Instance.Herodatas[0].ID);
        Assert.Equal(0, gd.TeamTagIndex);
        Assert.Equal(1, gd.TeamTag[0].TeamID[1]);
        Assert.Equal(1, gd.TeamTag[0].TeamLeader);
    }

    [Fact]
    public void TheFirstStartBeginsANewGameAndALaterOneLoadsIt()
    {
        // The first Awake finds no file and begins and saves a new game. The second finds the save
        // with 7 gold and loads it over the reset.
        GameData gd = NewGame("start");
        GameObject game = new GameObject();
        game.AddComponent<GameStart>();
        game.SendMessage("Awake");
        Assert.True(File.Exists(FilePath.GetDataFilePath("start")));
        gd.AddGold(7);
        gd.Save();

        gd.Init();
        game.SendMessage("Awake");
        Assert.Equal(7, gd.GetGold());
    }
}
