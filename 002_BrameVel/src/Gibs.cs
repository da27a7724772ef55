/*
 * Keeps a fixed pool of 1200 Gib objects, starts effects by reusing an inactive one, and updates
 * and draws the whole pool each frame. The startGib overloads pick a slot with findNextInactive
 * and forward to the matching Gib activation overload. clear replaces the pool with fresh inactive
 * gibs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BrameVel
{
    public class Gibs
    {
        private Gib[] gibs;
        /// <summary>
        /// Pool size; every gib is allocated up front, so starting an effect allocates no Gib.
        /// </summary>
        private static int gibMax = 1200;
        private Game1 Game;

        //////////////////////////////////////////////////////////
        public Gibs(Game1 game)
        {
            Game = game;
            gibs = new Gib[gibMax];

            for (int i = 0; i < gibMax; i++)
            {
                gibs[i] = new Gib(game);
            }
        }

        //////////////////////////////////////////////////////////
        public void clear()
        {
            // Allocates a new array and 1200 new gibs rather than deactivating the old ones, which
            // drops every running effect.
            gibs = new Gib[gibMax];

            for (int i = 0; i < gibMax; i++)
            {
                gibs[i] = new Gib(Game);
            }
        }

        //////////////////////////////////////////////////////////
        private int findNextInactive()
        {
            // A linear scan returns the lowest inactive index. When all 1200 are active it returns
            // a random index, so a live gib is taken over and restarted.
            for (int i = 0; i < gibMax; i++)
            {
                if (gibs[i].active == false)
                {
                    return i;
                }
            }

            return Game.rand.Next(gibMax);
        }

        //////////////////////////////////////////////////////////
        public void startGib(Rectangle baseRect, Texture2D textur, Vector2 orig, float rotationMod, Vector2 direction,
            SpriteEffects effect)
        {
            // The chosen gib's earlier motion is fully replaced by the new activation.
            int nextGib = findNextInactive();
            gibs[nextGib].Activate(baseRect, textur, orig, rotationMod, direction, effect);
        }

        public void startGib(Rectangle baseRect, Texture2D textur, SpriteEffects effect)
        {
            int nextGib = findNextInactive();
            gibs[nextGib].activate(baseRect, textur, effect);
        }

        public void startGib(Rectangle baseRect, Texture2D textur, Vector2 orig, SpriteEffects effect)
        {
            int nextGib = findNextInactive();
            gibs[nextGib].Activate(baseRect, textur, orig, effect);
        }

        //////////////////////////////////////////////////////////
        public void update(GameTime gameTime)
        {
            // Every gib is visited each frame; inactive ones return at once from Update and Draw.
            foreach (Gib g in gibs)
                g.Update(gameTime);
        }

        //////////////////////////////////////////////////////////
        public void Draw()
        {
            foreach (Gib g in gibs)
                g.Draw();
        }
    }
}
