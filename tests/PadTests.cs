/*
 * Unplugging the pad during play brings up the controller overlay over the pause menu; plugging it
 * back in finishes the overlay, and the game stays paused.
 */
using Xunit;

namespace BrameVel.Tests
{
    public class PadTests : GameTest
    {
        [Fact]
        public void UnpluggingThePadInPlayPausesUnderTheOverlayAndPluggingItBackHidesIt()
        {
            ToMaze();
            pad.TogglePlug();
            Frames(2);
            Assert.Equal(ControllerMenu.ControlDetect.Start, game.controllerMenu.controlDetect);
            Assert.Equal(Game1.GameState.PauseMenu, game.gameState);

            pad.TogglePlug();
            Frames(2);
            Assert.Equal(ControllerMenu.ControlDetect.Finish, game.controllerMenu.controlDetect);
            Assert.Equal(Game1.GameState.PauseMenu, game.gameState);
        }
    }
}
