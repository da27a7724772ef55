/*
 * Plays the maze through GameTest's helpers and checks the rules the game keeps: what level one
 * loads, walls, donut, chainsaw and damsel scores, tunnels, level changes, pause, game over with
 * initials, sign-out, music and the zombie cap. To reach a state quickly the tests write game.live
 * and game.gameState directly instead of playing up to it. ToMaze turns normal spawning off, so
 * every zombie here is one a test adds through AddZombie, which makes it active at once. Kill and
 * EatLastDonut build on that to stage a kill or the end of a level.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace BrameVel.Tests
{
    public class PlayTests : GameTest
    {
        [Fact]
        public void PlayLoadsLevelOneAndPlaysTheOpeningCutSceneThenGoesLive()
        {
            ToMenu();
            Press(Buttons.Start);

            // After PLAY the game has written scores.xml in the BrameVel container under this
            // test's save root.
            Assert.True(File.Exists(Path.Combine(saves, "BrameVel", "scores.xml")));
            Assert.Equal(5000, game.scoreScreen.top10[0]);
            Assert.Equal(173, game.live.donuts.donutCounter);
            Assert.Equal(4, Field<Rectangle[]>(game.live.chainSaws, "chainSaws").Length);
            // Tiles are 36 pixels, so each tunnel mouth is three tiles wide: columns 1 to 3 or 30
            // to 32, on rows 7 and 13.
            Assert.Equal(new Rectangle(36, 7 * 36, 108, 36), game.live.tunnels.tunnelARect);
            Assert.Equal(new Rectangle(30 * 36, 7 * 36, 108, 36), game.live.tunnels.tunnelARectTwo);
            Assert.Equal(new Rectangle(36, 13 * 36, 108, 36), game.live.tunnels.tunnelBRect);
            Assert.Equal(new Rectangle(30 * 36, 13 * 36, 108, 36), game.live.tunnels.tunnelBRectTwo);
            Assert.Equal(TileRect(14, 16), game.live.player.myRect);
            Assert.Equal(2, game.live.lives);
            Assert.Equal(0, game.live.score);

            Assert.Equal(Game1.GameState.cutScene, game.gameState);
            // The footsteps are playing one frame into the opening cut scene, and 600 frames
            // bounds the whole scene.
            Frames(1);
            Assert.Equal(SoundState.Playing, Field<SoundEffectInstance>(game.cutScenes, "footStepsInstance").State);
            FramesUntil(() => game.gameState == Game1.GameState.Live, 600);
        }

        [Fact]
        public void WallsStopThePlayerAndEachDonutScoresTwelveUpToAnExtraLife()
        {
            ToMaze();
            Rectangle start = game.live.player.myRect;
            // A wall lies below the start tile, so holding Down leaves the player where they were.
            Hold(Buttons.DPadDown, 10);
            Assert.Equal(start, game.live.player.myRect);

            // Starting at 3990, the first donut already takes the score past 4000 (3990 + 12 =
            // 4002). Lives going from 2 to 3 shows an extra life came during this walk.
            game.live.score = 3990;
            Hold(Buttons.DPadLeft, 15);
            Assert.True(game.live.player.myRect.X < start.X);
            Assert.Equal(start.Y, game.live.player.myRect.Y);
            // Score gained is 12 per donut eaten: five donuts leave donutCounter at 168 and add
            // 60.
            Assert.Equal(12 * (173 - game.live.donuts.donutCounter), game.live.score - 3990);
            Assert.Equal(3, game.live.lives);
        }

        [Fact]
        public void AChainsawKillScores100ThenEachNextOneMoreAndWithoutItAZombieEatsThePlayer()
        {
            ToMaze();
            Rectangle start = game.live.player.myRect;
            // Tile (5,16) is on the start row, left of the start at (14,16); walking left from
            // there picks up a chainsaw within 15 frames.
            game.live.player.myRect = TileRect(5, 16);
            Hold(Buttons.DPadLeft, 15);
            Assert.True(game.live.player.sawMode);

            int score = game.live.score;
            // The first kill adds 100 and the second 200, so two kills total 300.
            Kill();
            Assert.Equal(score + 100, game.live.score);
            Kill();
            Assert.Equal(score + 300, game.live.score);

            // With the saw off, a zombie on the player eats them. A life is lost (2 to 1), the
            // player is back at the start and blinking, and the zombies are cleared.
            game.live.player.sawOff();
            AddZombie(game.live.player.myRect);
            FramesUntil(() => game.live.player.eating, 5);
            FramesUntil(() => !game.live.player.eating, 120);
            Assert.Equal(1, game.live.lives);
            Assert.True(game.live.player.blinking);
            Assert.Equal(start, game.live.player.myRect);
            Assert.Empty(game.live.zombies.zombies);
        }

        [Fact]
        public void TheDamselScores420AndATunnelMovesThePlayerToItsOtherMouth()
        {
            ToMaze();
            game.live.damsel.SpawnDamsel();
            // The damsel appears at (36, 252), tile (1,7), the left mouth of tunnel A.
            Assert.Equal(new Point(36, 7 * 36), game.live.damsel.myRect.Location);
            int score = game.live.score;
            // Putting the damsel on the player starts the kiss within 5 frames; the 420 is counted
            // once it ends.
            game.live.damsel.myRect = game.live.player.myRect;
            FramesUntil(() => game.live.player.kissing, 5);
            FramesUntil(() => !game.live.player.kissing, 120);
            Assert.Equal(score + 420, game.live.score);

            // Tile (4,7) is just right of tunnel A's left mouth (columns 1 to 3). Walking left
            // enters it and comes out at the right mouth, at x 1080 or more, on the same row at y
            // 252.
            game.live.player.myRect = TileRect(4, 7);
            pad.Hold(Buttons.DPadLeft, true);
            FramesUntil(() => game.live.player.myRect.X >= 30 * 36, 60);
            pad.Hold(Buttons.DPadLeft, false);
            Assert.Equal(7 * 36, game.live.player.myRect.Y);
        }

        [Fact]
        public void TheLastDonutCompletesTheLevelThenTheNextLevelsLoadAndLevelThreePlaysItsCutScene()
        {
            ToMaze();
            EatLastDonut();
            Assert.Equal(Game1.GameState.EndLevelCutScene, game.gameState);
            FramesUntil(() => game.gameState == Game1.GameState.Live, 200);
            // Level two brings back all 173 donuts and cuts sawMax to 4820.
            Assert.Equal(2, game.endLevelCutScene.levelCounter);
            Assert.Equal(173, game.live.donuts.donutCounter);
            Assert.Equal(4820, game.live.player.sawMax);

            FramesUntil(() => !game.live.player.blinking, 120);
            EatLastDonut();
            // After level two the end-of-level scene leads to a cut scene instead of straight to
            // Live, because level three plays its own.
            FramesUntil(() => game.gameState != Game1.GameState.EndLevelCutScene, 200);
            Assert.Equal(Game1.GameState.cutScene, game.gameState);
            Assert.Equal(3, game.endLevelCutScene.levelCounter);
            // Level three sets the player's speed to 0.9 and cuts sawMax by another 200, from 4820
            // to 4620.
            Assert.Equal(0.9f, game.live.speedSeter.playerNormalSpeed);
            Assert.Equal(4620, game.live.player.sawMax);
        }

        [Fact]
        public void StartPausesAndStartOrBResumesAndYOpensSoundOptionsInsideThePause()
        {
            ToMaze();
            // Start pauses and B resumes. Inside the pause, Y opens sound options, and Start then
            // closes only that panel, so a second Start is needed to resume.
            Press(Buttons.Start);
            Assert.Equal(Game1.GameState.PauseMenu, game.gameState);
            Press(Buttons.B);
            Assert.Equal(Game1.GameState.Live, game.gameState);
            Press(Buttons.Start);
            Press(Buttons.Y);
            Assert.True(game.paused.soundOpen);
            Press(Buttons.Start);
            Assert.False(game.paused.soundOpen);
            Assert.Equal(Game1.GameState.PauseMenu, game.gameState);
            Press(Buttons.Start);
            Assert.Equal(Game1.GameState.Live, game.gameState);
        }

        [Fact]
        public void ATopTenScoreTakesInitialsAndIsSavedWhileALowScoreGoesStraightOn()
        {
            ToMaze();
            // 3000 is enough for the table, and lives at 0 make the next zombie end the game.
            game.live.score = 3000;
            game.live.lives = 0;
            AddZombie(game.live.player.myRect);
            FramesUntil(() => game.gameState == Game1.GameState.GameOver, 120);
            // One more frame lets the game-over screen set isHighScore.
            Frames(1);
            Assert.True(game.gameOver.isHighScore);
            // These Down, Right and A presses leave the initials BAA. The first A does not leave
            // the screen; the second saves the entry and opens the table.
            Press(Buttons.DPadDown);
            Press(Buttons.DPadRight);
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            Assert.Equal(Game1.GameState.GameOver, game.gameState);
            Press(Buttons.DPadRight);
            Press(Buttons.A);
            Assert.Equal(Game1.GameState.ScoreScreen, game.gameState);
            // 3000 ranks fourth (index 3), and the file on disk already holds the initials.
            Assert.Equal(3000, game.scoreScreen.top10[3]);
            Assert.Equal("BAA", game.scoreScreen.top10Initials[3]);
            Assert.Contains("BAA", File.ReadAllText(Path.Combine(saves, "BrameVel", "scores.xml")));

            // The new game starts from 0, which does not make the table, so Start goes straight to
            // the scores and entry three is unchanged.
            Press(Buttons.Back);
            Press(Buttons.Start);
            game.gameState = Game1.GameState.Live;
            game.live.lives = 0;
            FramesUntil(() => !game.live.player.blinking, 120);
            AddZombie(game.live.player.myRect);
            FramesUntil(() => game.gameState == Game1.GameState.GameOver, 120);
            Frames(1);
            Assert.False(game.gameOver.isHighScore);
            Press(Buttons.Start);
            Assert.Equal(Game1.GameState.ScoreScreen, game.gameState);
            Assert.Equal(3000, game.scoreScreen.top10[3]);
        }

        [Fact]
        public void SigningOutReturnsToPressStart()
        {
            ToMaze();
            // Emptying slot One signs the profile out. Within a frame the game drops the storage
            // device and goes back to the press-Start stage of the menu.
            Gamer.SignedInGamers[PlayerIndex.One] = null;
            Frames(1);
            Assert.Equal(Game1.GameState.MainMenu, game.gameState);
            Assert.True(game.mainMenu.firstRun);
            Assert.Null(game.device);
        }

        [Fact]
        public void MenuLevelAndGameOverSongsStartWhereTheCodeStartsThemAndLoop()
        {
            // Each song is checked after the state that starts it: iron-man in the menu, nothing
            // during the opening cut scene, barn-beat once live, heart-of-the-sea at game over.
            ToMenu();
            Frames(1);
            Assert.Equal("iron-man", MediaPlayer.Queue.ActiveSong.Name);
            // Well past the song's end it is still playing: it was started again.
            Frames(200);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("iron-man", MediaPlayer.Queue.ActiveSong.Name);

            Press(Buttons.Start);
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
            game.gameState = Game1.GameState.Live;
            FramesUntil(() => !game.live.player.blinking, 120);
            Assert.Equal("barn-beat", MediaPlayer.Queue.ActiveSong.Name);

            game.gameState = Game1.GameState.GameOver;
            Frames(2);
            Assert.Equal("heart-of-the-sea", MediaPlayer.Queue.ActiveSong.Name);
        }

        [Fact]
        public void ANewGameAfterOneThatEndedOnLevelSevenPlaysLevelOnesSong()
        {
            ToMenu();
            // Six calls take the level setup from 2 to 7, leaving selector at 7 the way a game
            // that reached level seven would.
            for (int level = 2; level <= 7; level++)
                game.endLevelCutScene.setUpNextLevel();
            Assert.Equal(7, game.endLevelCutScene.selector);

            // A new game from the menu must still start level one's song, barn-beat, whatever
            // selector holds.
            game.gameState = Game1.GameState.MainMenu;
            Press(Buttons.Start);
            game.gameState = Game1.GameState.Live;
            FramesUntil(() => !game.live.player.blinking, 120);
            Assert.Equal("barn-beat", MediaPlayer.Queue.ActiveSong.Name);
        }

        [Fact]
        public void TheZombieCapRisesOnlyAfterThreeKills()
        {
            ToMaze();
            // A very long sawMax keeps sawMode on through all three kills.
            game.live.player.sawOn();
            game.live.player.sawMax = 60000;
            Kill();
            Kill();
            Assert.Equal(2, game.live.zombies.zombieDeadCounter);
            // Setting spawnTimer to spawnTimeMax makes the next frame run a spawn check. After two
            // kills the cap is still 0; after the third it is 1.
            game.live.zombies.spawnTimer = game.live.zombies.spawnTimeMax;
            Frames(1);
            Assert.Equal(0, game.live.zombies.normalZombieSpawn);

            Kill();
            game.live.zombies.spawnTimer = game.live.zombies.spawnTimeMax;
            Frames(1);
            Assert.Equal(1, game.live.zombies.normalZombieSpawn);
        }

        private void AddZombie(Rectangle rect)
        {
            // The new zombie is taken as the array's last entry. Clearing spawning lets it act at
            // once instead of waiting through its spawn.
            game.live.zombies.add(rect);
            game.live.zombies.zombies[game.live.zombies.zombies.Length - 1].spawning = false;
        }

        private void Kill()
        {
            AddZombie(game.live.player.myRect);
            // Waits up to 5 frames for the kill to start and up to 120 for it to end, so its score
            // has been counted before the caller checks.
            FramesUntil(() => game.live.player.killing, 5);
            FramesUntil(() => !game.live.player.killing, 120);
        }

        /// <summary>
        /// Leaves one donut, just left of the player's start, and walks onto it.
        /// </summary>
        private void EatLastDonut()
        {
            game.live.donuts.clear();
            game.live.donuts.add(13, 16);
            pad.Hold(Buttons.DPadLeft, true);
            // The only donut is at column 13, one tile left of the start at column 14. Entering
            // EndLevelCutScene shows it was eaten, and 30 frames bounds the one-tile walk.
            FramesUntil(() => game.gameState == Game1.GameState.EndLevelCutScene, 30);
            pad.Hold(Buttons.DPadLeft, false);
        }
    }
}
