/*
 * Keeps a growable array of chain saw pickup hitboxes, gives the player the saw when the player's
 * rectangle touches one, and draws each pickup with a larger sprite centred on its hitbox.
 * Rectangles enter through add and leave through remove on pickup or through clear. Update and
 * Draw walk the same array.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BrameVel {
    public class ChainSaws {
        Rectangle[] chainSaws;
        public Texture2D chainSawTexture;
        Game1 Game;
        Rectangle myDrawRect;
        int drawXdif, drawYdif;

        public ChainSaws(Game1 game) {
            Game = game;
            // Starts empty, so Update and Draw loop zero times until add is called.
            chainSaws = new Rectangle[0];
            chainSawTexture = game.Content.Load<Texture2D>("chainSaw//chainSaw");
            // The sprite box is 1.42 tiles on each side, so the image overhangs the smaller hitbox
            // it is centred on.
            myDrawRect = new Rectangle(0,0,(int)(Tile.Width * 1.42f),(int)(Tile.Height * 1.42f));
        }

        /// <summary>
        /// Copies every element except index into an array one shorter. Index must lie inside the
        /// array, and on an empty array the new length of -1 throws.
        /// </summary>
        void remove(int index) {
            Rectangle[] handler = new Rectangle[chainSaws.Length - 1];
            for (int i = 0; i < index; i++) {
                handler[i] = chainSaws[i];
            }
            for (int i = index; i < handler.Length; i++) {
                handler[i] = chainSaws[i+1];
            }
            chainSaws = handler;
            Game.live.player.chainSawStart = true;
        }

        public void add(Rectangle chainSawRectangle) {
            // Each add reallocates and copies, so pickups stay in the order they were added.
            Rectangle[] handler = new Rectangle[chainSaws.Length + 1];
            for (int i = 0; i < chainSaws.Length; i++) {
                handler[i] = chainSaws[i];
            }
            handler[handler.Length - 1] = chainSawRectangle;
            chainSaws = handler;
        }

        public void clear() {
            chainSaws = new Rectangle[0];
        }

        public void Update() {
            for(int i = 0; i < chainSaws.Length; i++) {
                if(Game.live.player.myRect.Intersects(chainSaws[i])) {
                    Game.live.player.sawOn();
                    Game.live.player.chainSawStart = true;
                    Game.live.player.chainSawOff = true;
                    remove(i);
                }
            }
        }

        public void Draw() {
            for (int i = 0; i < chainSaws.Length; i++) {
                // Half the size difference, using integer division. For example, a 71 wide sprite
                // over a 50 wide hitbox gives 21 / 2 = 10, which puts the sprite 10 pixels left of
                // the hitbox.
                drawXdif = (myDrawRect.Width - chainSaws[i].Width) / 2;
                drawYdif = (myDrawRect.Height - chainSaws[i].Height) / 2;
                // Only X gets the drawXmod scroll offset; Y is drawn at its level position.
                myDrawRect.X = chainSaws[i].X - drawXdif + Game.drawXmod;
                myDrawRect.Y = chainSaws[i].Y - drawYdif;
                chainSaws[i].X += Game.drawXmod;
                Game.spriteBatch.Draw(chainSawTexture, myDrawRect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                chainSaws[i].X -= Game.drawXmod;
            }
        }
    }
}
