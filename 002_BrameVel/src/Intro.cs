/*
 * Shows a black warning screen with white text and switches the game state to the main menu after
 * just over five seconds of update time, or earlier on a fresh press of Start or A. Update
 * advances the timer and draw renders the screen each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BrameVel
{
    public class Intro
    {
        public Intro(Game1 game)
        {
            Game = game;
            introText = "WARNING: This game contains scenes of\n         violence and gore.";
            // The text is placed by fraction of the viewport, so on a 1280x720 viewport it starts
            // at (160, 295.2).
            introTextPos = new Vector2(0.125f * game.viewPortRect.Width, 0.41f * game.viewPortRect.Height);
            counter = 0;
            // Timeout in milliseconds, compared against the frame times that update adds up.
            maxC = 5000;

        }

        Game1 Game;

        string introText;
        Vector2 introTextPos;
        int counter;
        int maxC;

        public void update(GameTime gameTime)
        {
            // A button counts only on the frame it goes from released to pressed, so holding it
            // does not retrigger; && binds tighter than ||, which pairs each button's two checks.
            if (Game.gamePadState.Buttons.Start == ButtonState.Pressed && Game.previousGamePadState.Buttons.Start == ButtonState.Released || Game.gamePadState.Buttons.A == ButtonState.Pressed && Game.previousGamePadState.Buttons.A == ButtonState.Released)
            {
                Game.gameState = Game1.GameState.MainMenu;
            }

            counter += gameTime.ElapsedGameTime.Milliseconds;

            if (counter > maxC)
            {
                counter = 0;
                Game.gameState = Game1.GameState.MainMenu;
            }
        }

        public void draw()
        {
            Game.spriteBatch.Draw(Game.whiteTexture, Game.viewPortRect, null, Color.Black, 0, Vector2.Zero,
                SpriteEffects.None, 0.1f);

            Game.spriteBatch.DrawString(Game.defaultFont, introText, introTextPos, Color.White, 0, Vector2.Zero, 2.0f, SpriteEffects.None, 1.0f);
        }
    }
}
