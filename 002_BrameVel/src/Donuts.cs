/*
 * Keeps a 35 by 20 grid of donut flags together with a running count of set cells, so the level
 * can tell when all are eaten without scanning the grid. The owner fills cells with add, calls
 * Update each frame so the player can eat the donut in the tile under their centre, and calls Draw
 * to render the rest. Eating adds 12 to the score, calls speedSeter.donutSlow and plays one of
 * three eat sounds in turn, with a burp for the last donut; Update returns true once the count
 * reaches zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;

namespace BrameVel
{
    public class Donuts
    {
        Game1 Game;

        /// <summary>
        /// Indexed [x, y] in tile units: the first index runs 0 to 34, the second 0 to 19.
        /// </summary>
        bool[,] donuts;


        public Texture2D plainDonutTexture;

        private static int rowSize = 35;
        private static int colSize = 20;

        private SoundEffect donutEatSound;
        private SoundEffect donutEatSound2;
        private SoundEffect donutEatSound3;
        private SoundEffectInstance donutEatInstance;

        private SoundEffect burpSound;

        /// <summary>
        /// Which of the three eat sounds plays next, cycling 1, 2, 3.
        /// </summary>
        private int nextDonutSoundCounter;

        private int tmpX;
        private int tmpY;

        Rectangle tmpRect;

        /// <summary>
        /// Number of true cells; add and removeDonut change it only when a cell actually flips, so
        /// repeats are not counted twice.
        /// </summary>
        public int donutCounter;

        public Donuts(Game1 game)
        {
            Game = game;
            donuts = new bool[rowSize, colSize];
            // The donut box is half a tile on each axis and is placed a quarter tile in, so it
            // sits centred in its cell.
            tmpRect = new Rectangle(0, 0, Tile.Width / 2, Tile.Height / 2);
            plainDonutTexture = game.Content.Load<Texture2D>("Donuts//donut");

            donutEatSound = Game.Content.Load<SoundEffect>("sounds//eatDonutSFX");
            donutEatSound2 = Game.Content.Load<SoundEffect>("sounds//eatDonutSFX2");
            donutEatSound3 = Game.Content.Load<SoundEffect>("sounds//eatDonutSFX3");
            donutEatInstance = donutEatSound.CreateInstance();

            burpSound = Game.Content.Load<SoundEffect>("sounds//burp");

            nextDonutSoundCounter = 1;

            clear();

        }

        /// <summary>
        /// Only an occupied cell is cleared and counted down; the donut that brings the count to
        /// zero gets the burp instead of an eat sound.
        /// </summary>
        private void removeDonut(int x, int y)
        {
            if (donuts[x, y])
            {
                donuts[x, y] = false;
                donutCounter--;
                if (donutCounter > 0)
                {
                    playEatSound();
                }
                else
                {
                    playBurp(); 
                }

    
            }
        }

        private void playBurp()
        {
            burpSound.Play(Game.soundVolume, 0.0f, 0.0f);
        }

        /// <summary>
        /// A new eat sound starts only while the kept instance reports Stopped. The counter runs 1,
        /// 2, 3; at 3 it is set to 0 and then incremented back to 1.
        /// </summary>
        private void playEatSound()
        {
            donutEatInstance.Volume = Game.soundVolume;
            if (donutEatInstance == null || donutEatInstance.IsDisposed)
            {
                donutEatInstance = donutEatSound.CreateInstance();
                donutEatInstance.Play();
            }
            else
            {
                if (donutEatInstance.State == SoundState.Stopped)
                {
                    switch (nextDonutSoundCounter)
                    {
                        case 1:
                            donutEatSound.Play(Game.soundVolume, 0.0f, 0.0f);
                            break;
                        case 2:
                            donutEatSound2.Play(Game.soundVolume, 0.0f, 0.0f);
                            break;
                        case 3:
                            donutEatSound3.Play(Game.soundVolume, 0.0f, 0.0f);
                            break;
                        default:
                            donutEatInstance.Play();
                            break;
                    }

                    if (nextDonutSoundCounter >= 3)
                    {
                        nextDonutSoundCounter = 0;
                    }
                    nextDonutSoundCounter++;
                }

            }
        }


        /// <summary>
        /// Adding to a cell that already holds a donut leaves the count unchanged.
        /// </summary>
        public void add(int x, int y)
        {

            if (!donuts[x, y])
            {
                donuts[x, y] = true;
                donutCounter++;

            }


        }

        public void clear()
        {
            for (int x = 0; x < (rowSize); x++)
            {
                for (int y = 0; y < (colSize); y++)
                {
                    donuts[x, y] = false;
                }
            }
            donutCounter = 0;
        }

        private bool allGone()
        {
            if (donutCounter <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps the player's centre to a tile by integer division: with 32-pixel tiles, a player at
        /// X 50 and 32 wide has centre 66, column 2, and that donut's box starts at X 64 + 8 = 72.
        /// The donut is eaten only when the player's rect wholly contains that box. The return
        /// value says whether none remain and is checked on every call.
        /// </summary>
        public bool Update()
        {

            tmpX = (Game.live.player.myRect.X + Game.live.player.myRect.Width / 2) / Tile.Width;
            tmpY = (Game.live.player.myRect.Y + Game.live.player.myRect.Height / 2) / Tile.Height;


            if (donuts[tmpX, tmpY])
            {
                tmpRect.X = tmpX * Tile.Width + Tile.Width / 4;
                tmpRect.Y = tmpY * Tile.Height + Tile.Height / 4;

                if (Game.live.player.myRect.Contains(tmpRect))
                {
                    Game.live.score += 12;
                    Game.live.speedSeter.donutSlow();
                    removeDonut(tmpX, tmpY);
                }

                

            }

            return allGone();


        }

        public void Draw()
        {
            for (int x = 0; x < (rowSize); x++)
            {
                for (int y = 0; y < (colSize); y++)
                {
                    if (donuts[x, y])
                    {
                        // Same placement as in Update, shifted by drawXmod for drawing only.
                        tmpRect.X = x * Tile.Width + Tile.Width / 4 + Game.drawXmod;
                        tmpRect.Y = y * Tile.Height + Tile.Height / 4;

                        Game.spriteBatch.Draw(plainDonutTexture, tmpRect, null, Color.White, 0,
                           Vector2.Zero, SpriteEffects.None, 0.5f);
                    }
                }
            }
        }






    }
}
