/*
 * Shows the pause menu over the running game and reads gamepad input while paused. While the sound
 * options screen is open, each update and draw call is handed to Game.soundOptions. Otherwise, Y
 * opens sound options, and Start or B sets the game state back to Live and resumes the music. draw
 * always repaints the live scene first, then the pause overlay.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BrameVel
{
    public class Paused
    {
        /// <summary>
        /// Only the Y press in update sets this true here. While it is true, pause input is not
        /// read.
        /// </summary>
        public bool soundOpen;
        private String pausedText;
        private String optionsString;
        Game1 Game;
        private Vector2 textPos;
        private Vector2 optionsDP;
        private Rectangle pauseBackground;
        private Rectangle pauseWhiteBorder;

        private Rectangle yRect;
        private Texture2D yTexture;
        
        public Paused(Game1 game)
        {
            Game = game;
            pausedText = "PAUSED";
            // Positions and sizes are fractions of the viewport, so the layout scales with the
            // screen size.
            textPos = new Vector2(0.41f * game.viewPortRect.Width, 0.47f * game.viewPortRect.Height);
            // Both fields get the same rectangle value: 39% to 61% of the width and 45.5% to 60.5%
            // of the height. At 1280x720 this is x 499, y 327, 281 by 108 pixels.
            pauseBackground = pauseWhiteBorder = new Rectangle((int) (0.39f * Game.viewPortRect.Width),(int) (0.455f * Game.viewPortRect.Height), (int)( 0.22f * Game.viewPortRect.Width), (int)(0.15f * Game.viewPortRect.Height));
            soundOpen = false;
            // The leading spaces leave room for the yellow button icon, which is drawn at the same
            // x as this text.
            optionsString = "    Sound Options";
            optionsDP = new Vector2(0.427f * game.viewPortRect.Width, 0.557f * game.viewPortRect.Height);
            yTexture = Game.Content.Load<Texture2D>("misc\\yellowButton");
            yRect = new Rectangle((int) (0.427f * game.viewPortRect.Width),(int) (0.56f * game.viewPortRect.Height), (int)(0.0175f * Game.viewPortRect.Width), 0);
            // The height copies the width so the icon is square. At a width of 1280, 0.0175 gives
            // 22.4, which truncates to 22 by 22.
            yRect.Height = yRect.Width;
        }
        public void update(GameTime gameTime)
        {
            if (soundOpen)
            {
                Game.soundOptions.Update(1);
            }
            else
            {
                // A button counts only when it is pressed now and was released last frame, so
                // holding it down fires once.
                if ((Game.gamePadState.Buttons.Y == ButtonState.Pressed && Game.previousGamePadState.Buttons.Y == ButtonState.Released))
                {
                    soundOpen = true;
                }
                else if ((Game.gamePadState.Buttons.Start == ButtonState.Pressed && Game.previousGamePadState.Buttons.Start == ButtonState.Released) ||
                    (Game.gamePadState.Buttons.B == ButtonState.Pressed && Game.previousGamePadState.Buttons.B == ButtonState.Released))
                {
                    Game.gameState = Game1.GameState.Live;
                    MediaPlayer.Resume();
                }
            }
        }

        public void draw()
        {
            // The frozen live scene is drawn under the overlay.
            Game.live.draw();
            if (soundOpen)
            {
                Game.soundOptions.Draw();
            }
            else
            {
                // The layer depths here (0.1 up to 0.9999) set the stacking order of the overlay
                // pieces within this sprite batch.
                Game.spriteBatch.Draw(Game.whiteTexture, Game.viewPortRect, null, Color.Black, 0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                Game.spriteBatch.DrawString(Game.titleFont, pausedText, textPos, Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 0.999f);
                Game.spriteBatch.DrawString(Game.titleFont, optionsString, optionsDP, Color.White, 0f, Vector2.Zero, 0.18f, SpriteEffects.None, 0.999f);

                Game.spriteBatch.Draw(Game.whiteTexture, pauseBackground, null, Color.Black, 0f, Vector2.Zero, SpriteEffects.None, 0.98f);
                Game.spriteBatch.Draw(Game.boxTexture, pauseWhiteBorder, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.99f);

                Game.spriteBatch.Draw(yTexture, yRect, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.9999f);
            }
        }
    }
}
