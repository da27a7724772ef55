/*
 * Runs a wandering bonus character that appears at a tunnel exit after a random delay, walks the
 * grid one pixel at a time, calls out for help, and vanishes when the player touches it or it lies
 * fully inside a second tunnel exit. Update drives everything: while hidden it counts toward
 * spawnTime and calls SpawnDamsel, and while spawned it animates, then turns elapsed milliseconds
 * into whole pixel steps, calling moveCheck before each moveStep. The turn helpers only set
 * currentDirection and report whether they turned. turnTaken and turnCount carry a turn across
 * steps, so no new turn is weighed until the character has moved turnMax pixels. Draw uses myRect,
 * the frame picked by walkAnimater and the flip picked by Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Linq;

namespace BrameVel
{
    public class Damsel
    {
        Game1 Game;

        /// <summary>
        /// Per-pixel step interval in milliseconds at speed 1; Update scales it by speed.
        /// </summary>
        private static float baseSpeed = 4.2f;

        public enum Direction { up, down, left, right }



        /// <summary>
        /// Delay in milliseconds before the next appearance, drawn by SetDamselSpawnTime; timeCount
        /// accumulates toward it only while not spawned.
        /// </summary>
        private float spawnTime;
        public float timeCount;

        /// <summary>
        /// Percent chance, checked against Random.Next(100), that moveCheck consults rightTurns
        /// while heading right into an open tile.
        /// </summary>
        private int takeTurnChance;
        /// <summary>
        /// Set when a turn helper reports a turn; while set, moveCheck skips all grid tests until
        /// moveStep has counted past turnMax steps.
        /// </summary>
        private bool turnTaken;

        public Texture2D texture;

        /// <summary>
        /// Tile-sized hit box in grid pixels; the drawn sprite is larger and centred on it.
        /// </summary>
        public Rectangle myRect;

        public bool spawned;

        public float speed;


        /// <summary>
        /// Results of the last grid tests, refreshed only while turnTaken is clear; moveStep moves
        /// only if the flag for currentDirection is set.
        /// </summary>
        private bool upOpen;
        private bool downOpen;
        private bool leftOpen;
        private bool rightOpen;


        private int turnCount;
        private int turnMax;

        /// <summary>
        /// Number of equal-width frames laid side by side in the sprite sheet.
        /// </summary>
        private static int frameCount = 4;

        private int currentFrame;
        private int walkCounter;
        private int walkMax;

        int drawXdif;
        int drawYdif;

        private int yellTimer;
        private int yellMax;


        SpriteEffects spriteEffect;

        public Direction currentDirection;

        /// <summary>
        /// Unspent milliseconds carried between Update calls so fractional steps are not lost.
        /// </summary>
        private float moveCount;

        Rectangle frameSourceRect;

        Rectangle myDrawRect;

        private SoundEffect helpSound;
        private SoundEffect saveMeSound;
        private SoundEffect yellSound;


        /// <summary>
        /// Starts hidden with a fresh random spawn delay, facing right, and loads the sheet and
        /// sounds; the source rect is one quarter of the sheet width, and the draw rect is 1.68
        /// times a tile on each axis.
        /// </summary>
        public Damsel( Game1 game)
        {
            Game = game;

            myRect = new Rectangle(0, 0, Tile.Width, Tile.Height);
            SetDamselSpawnTime();
            timeCount = 0;
            spawned = false;
            currentDirection = Direction.right;

            takeTurnChance = 40;
            texture = game.Content.Load<Texture2D>("bonus//damselLeftSheet");
            currentDirection = Direction.right;

            takeTurnChance = 40;

            turnCount = 0;
            turnMax = Tile.Width / 2;

            spriteEffect = SpriteEffects.None;

            speed = .9f;

            moveCount = 0;


            currentFrame = 0;


            frameSourceRect = new Rectangle(0, 0, texture.Width / frameCount, texture.Height);
            walkMax = 162;
            walkCounter = 0;

            myDrawRect = new Rectangle(0, 0, (int)(Tile.Width * 1.68f), (int)(Tile.Height * 1.68f));

            frameSourceRect = new Rectangle(0, 0, texture.Width / frameCount, texture.Height);
            walkMax = 162;
            walkCounter = 0;

            helpSound = Game.Content.Load<SoundEffect>("sounds//helpMe1");
            saveMeSound = Game.Content.Load<SoundEffect>("sounds//saveMe1");
            yellSound = Game.Content.Load<SoundEffect>("sounds//damselYell1");
            yellMax = 5000;
            yellTimer = 0;
           
        }

        /// <summary>
        /// Advances two timers by the frame's milliseconds: each time yellTimer passes 5000 the
        /// help sound plays, and each time walkCounter passes 162 the frame index steps through 0
        /// to 3 and wraps. Both counters reset to zero rather than subtracting, so any overshoot is
        /// dropped. Example: with a sheet 256 pixels wide, each frame is 64 wide and frame 3 reads
        /// from X = 192.
        /// </summary>
        public void walkAnimater(int ellapsedMili)
        {
            walkCounter += ellapsedMili;

            yellTimer += ellapsedMili; ;
            if (yellTimer > yellMax)
            {
                yellTimer = 0;
                helpSound.Play(Game.soundVolume, 0.0f, 0.0f);
            }

            if (walkCounter > walkMax)
            {
                walkCounter = 0;
                currentFrame++;
                if (currentFrame >= frameCount)
                {
                    currentFrame = 0;
                }

                frameSourceRect.X = frameSourceRect.Width * currentFrame;
            }
        }



        /// <summary>
        /// Random.Next excludes its upper bound, so the delay is 15 to 29 whole seconds, stored as
        /// 15000 to 29000 ms.
        /// </summary>
        public void SetDamselSpawnTime()
        {
            spawnTime = Game.rand.Next(15, 30) * 1000;
        }

        /// <summary>
        /// Places the character at tunnel A's exit only when that exit has a positive X, and
        /// presets yellTimer to 4000 of its 5000 ms so the first help call comes about a second
        /// later. Otherwise it stays hidden, and since spawnTime is not redrawn, Update waits the
        /// same delay again.
        /// </summary>
        public void SpawnDamsel()
        {
            if (Game.live.tunnels.tunnelAExit.X > 0)
            {
                //Tell player I'm here;
                yellTimer = yellMax * 4 / 5;
                // The position is the exit point shifted by originMod on both axes.
                myRect.X = (Game.live.tunnels.tunnelAExit.X + Game.live.tunnels.originMod);
                myRect.Y = (Game.live.tunnels.tunnelAExit.Y + Game.live.tunnels.originMod);
                spawned = true;
                currentDirection = Direction.right;
                SetDamselSpawnTime();

            }
            else
            {
                spawned = false;

            }


        }

        /// <summary>
        /// Vertical movers prefer right: right is taken whenever it is open, even with the way
        /// ahead clear. Only when mustTurn is set does it fall back to left and then to reversing
        /// downward; otherwise it returns false and leaves the direction alone.
        /// </summary>
        private bool upTurns(bool mustTurn)
        {


            if (rightOpen)
            {
                currentDirection = Direction.right;
                return true;
            }
            else if (mustTurn)
            {
                if (leftOpen)
                {
                    currentDirection = Direction.left;
                    return true;
                }
                else
                {
                    currentDirection = Direction.down;
                    return true;
                }


            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Mirror of upTurns for downward movement: right first, then left, then reversing to up,
        /// with the fallbacks only when mustTurn is set.
        /// </summary>
        private bool downTurns(bool mustTurn)
        {


            if (rightOpen)
            {
                currentDirection = Direction.right;
                return true;
            }
            else if (mustTurn)
            {
                if (leftOpen)
                {
                    currentDirection = Direction.left;
                    return true;
                }
                else
                {
                    currentDirection = Direction.up;
                    return true;
                }


            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Heading right, a turn happens only under mustTurn: up or down, with a coin flip when
        /// both are open, else reversing to left. Without mustTurn the direction is unchanged and
        /// the result is false.
        /// </summary>
        private bool rightTurns(bool mustTurn)
        {
            if (mustTurn)
            {
                if (upOpen && downOpen)
                {
                    if (Game.rand.Next(2) == 1)
                    {
                        currentDirection = Direction.down;
                    }
                    else
                    {
                        currentDirection = Direction.up;
                    }

                    return true;

                }
                else if (upOpen)
                {
                    currentDirection = Direction.up;
                    return true;
                }
                else if (downOpen)
                {
                    currentDirection = Direction.down;
                    return true;
                }
                else
                {
                    currentDirection = Direction.left;
                    return true;
                }

            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Heading left, any open vertical side is taken even without mustTurn, with a coin flip
        /// when both are open; reversing to right needs mustTurn. A leftward mover therefore leaves
        /// the row at the first open side passage.
        /// </summary>
        private bool leftTurns(bool mustTurn)
        {
            if (upOpen && downOpen)
            {
                if (Game.rand.Next(2) == 1)
                {
                    currentDirection = Direction.down;
                }
                else
                {
                    currentDirection = Direction.up;
                }

                return true;

            }
            else if (upOpen)
            {
                currentDirection = Direction.up;
                return true;
            }
            else if (downOpen)
            {
                currentDirection = Direction.down;
                return true;
            }
            else if (mustTurn)
            {
                currentDirection = Direction.right;
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Refreshes the four open flags from the grid and asks the helper for currentDirection
        /// whether to turn. Update passes true once per frame and false before each step, so a
        /// blocked direction is forced to turn only on that first call; later calls in the same
        /// frame take only optional turns. While turnTaken is set nothing is tested, and the flags
        /// keep their old values.
        /// </summary>
        private void moveCheck(bool firstCheck)
        {
            if (!turnTaken)
            {
                upOpen = Game.gridFunc.testUp(myRect);
                downOpen = Game.gridFunc.testDown(myRect);
                rightOpen = Game.gridFunc.testRight(myRect);
                leftOpen = Game.gridFunc.testLeft(myRect);

                switch (currentDirection)
                {
                    case Direction.up:
                        if (upOpen)
                        {
                            turnTaken = upTurns(false);
                        }
                        else
                        {
                            turnTaken = upTurns(firstCheck);
                        }
                        break;
                    case Direction.down:
                        if (downOpen)
                        {
                            turnTaken = downTurns(false);
                        }
                        else
                        {
                            turnTaken = downTurns(firstCheck);
                        }
                        break;
                    case Direction.right:
                        if (rightOpen)
                        {
                            // Values 0 to 39 pass when takeTurnChance is 40.
                            if (Game.rand.Next(100) < takeTurnChance)
                            {

                                turnTaken = rightTurns(false);
                            }
                        }
                        else
                        {
                            turnTaken = rightTurns(firstCheck);
                        }
                        break;
                    case Direction.left:
                        if (leftOpen)
                        {
                            turnTaken = leftTurns(false);
                        }
                        else
                        {
                            turnTaken = leftTurns(firstCheck);
                        }
                        break;

                }
            }

        }

        /// <summary>
        /// Runs after every pixel step; smallCollisionCheck decides whether the two boxes count as
        /// touching.
        /// </summary>
        public void checkCollision()
        {
            if ((Game.gridFunc.smallCollisionCheck(myRect, Game.live.player.myRect)))
            {
                playerFound();


            }
        }






        /// <summary>
        /// Clearing spawned before calling kiss limits it to one kiss per appearance and ignores
        /// contact while hidden.
        /// </summary>
        private void playerFound()
        {
            if (spawned)
            {
                spawned = false;
                Game.live.player.kiss();
            }

        }

        /// <summary>
        /// Moves at most one pixel in currentDirection, and only if the last grid test found that
        /// side open, then clamps the box inside the viewport. While a turn is in effect each step
        /// counts, and once turnCount exceeds turnMax, turnTaken clears so moveCheck tests again;
        /// with a 32-pixel tile turnMax is 16, so 17 steps pass first.
        /// </summary>
        private void moveStep()
        {
            switch (currentDirection)
            {
                case Direction.up:
                    if (upOpen)
                    {
                        myRect.Y -= 1;
                    }
                    break;
                case Direction.down:
                    if (downOpen)
                    {
                        myRect.Y += 1;
                    }
                    break;
                case Direction.right:
                    if (rightOpen)
                    {
                        myRect.X += 1;
                    }

                    break;
                case Direction.left:
                    if (leftOpen)
                    {
                        myRect.X -= 1;
                    }

                    break;
            }

            myRect.X = (int)(Microsoft.Xna.Framework.MathHelper.Clamp(myRect.X, 0, Game.viewPortRect.Width - myRect.Width));
            myRect.Y = (int)(Microsoft.Xna.Framework.MathHelper.Clamp(myRect.Y, 0, Game.viewPortRect.Height - myRect.Height));

            if (turnTaken)
                turnCount++;
            if (turnCount > turnMax)
            {
                turnTaken = false;
                turnCount = 0;
            }

            // Both checks run after every single pixel step rather than once per frame.
            checkCollision();

            tunnelExitCheck();
        }

        /// <summary>
        /// Rectangle.Contains with a rectangle is true only when the box lies entirely inside, so
        /// the character vanishes only once it is fully within either second exit.
        /// </summary>
        private void tunnelExitCheck()
        {
            if (Game.live.tunnels.tunnelAExitTwo.Contains(myRect) || Game.live.tunnels.tunnelBExitTwo.Contains(myRect))
            {
                spawned = false;
            }
        }




        /// <summary>
        /// While hidden, accumulates time and spawns once spawnTime is reached. While spawned, the
        /// step interval is baseSpeed × (2 − speed): at speed 0.9 that is 4.2 × 1.1 = 4.62 ms, so a
        /// 16 ms frame gives three steps (16 → 11.38 → 6.76 → 2.14) and carries 2.14 ms into the
        /// next frame. The interval stays positive only while speed is below 2.
        /// </summary>
        public void Update(int elapsedMili)
        {

            if (spawned)
            {
                walkAnimater(elapsedMili);
                moveCount += elapsedMili;
                moveCheck(true);
                while (moveCount > baseSpeed - ((speed - 1) * baseSpeed))
                {

                    moveCount -= baseSpeed - ((speed - 1) * baseSpeed);
                    moveCheck(false);
                    moveStep();

                }

                // The sheet faces left, so right-facing movement flips it; up and down keep the
                // last horizontal facing.
                if (currentDirection == Direction.left)
                {
                    spriteEffect = SpriteEffects.None;
                }
                else if (currentDirection == Direction.right)
                {
                    spriteEffect = SpriteEffects.FlipHorizontally;
                }




            }
            else
            {
                timeCount += elapsedMili;
                if (timeCount >= spawnTime && !spawned)
                {
                    timeCount = 0;
                    // spawned is set before SpawnDamsel, which clears it again when tunnel A's
                    // exit has no positive X; timeCount is already zero, so the wait restarts.
                    spawned = true;
                    SpawnDamsel();

                }
            }

        }

        /// <summary>
        /// Centres the larger draw rect on the hit box: with a 32-pixel tile the draw rect is 53
        /// wide, so it starts (53 − 32) / 2 = 10 pixels left of myRect, plus the global drawXmod
        /// shift on X only.
        /// </summary>
        public void Draw()
        {
            if (spawned)
            {
               
                drawXdif = (int)((myDrawRect.Width - myRect.Width)/ 2);
                drawYdif = (int)((myDrawRect.Height - myRect.Height) / 2);


                myDrawRect.X = myRect.X - drawXdif + Game.drawXmod;
                myDrawRect.Y = myRect.Y - drawYdif;

                Game.spriteBatch.Draw(texture, myDrawRect, frameSourceRect, Color.White, 0,
                Vector2.Zero, spriteEffect, 0.9f);
            }
        }








    }
}
