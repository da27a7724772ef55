/*
 * Simulates one flying debris sprite. An Activate overload stores its texture, position, origin,
 * spin and velocity and marks it active. Update then advances it in fixed steps with gravity until
 * its 10-second lifetime ends, and Draw renders it rotated about its origin while it overlaps the
 * viewport. The shorter overloads fill in defaults (a texture-centre origin, then a random upward
 * launch) before reaching the full one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BrameVel
{
    public class Gib
    {
        //////game////////////////
        Game1 Game;
        //////rects///////////////
        private Rectangle gibRect, destRect;
        ///textures////////////
        private Texture2D gibTexture;
        ///vectors//////////////
        Vector2 origVect, directionVect, tmpVect;
        ///rotation/////////////
        float rot, rotMod;
        ///activity and timers//
        public bool active;
        /// <summary>
        /// Times in ms: activeTimer counts toward the 10000 ms lifetime and tickTimer toward the
        /// next 30 ms movement step.
        /// </summary>
        int activeTimer, activeInterval, tickTimer, tickInterval;
        //////effect///////////
        private SpriteEffects drawEffect;

        //////////////////////////////////////////////////////////

        public Gib(Game1 game)
        {
            Game = game;
            active = false;
            activeInterval = 10000;
            tickInterval = 30;
        }

        //////////////////////////////////////////////////////////

        public void activate(Rectangle rect, Texture2D textur, SpriteEffects effect)
        {
            // Uses the texture's centre as the rotation origin; integer division drops the half
            // pixel on odd sizes.
            Activate(rect, textur, new Vector2(textur.Width / 2, textur.Height / 2), effect);
        }

        //////////////////////////////////////////////////////////

        public void Activate(Rectangle rect, Texture2D textur, Vector2 orig, SpriteEffects effect)
        {
            // Moves the point to the rectangle's centre. SpriteBatch places the origin at the
            // destination rectangle's X,Y, so with a centred origin the gib starts centred where
            // the source rectangle was.
            rect.X = rect.X + rect.Width / 2;
            rect.Y = rect.Y + rect.Height / 2;

            // Random launch: X speed is 0.6 to 3.6 px per step and Y speed -8.4 to -1.4, which is
            // upward on screen. One of the three Next(3) outcomes sends it left.
            tmpVect = new Vector2(3 * (float)(0.2 + Game.rand.NextDouble()), -7 *(float)(0.2 + Game.rand.NextDouble()));
            if (Game.rand.Next(3) == 1)
                tmpVect.X = -tmpVect.X;

            // Spin per step is between 0 and 0.4 radians.
            Activate(rect, textur, orig, 0.4f*(float)Game.rand.NextDouble(), tmpVect, effect);
        }

        //////////////////////////////////////////////////////////

        public void Activate(Rectangle rect, Texture2D textur, Vector2 orig, float rotation, Vector2 direction,
            SpriteEffects effect)
        {
            drawEffect = effect;

            active = true;
            directionVect = direction;
            origVect = orig;
            rotMod = rotation;
            rot = 0;

            // Only the size goes into destRect here; Draw copies the position in each frame.
            gibRect = rect;
            destRect.Width = gibRect.Width;
            destRect.Height = gibRect.Height;

            gibTexture = textur;
            activeTimer = 0;
        }

        //////////////////////////////////////////////////////////

        public void Update(GameTime gameTime)
        {
            if(active)
            {
                activeTimer += gameTime.ElapsedGameTime.Milliseconds;
                tickTimer += gameTime.ElapsedGameTime.Milliseconds;
                if(activeTimer > activeInterval)
                {
                    active = false;
                    return;
                }

                // One step runs each time more than 30 ms have built up.
                if(tickTimer > tickInterval)
                {
                    // Resetting to 0 drops any overshoot, so at 16 ms frames a step runs every
                    // second frame, about every 32 ms.
                    tickTimer = 0;
                    rot += rotMod;
                    // Velocity is truncated to whole pixels, so a speed of 2.7 moves 2 px per
                    // step. Gravity then adds 0.3 per step, so a Y speed of -7 turns downward
                    // after 24 steps.
                    gibRect.X += (int)directionVect.X;
                    gibRect.Y += (int)directionVect.Y;

                    directionVect.Y += 0.3f;
                }
            }
        }
        
        //////////////////////////////////////////////////////////

        public void Draw()
        {
            if(active)
            {
                destRect.X = gibRect.X;
                destRect.Y = gibRect.Y;
                // Skips the draw call when the unrotated rectangle lies wholly outside the
                // viewport.
                if (destRect.Intersects(Game.viewPortRect))
                    Game.spriteBatch.Draw(gibTexture, destRect, null, Color.White, rot, origVect, drawEffect, 0.8f);
            }
        }

    }
}
