/*
 * These xUnit facts check the game's rules. The first two classes build a Scoreboard and a
 * RoomData directly and test score insertion and tile flattening. RulesTests inherits GameTest,
 * and its constructor resets level variables and loads Level1 before each fact. It then drives the
 * live game's high-score check, level progression, wall colours, grid collision and sight, tunnels
 * and zombie placement. Pixel positions assume 36-pixel tiles in a 35 by 20 room.
 */
using System;
using System.Threading.Tasks;
using CustomGameData;
using Microsoft.Xna.Framework;
using Xunit;

namespace BrameVel.Tests
{
    public class ScoreboardTests
    {
        [Fact]
        public void ScoresFillEmptySlotsInDescendingOrderWithTheNewerOfATieFirst()
        {
            // The second 300 ("CCC") lands ahead of the earlier 300 ("AAA"), so a new score goes
            // before equal ones already in the table, and unused slots stay 0.
            Scoreboard board = new Scoreboard();
            board.InsertHighScore(300, "AAA");
            board.InsertHighScore(500, "BBB");
            board.InsertHighScore(300, "CCC");

            Assert.Equal(new[] { 500, 300, 300, 0, 0, 0, 0, 0, 0, 0 }, board.top10);
            Assert.Equal(new[] { "BBB", "CCC", "AAA" }, board.top10Initials[0..3]);
            Assert.Equal(500, board.GetHighScore());
        }

        [Fact]
        public void AFullTableLosesItsFirstLowestScore()
        {
            Scoreboard board = new Scoreboard();
            // Overwriting slot 8 with 23 gives the default table two 23s, at slots 8 and 9.
            // Inserting 100 takes slot 8 and drops "OLD", the first of the lowest, while "MOO"
            // keeps 23 in slot 9.
            board.loadDefaultScores();
            board.top10[8] = 23;
            board.top10Initials[8] = "OLD";
            board.InsertHighScore(100, "NEW");

            Assert.Equal(new[] { 5000, 4000, 3679, 2500, 2010, 888, 420, 300, 100, 23 }, board.top10);
            Assert.Equal("NEW", board.top10Initials[8]);
            Assert.Equal("MOO", board.top10Initials[9]);
        }
    }

    public class RoomDataTests
    {
        [Fact]
        public void ItemsFlattenEachColumnWithAMarkerAndRebuildTheGrid()
        {
            // Width and Height are strings. Items walks the 2 by 3 grid column by column and
            // appends a marker tile after each column, giving 2 × (3 + 1) = 8 entries. The markers
            // sit at indices 3 and 7, and tiles[1,0] follows at index 4.
            RoomData room = new RoomData();
            room.Width = "2";
            room.Height = "3";
            TileData[,] tiles = new TileData[2, 3];
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 3; j++)
                    tiles[i, j] = new TileData { textureName = "t" + i + j, tileType = "Passable" };
            room.setTiles(tiles);

            TileData[] items = room.Items;
            Assert.Equal(8, items.Length);
            Assert.Equal("LineENDINGstring", items[3].tileType);
            Assert.Equal("LineENDINGstring", items[7].textureName);
            Assert.Same(tiles[1, 0], items[4]);

            // Setting Items on a fresh RoomData rebuilds a 2 by 3 grid from the marker positions
            // alone, without Width or Height set. The grid holds the same tile objects.
            RoomData copy = new RoomData();
            copy.Items = items;
            Assert.Equal(2, copy.tiles.GetLength(0));
            Assert.Equal(3, copy.tiles.GetLength(1));
            Assert.Same(tiles[1, 2], copy.tiles[1, 2]);
        }
    }

    public class RulesTests : GameTest
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every fact starts from reset variables and
        /// a freshly loaded Level1.
        /// </summary>
        public RulesTests()
        {
            Frames(1);
            game.saveLoad.ResetLevelVariables();
            game.saveLoad.LoadMap("Level1");
        }

        [Fact]
        public void OnlyAScoreAboveTheLowestOfTheTableIsAHighScore()
        {
            // The default table's lowest entry is 23. A score equal to it does not count, but 24
            // does, so a score must be strictly greater.
            game.scoreScreen.loadDefaultScores();
            game.live.score = 23;
            Assert.False(game.gameOver.CheckHighScore());
            game.live.score = 24;
            Assert.True(game.gameOver.CheckHighScore());
        }

        [Fact]
        public void LevelsCycleThroughTheTenMapsWithAWallColourForEachBandOfTen()
        {
            game.endLevelCutScene.newGameReset();
            for (int level = 2; level <= 21; level++)
            {
                game.endLevelCutScene.setUpNextLevel();
                // Levels wrap through the ten maps: level 11 gives (11 − 1) % 10 + 1 = 1, and so
                // does level 21.
                Assert.Equal((level - 1) % 10 + 1, game.endLevelCutScene.selector);
                Color expected = level <= 10 ? new Color(9, 150, 9) : level <= 20 ? Color.DarkRed : Color.Goldenrod;
                Assert.Equal(expected, game.live.currentRoom.color);
            }
        }

        [Fact]
        public void WallsOnLevels251To256CycleThroughNineColours()
        {
            // Each Update gets 400 ms of elapsed time. At level 251, eight updates reach (255, 0,
            // 144) and the ninth moves on to (220, 37, 1).
            game.endLevelCutScene.levelCounter = 251;
            GameTime step = new GameTime(System.TimeSpan.Zero, System.TimeSpan.FromMilliseconds(400));
            for (int i = 0; i < 8; i++)
                game.live.currentRoom.Update(step, game);
            Assert.Equal(new Color(255, 0, 144), game.live.currentRoom.color);
            game.live.currentRoom.Update(step, game);
            Assert.Equal(new Color(220, 37, 1), game.live.currentRoom.color);
        }

        [Fact]
        public void GridTestsFindWallsAndSightAlongOpenRowsAndColumns()
        {
            gridFunctions grid = game.gridFunc;
            // On Level1, true means the tiles in that direction are open, and false means a wall.
            Assert.True(grid.testUp(TileRect(4, 5)));
            Assert.False(grid.testUp(TileRect(5, 4)));
            Assert.False(grid.testDown(TileRect(14, 16)));
            Assert.False(grid.testLeft(TileRect(4, 5)));
            Assert.False(grid.testRight(TileRect(29, 4)));

            // The player's narrower span slips past a wall corner that the full span catches.
            Rectangle offCorner = new Rectangle(4 * 36 + 10, 6 * 36, 36, 36);
            Assert.False(grid.testUp(offCorner));
            Assert.True(grid.playerTestUp(offCorner));

            // Sight holds along open row 4 and open column 4. It fails where a wall lies between
            // (5,4) and (5,10), and between tiles that share neither row nor column.
            Assert.True(grid.hasSight(TileRect(5, 4), TileRect(20, 4)));
            Assert.True(grid.hasSight(TileRect(4, 16), TileRect(4, 4)));
            Assert.False(grid.hasSight(TileRect(5, 4), TileRect(5, 10)));
            Assert.False(grid.hasSight(TileRect(5, 4), TileRect(9, 7)));

            // Offsetting by 11 px leaves 25 px of overlap, which counts as a hit, while 12 px
            // leaves 24 px and does not.
            Assert.True(grid.smallCollisionCheck(TileRect(5, 4), new Rectangle(5 * 36 + 11, 4 * 36, 36, 36)));
            Assert.False(grid.smallCollisionCheck(TileRect(5, 4), new Rectangle(5 * 36 + 12, 4 * 36, 36, 36)));

            // With the last column and row open, a rect reaching past them is tested up to the
            // room's edge, and every test ends.
            for (int i = 0; i < 35; i++)
                game.live.currentRoom.tiles[i, 19] = game.live.currentRoom.tiles[4, 4];
            // Tile (4,4) serves as the open tile copied into the last row (19) and last column
            // (34).
            for (int j = 0; j < 20; j++)
                game.live.currentRoom.tiles[34, j] = game.live.currentRoom.tiles[4, 4];
            // 1240 + 36 = 1276 passes the room's right edge at 35 × 36 = 1260, and 700 + 36 = 736
            // passes the bottom edge at 20 × 36 = 720.
            Rectangle pastLastColumn = new Rectangle(1240, 4 * 36, 36, 36);
            Rectangle pastLastRow = new Rectangle(5 * 36, 700, 36, 36);
            Func<bool>[] edgeTests =
            {
                () => grid.testUp(pastLastColumn), () => grid.testDown(pastLastColumn),
                () => grid.playerTestUp(pastLastColumn), () => grid.playerTestDown(pastLastColumn),
                () => grid.testLeft(pastLastRow), () => grid.testRight(pastLastRow),
                () => grid.playerTestLeft(pastLastRow), () => grid.playerTestRight(pastLastRow),
            };
            foreach (Func<bool> edgeTest in edgeTests)
            {
                // Each test runs on a worker task with a two-second limit, so a test that never
                // returns fails the fact instead of hanging it. Result is read only after Wait
                // returns true.
                Task<bool> run = Task.Run(edgeTest);
                Assert.True(run.Wait(2000) && run.Result);
            }
        }

        [Fact]
        public void TunnelExitsSitAtTheOuterEndsAndSendThePlayerToTheOtherMouthOnce()
        {
            Tunnels tunnels = game.live.tunnels;
            tunnels.SetTunnelExits();
            // Each exit is a 42-pixel square that extends a tile by 3 px on every side. Tunnel A
            // sits on row 7 and tunnel B on row 13, with mouths at columns 1 and 32.
            Assert.Equal(new Rectangle(33, 7 * 36 - 3, 42, 42), tunnels.tunnelAExit);
            Assert.Equal(new Rectangle(32 * 36 - 3, 7 * 36 - 3, 42, 42), tunnels.tunnelAExitTwo);
            Assert.Equal(new Rectangle(33, 13 * 36 - 3, 42, 42), tunnels.tunnelBExit);
            Assert.Equal(new Rectangle(32 * 36 - 3, 13 * 36 - 3, 42, 42), tunnels.tunnelBExitTwo);

            Player player = game.live.player;
            player.myRect = TileRect(1, 13);
            tunnels.playerTunnelCheck();
            Assert.Equal(TileRect(32, 13), player.myRect);
            // A second check leaves the player at (32,13). Only after tunnelMark is cleared does
            // the next check send the player back to (1,13).
            tunnels.playerTunnelCheck();
            Assert.Equal(TileRect(32, 13), player.myRect);

            player.tunnelMark = false;
            tunnels.playerTunnelCheck();
            Assert.Equal(TileRect(1, 13), player.myRect);
        }

        [Fact]
        public void ZombiesSpawnOnFreePassableTilesAwayFromThePlayer()
        {
            // Across 40 placements, each zombie's tile (pixel position ÷ 36) must be more than 5
            // tiles from (14,16) on at least one axis. It must also lie outside column 14 and row
            // 16, be passable, and be unused by any other zombie.
            for (int i = 0; i < 40; i++)
                game.live.zombies.PlaceZombie();

            bool[,] taken = new bool[35, 20];
            foreach (Zombie zombie in game.live.zombies.zombies)
            {
                int x = zombie.myRect.X / 36, y = zombie.myRect.Y / 36;
                Assert.True(System.Math.Abs(x - 14) > 5 || System.Math.Abs(y - 16) > 5);
                Assert.NotEqual(14, x);
                Assert.NotEqual(16, y);
                Assert.Equal(TileType.Passable, game.live.currentRoom.tiles[x, y].getTileType());
                Assert.False(taken[x, y]);
                taken[x, y] = true;
            }
        }
    }
}
