using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonTests
{
    static RoomStats Stats => RoomStats.roomStats;

    static GameRoom Current => PlayerStats.playerStats.gameRoom.GetComponent<GameRoom>();

    // From the main menu to the first level, until its dungeon is generated and the start room stands.
    static IEnumerable<string> StartRun(System.Action arrange = null)
    {
        yield return "click StartGame";
        yield return "click startKnife";
        yield return "frames 2";
        arrange?.Invoke();
        for (int i = 0; i < 100 && PlayerStats.playerStats.gameRoom == null; i++)
        {
            yield return "frames 10";
        }
        yield return "frames 2";
    }

    // Clears the current room as a fight would: each enemy of each wave takes a killing blow.
    static IEnumerable<string> ClearRoom()
    {
        for (int i = 0; i < 100 && !Current.isCompleted; i++)
        {
            foreach (EntityStats enemy in Object.FindObjectsOfType(typeof(EntityStats)).Cast<EntityStats>())
            {
                enemy.DealDamage(1000000);
            }
            yield return "frames 10";
        }
    }

    // Walks from where the player stands through the door on that side (0 up, 1 right, 2 down, 3 left).
    static IEnumerable<string> Through(int side)
    {
        Vector2 p = PlayerStats.playerStats.player.transform.position;
        float off = side % 2 == 0 ? p.x : p.y;
        string across = side % 2 == 0 ? (off > 0 ? "A" : "D") : (off > 0 ? "S" : "W");
        yield return "hold " + across;
        yield return "frames " + (int)(Mathf.Abs(off) / (PlayerStats.playerStats.speed * 0.02f));
        yield return "release " + across;
        int x = Stats.currX, y = Stats.currY;
        string key = "WDSA"[side].ToString();
        yield return "hold " + key;
        for (int i = 0; i < 100 && Stats.currX == x && Stats.currY == y; i++)
        {
            yield return "frames 5";
        }
        yield return "release " + key;
        yield return "frames 2";
    }

    // The sides to walk through, room after room, from the current room to the room at (x, y).
    static List<int> Path(int x, int y)
    {
        (int, int) from = (Stats.currX, Stats.currY);
        Dictionary<(int, int), ((int, int) cell, int side)> came = new Dictionary<(int, int), ((int, int), int)> { [from] = (from, -1) };
        Queue<(int, int)> queue = new Queue<(int, int)>(new[] { from });
        while (queue.Count > 0)
        {
            (int cx, int cy) = queue.Dequeue();
            for (int side = 0; side < 4; side++)
            {
                (int, int) next = (cx + (int)Stats.getDir(side).x, cy + (int)Stats.getDir(side).y);
                if (Stats.getRoom(cx, cy).wallDirs[side] == 0 && !came.ContainsKey(next) && Stats.getRoom(next.Item1, next.Item2) != null)
                {
                    came[next] = ((cx, cy), side);
                    queue.Enqueue(next);
                }
            }
        }
        List<int> sides = new List<int>();
        for ((int, int) c = (x, y); c != from; c = came[c].cell)
        {
            sides.Insert(0, came[c].side);
        }
        return sides;
    }

    static IEnumerable<string> WalkTo(Room room) => Path(room.gridX, room.gridY).SelectMany(side => ClearRoom().Concat(Through(side)));

    // The rules that the generation keeps: one room a cell, next to the one that made it, about
    // maxRooms of them, a wall on each side with no neighbour and an opening on each side with one.
    static void AssertDungeon()
    {
        List<Room> rooms = Stats.rooms;
        Assert.True(Stats.roomsMade >= Stats.maxRooms - 2);
        Assert.Equal(rooms.Count, rooms.Select(r => (r.gridX, r.gridY)).Distinct().Count());
        foreach (Room room in rooms)
        {
            Assert.Equal(new Vector3(room.gridX, room.gridY) * Stats.roomSize, room.transform.position);
            for (int side = 0; side < 4; side++)
            {
                Vector2 d = Stats.getDir(side);
                Assert.Equal(Stats.getRoom(room.gridX + (int)d.x, room.gridY + (int)d.y) == null ? 1 : 0, room.wallDirs[side]);
            }
        }
        Room boss = rooms.Last();
        Assert.Equal(Room.type.BOSS, boss.roomType);
        Assert.Single(rooms, r => r.roomType == Room.type.BOSS);
        Assert.Equal("bossMarker(Clone)", boss.transform.GetChild(0).name);
    }

    [Fact]
    public void ALevelGeneratesConnectedRoomsWithABossRoomAndItsPointer()
    {
        string output = Play.Run(new Typed(StartRun().Append("screen")));
        AssertDungeon();
        Room boss = Stats.rooms.Last();
        Transform pointer = GameObject.Find("bossPointer(Clone)").transform;
        Assert.True(new Vector2(boss.gridX, boss.gridY).normalized == ((Vector2)(pointer.position - pointer.parent.position)).normalized);
        string screen = Play.Last(output);
        Assert.Contains("camera MinimapCamera at (0, 0) size 80", screen);
        Assert.Equal(4, screen.Split("object door(Clone) [Untagged]").Length - 1 + screen.Split("object closedWall(Clone) [Wall]").Length - 1);
        Assert.Contains("object bossMarker(Clone)", screen);
    }

    [Fact]
    public void TooFewRoomsAreGrownAgainFromTheLastRoomUntilThereAreEnough()
    {
        Play.Run(new Typed(StartRun(() => Stats.maxRooms = 20)), 2);
        AssertDungeon();
        Assert.Contains(Stats.rooms, r => r.maxBranches == 200);
    }

    [Fact]
    public void ADoorLeadsToTheNextRoomWhoseWavesComeOneAfterAnotherAndWhichStaysCleared()
    {
        Room target = null;
        int banked = -1, floor = 0;
        List<string> waves = new List<string>();
        IEnumerable<string> Session()
        {
            foreach (string line in StartRun())
            {
                yield return line;
            }
            target = Stats.rooms.First(r => r.roomLayout.name == "layoutTwoWaves");
            List<int> path = Path(target.gridX, target.gridY);
            foreach (string line in WalkTo(target).Append("screen"))
            {
                yield return line;
            }
            for (int i = 0; i < 100 && !Current.isCompleted; i++)
            {
                waves.Add(string.Join(" ", Object.FindObjectsOfType(typeof(EntityStats)).Select(e => e.name).OrderBy(n => n)));
                foreach (EntityStats enemy in Object.FindObjectsOfType(typeof(EntityStats)).Cast<EntityStats>())
                {
                    enemy.DealDamage(1000000);
                }
                yield return "frames 10";
            }
            yield return "frames 5";
            yield return "screen";
            int back = Stats.getOpposite(path.Last());
            floor = Object.FindObjectsOfType(typeof(CurrencyPickup)).Cast<CurrencyPickup>().Where(c => c.currObj == CurrencyPickup.pickUpObject.COIN).Sum(c => c.pickupGain);
            banked = PlayerStats.playerStats.coins + floor;
            foreach (string line in Through(back))
            {
                yield return line;
            }
            banked -= PlayerStats.playerStats.coins;
            foreach (string line in Through(path.Last()).Append("screen"))
            {
                yield return line;
            }
        }
        string[] screens = Play.Run(new Typed(Session()), 4).Split("> screen");
        Assert.Contains("camera MinimapCamera at (" + target.gridX * 20 + ", " + target.gridY * 20 + ")", screens[1]);
        Assert.Contains("sprite doorClosed", screens[1]);
        Assert.DoesNotContain("sprite doorOpen", screens[1]);
        Assert.Contains("object grunt", screens[1]);
        Assert.Equal("grunt mage shotgunner", waves.First());
        Assert.Contains("bouncy electric", waves);
        Assert.Contains("grunt(Clone)", waves.Last());
        Assert.DoesNotContain("sprite doorClosed", screens[2]);
        Assert.Contains("sprite doorOpen", screens[2]);
        Assert.Contains("camera MinimapCamera at (" + target.gridX * 20 + ", " + target.gridY * 20 + ")", screens[3]);
        Assert.DoesNotContain("[Enemy]", screens[3]);
        Assert.DoesNotContain("sprite doorClosed", screens[3]);
        Assert.Equal(Room.comp.COMPLETED, target.completion);
        Assert.True(floor > 0);
        Assert.Equal(0, banked);
        Assert.DoesNotContain("object coin", screens[3]);
    }

    [Fact]
    public void EachBossRoomsPortalLeadsToTheNextLevelWithTheRunAndTheLastToTheCredits()
    {
        List<(int scene, int coins, int coinText, Object stats, int overlays)> arrivals = new List<(int, int, int, Object, int)>();
        IEnumerable<string> Session()
        {
            foreach (string line in StartRun())
            {
                yield return line;
            }
            for (int level = 2; level <= 4; level++)
            {
                foreach (string line in WalkTo(Stats.rooms.Last()).Concat(ClearRoom()))
                {
                    yield return line;
                }
                int coins = PlayerStats.playerStats.coins;
                Vector2 p = PlayerStats.playerStats.player.transform.position;
                string key = Mathf.Abs(p.x) > Mathf.Abs(p.y) ? (p.x > 0 ? "A" : "D") : (p.y > 0 ? "S" : "W");
                yield return "hold " + key;
                for (int i = 0; i < 100 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == level; i++)
                {
                    yield return "frames 5";
                }
                yield return "release " + key;
                arrivals.Add((UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, coins, level < 4 ? int.Parse(PlayerStats.playerStats.coinText.text) : -1, PlayerStats.playerStats,
                    GameObject.FindGameObjectsWithTag("UIOverlay").Length));
                if (level < 4)
                {
                    foreach (string line in StartRun().Skip(3))
                    {
                        yield return line;
                    }
                }
            }
            yield return "frames 2";
            yield return "screen";
        }
        string output = Play.Run(new Typed(Session()), 5);
        Assert.Equal(new[] { 3, 4, 1 }, arrivals.Select(a => a.scene));
        Assert.True(arrivals[0].coins > 0);
        Assert.Equal(arrivals[0].coins, arrivals[0].coinText);
        Assert.Equal(arrivals[1].coins, arrivals[1].coinText);
        Assert.Same(arrivals[0].stats, arrivals[1].stats);
        Assert.Equal(new[] { 1, 1 }, arrivals.Take(2).Select(a => a.overlays));
        Assert.Contains("scene 1", Play.Last(output));
        Assert.DoesNotContain("UI Overlay", Play.Last(output));
    }
}
