using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrameVel.Tests
{
    /// <summary>
    /// A real Game1 with its content, driven through the pad stand-in and stepped frame by frame.
    /// Game.Run works only once per process, so each frame handles SDL's events (a pad plugged in
    /// or out, an exit) the way Run's loop does, through the game's platform.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        [DllImport("libc")]
        private static extern int setenv(string name, string value, int overwrite);

        protected Game1 game;
        protected KeyboardGamePad pad;
        protected string saves;

        protected GameTest()
        {
            // No sound card here: OpenAL plays to nowhere.
            setenv("ALSOFT_DRIVERS", "null", 1);
            saves = Path.Combine(Path.GetTempPath(), "BrameVelTests", Guid.NewGuid().ToString());
            StorageDevice.RootPath = saves;
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
                Gamer.SignedInGamers[player] = null;
            Guide.SimulateTrialMode = true;

            game = new Game1();
            pad = new KeyboardGamePad(game);
            game.Components.Add(pad);
        }

        public void Dispose()
        {
            game.Dispose();
            if (Directory.Exists(saves))
                Directory.Delete(saves, true);
        }

        protected void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                PumpEvents();
                // One update a frame, of one target step, however long the test took between.
                game.ResetElapsedTime();
                game.RunOneFrame();
            }
        }

        private void PumpEvents()
        {
            object platform = Field<object>(game, "Platform");
            platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
        }

        protected bool ExitRequested()
        {
            return Field<int>(Field<object>(game, "Platform"), "_isExiting") > 0;
        }

        /// <summary>
        /// Steps until the condition holds, failing after the given number of frames.
        /// </summary>
        protected int FramesUntil(Func<bool> condition, int max)
        {
            for (int i = 0; i < max; i++)
            {
                if (condition())
                    return i;
                Frames(1);
            }
            Assert.True(condition(), "condition not met in " + max + " frames");
            return max;
        }

        /// <summary>
        /// The pad takes a button in at the end of a frame, and the game reads it on the next.
        /// </summary>
        protected void Press(Buttons button)
        {
            pad.Hold(button, true);
            Frames(2);
            pad.Hold(button, false);
            Frames(2);
        }

        protected void Hold(Buttons button, int frames)
        {
            pad.Hold(button, true);
            Frames(frames);
            pad.Hold(button, false);
            Frames(1);
        }

        /// <summary>
        /// Intro, sign-in and storage: the menu proper, with PLAY selected.
        /// </summary>
        protected void ToMenu()
        {
            Press(Buttons.A);
            Press(Buttons.Start);
            Assert.False(game.mainMenu.firstRun || game.mainMenu.secondRun);
        }

        /// <summary>
        /// PLAY from the menu, then the maze once the opening cut scene and the blinking intro are
        /// skipped; no zombies spawn unless a test asks for them.
        /// </summary>
        protected void ToMaze()
        {
            ToMenu();
            Press(Buttons.Start);
            game.gameState = Game1.GameState.Live;
            game.live.zombies.normalZombieSpawn = 0;
            FramesUntil(() => !game.live.player.blinking, 120);
        }

        protected static T Field<T>(object owner, string name)
        {
            Type type = owner.GetType();
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        protected static Rectangle TileRect(int column, int row)
        {
            return new Rectangle(column * Tile.Width, row * Tile.Height, Tile.Width, Tile.Height);
        }
    }
}
