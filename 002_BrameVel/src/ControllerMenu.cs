/*
 * Shows a "Controller Disconnected" panel and pauses a live game while controlDetect is Start, and
 * dismisses the panel when Start or A is pressed. A flag that is re-armed on every Finish update
 * lets the pause happen once per Start spell, so the player can leave the pause menu while the
 * panel still waits for a button. update sets the state that draw reads, and draw renders only in
 * Start.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BrameVel {
    public class ControllerMenu {
        public enum ControlDetect { Start, Finish };
        public ControlDetect controlDetect;

        Game1 Game;

        //New Controller Things!
        Vector2 title, aButtonPos, disconnectPos;
        Texture2D aButton;
        Color color, colorBorder;
        /// <summary>
        /// True while the next Start spell may still force the pause menu; cleared once it does.
        /// </summary>
        bool newControllerDisconect;
        Rectangle backDropBox, aButtonRect;

        public ControllerMenu(Game1 game) {
            Game = game;
            // Begins in Finish, so no panel shows and the first update arms the pause flag.
            controlDetect = ControlDetect.Finish;
            title = new Vector2(Game.viewPortRect.Width * 0.32f, Game.viewPortRect.Height * 0.55f);
            disconnectPos = new Vector2(Game.viewPortRect.Width * 0.35f, Game.viewPortRect.Height * 0.45f);
            aButtonPos = new Vector2(Game.viewPortRect.Width * 0.5f, Game.viewPortRect.Height * 0.5f);
            // The panel spans the middle half of the width and 30% of the height, starting 38%
            // down. For example, on a 1280x720 viewport it is a box at (320, 273) sized 640x216.
            backDropBox = new Rectangle((int)(Game.viewPortRect.Width * 0.25f), (int)(Game.viewPortRect.Height * 0.38f), (int)(Game.viewPortRect.Width * 0.5f), (int)(Game.viewPortRect.Height * 0.30f));
            aButton = game.Content.Load<Texture2D>("misc//greenButton");
            aButtonRect = new Rectangle((int)(Game.viewPortRect.Width * 0.53f), (int)(Game.viewPortRect.Width * 0.28f), (int)(aButton.Width * 2), (int)(aButton.Height * 2));
            // Opaque black fill; colorBorder below is opaque orange (255, 140, 0).
            color = new Color((byte)Convert.ToByte(0), (byte)Convert.ToByte(0), (byte)Convert.ToByte(0), (byte)Convert.ToByte(255));
            colorBorder = new Color((byte)Convert.ToByte(255), (byte)Convert.ToByte(140), (byte)Convert.ToByte(0), (byte)Convert.ToByte(255));
        }

        public void update(GameTime gameTime) {
            if(controlDetect == ControlDetect.Start) {
                // Pausing only from Live and then clearing the flag means a player who leaves the
                // pause menu is not sent back to it every frame while the panel stays up.
                if(newControllerDisconect && Game.gameState == Game1.GameState.Live) {
                    Game.gameState = Game1.GameState.PauseMenu;
                    newControllerDisconect = false;
                }
                // Reads the gamepad state held by Game1, so either button closes the panel and
                // re-arms the flag on the next update.
                if(Game.gamePadState.Buttons.Start == ButtonState.Pressed || Game.gamePadState.Buttons.A == ButtonState.Pressed) {
                    controlDetect = ControlDetect.Finish;
                }
            }
            else if(controlDetect == ControlDetect.Finish) {
                newControllerDisconect = true;
            }
        }

        public void draw() {
            if(controlDetect == ControlDetect.Start) {
                // Fill, border and text use rising layer depths, so the text sits on top when the
                // batch sorts by depth.
                Game.spriteBatch.Draw(Game.whiteTexture, backDropBox, null, color, 0.0f, Vector2.Zero, SpriteEffects.None, 0.999999f);
                Game.spriteBatch.Draw(Game.boxTexture, backDropBox, null, colorBorder, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9999999f);
                Game.spriteBatch.DrawString(Game.defaultFont, "Controller Disconnected", disconnectPos, Color.White, 0.0f, Vector2.Zero, 1.3f, SpriteEffects.None, 1.0f);
                Game.spriteBatch.DrawString(Game.defaultFont, "Please Reconnect Controller", title, Color.White, 0.0f, Vector2.Zero, 1.3f, SpriteEffects.None, 1.0f);
            }
        }
    }
}
