using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace BrameVel.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void IntroShowsTheWarningThenTheMenuOnAOrAfterFiveSeconds()
        {
            Frames(1);
            Assert.Equal(Game1.GameState.Init, game.gameState);
            Press(Buttons.A);
            Assert.Equal(Game1.GameState.MainMenu, game.gameState);

            // Back to the intro to time it. Each frame advances one target step, so the bound
            // counts steps, not wall time. More than 250 shows the intro left on its own and not
            // on a stray press.
            game.gameState = Game1.GameState.Init;
            int frames = FramesUntil(() => game.gameState == Game1.GameState.MainMenu, 400);
            Assert.True(frames > 250, "left the intro after " + frames + " frames");
        }

        [Fact]
        public void StartSignsAProfileInThenSelectsTheStorageDeviceAndOpensTheMenu()
        {
            Press(Buttons.A);
            Assert.True(game.mainMenu.firstRun);

            // Start is held rather than pressed so the hand-off can be watched frame by frame. The
            // game reads it on the second frame and the stub signs a profile into slot One at
            // once, yet firstRun still holds on that frame.
            pad.Hold(Buttons.Start, true);
            Frames(2);
            Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
            Assert.True(game.mainMenu.firstRun);

            // One frame on, the game moves to the storage step. Releasing Start and one more frame
            // ends it, and the stub's device reports connected.
            Frames(1);
            Assert.False(game.mainMenu.firstRun);
            Assert.True(game.mainMenu.secondRun);
            pad.Hold(Buttons.Start, false);
            Frames(1);
            Assert.False(game.mainMenu.secondRun);
            Assert.True(game.device.IsConnected);
        }

        [Fact]
        public void TheDPadMovesTheSelectionAndStopsAtExitWhichEndsTheGame()
        {
            ToMenu();
            Press(Buttons.DPadDown);
            Assert.Equal(MainMenu.SelectedButton.highScores, game.mainMenu.selectedButton);
            Press(Buttons.DPadDown);
            Press(Buttons.DPadDown);
            Press(Buttons.DPadDown);
            Assert.Equal(MainMenu.SelectedButton.quit, game.mainMenu.selectedButton);
            // Reaching quit requests nothing; only A on it sets the platform's private exiting
            // flag, which ExitRequested reads by reflection.
            Assert.False(ExitRequested());

            Press(Buttons.A);
            Assert.True(ExitRequested());
        }

        [Fact]
        public void BuyIsReachableOnlyInTrialAndAnOfflineProfileGetsThePurchaseMessage()
        {
            ToMenu();
            // Two Ups from PLAY reach buy, which sits above PLAY only while in trial.
            Press(Buttons.DPadUp);
            Press(Buttons.DPadUp);
            Assert.Equal(MainMenu.SelectedButton.buy, game.mainMenu.selectedButton);

            // The stub's offline profile has no purchase rights, so choosing buy shows the profile
            // message; B closes it.
            Press(Buttons.A);
            Assert.True(game.mainMenu.showProfilePurchaseMessage);
            Press(Buttons.B);
            Assert.False(game.mainMenu.showProfilePurchaseMessage);
            Assert.True(game.trialMode);

            // With trial off, the game moves the selection back to PLAY within a frame, and Up no
            // longer gets past it.
            Guide.SimulateTrialMode = false;
            Frames(1);
            Assert.Equal(MainMenu.SelectedButton.startGame, game.mainMenu.selectedButton);
            Press(Buttons.DPadUp);
            Assert.Equal(MainMenu.SelectedButton.startGame, game.mainMenu.selectedButton);
        }

        [Fact]
        public void SoundOptionsFromTheMenuSetBothVolumesWithinZeroToOne()
        {
            ToMenu();
            Press(Buttons.DPadDown);
            Press(Buttons.DPadDown);
            Press(Buttons.A);
            Assert.Equal(Game1.GameState.soundOptions, game.gameState);

            // Each hold lasts longer than the whole range needs, so the asserts check that the
            // volume stops at 1 and at 0 instead of going past them.
            Hold(Buttons.DPadRight, 40);
            Assert.Equal(1f, game.soundVolume);
            Hold(Buttons.DPadLeft, 110);
            Assert.Equal(0f, game.soundVolume);

            // Down moves to the music line, which sets MediaPlayer.Volume while the sound volume
            // stays at 0.
            Press(Buttons.DPadDown);
            Hold(Buttons.DPadRight, 90);
            Assert.Equal(1f, MediaPlayer.Volume);
            Assert.Equal(0f, game.soundVolume);

            Press(Buttons.Start);
            Assert.Equal(Game1.GameState.MainMenu, game.gameState);
        }

        [Fact]
        public void HighScoresShowTheTableKeptInScoresXmlFromGameToGame()
        {
            ToMenu();
            Press(Buttons.DPadDown);
            Press(Buttons.A);
            Assert.Equal(Game1.GameState.ScoreScreen, game.gameState);
            // 5000 heads the starting table.
            Assert.Equal(5000, game.scoreScreen.top10[0]);
            Press(Buttons.Back);
            Assert.Equal(Game1.GameState.MainMenu, game.gameState);

            // The entry is written to scores.xml in this test's folder, and the next Game1 reads
            // it from there because RootPath is left unchanged.
            game.scoreScreen.InsertHighScore(4321, "XYZ");
            game.saveLoad.SaveScores(game.device);
            game.Dispose();
            game = new Game1();
            pad = new KeyboardGamePad(game);
            game.Components.Add(pad);
            // The stub fills the first free slot, so clearing slot One makes the new game's
            // sign-in land in slot One again.
            Gamer.SignedInGamers[PlayerIndex.One] = null;

            ToMenu();
            Press(Buttons.DPadDown);
            Press(Buttons.A);
            Assert.Equal(Game1.GameState.ScoreScreen, game.gameState);
            // 4321 ranks second, under 5000, and pushes the lower entries down one place; the
            // tenth is then 200.
            Assert.Equal(4321, game.scoreScreen.top10[1]);
            Assert.Equal("XYZ", game.scoreScreen.top10Initials[1]);
            Assert.Equal(200, game.scoreScreen.top10[9]);
        }

        [Fact]
        public void TheMenuAnimatesItsCharacterPreviews()
        {
            ToMenu();
            // currentFrame is private, so it is read by reflection; it changes within twelve
            // frames.
            int frame = Field<int>(game.mainMenu, "currentFrame");
            Frames(12);
            Assert.NotEqual(frame, Field<int>(game.mainMenu, "currentFrame"));
        }
    }
}
