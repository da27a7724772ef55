/*
 * Drives one zombie in a tile maze through a spawn animation, then pixel-by-pixel wandering,
 * chasing the player by line of sight, a walk animation and drawing. move is the per-frame entry
 * point. While spawning it only advances the spawn frames. Otherwise it runs moveCheck once with
 * firstCheck true, then moveCheck(false) and moveStep once for each pixel the elapsed time pays
 * for. moveCheck probes the four neighbouring directions into the upOpen..rightOpen fields, may
 * pick a turn, then runs playerSightCheck, which can point the zombie at the player or at the spot
 * where it last saw them. moveStep reads the flags stored by the latest probing moveCheck.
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
    /// <summary>
    /// Other code reads and writes the public fields: myRect is the collision box in pixels, and
    /// spawning decides which sheet is drawn.
    /// </summary>
    public class Zombie
    {

        /// <summary>
        /// Collision box in pixels. Tile indices come from its top-left plus half a tile, and
        /// moveStep keeps it inside Game.viewPortRect.
        /// </summary>
        public Rectangle myRect;
        /// <summary>
        /// Percent chance, rolled on each moveCheck outside a turn cooldown, that a zombie with an
        /// open path ahead still tries a side turn.
        /// </summary>
        public int takeTurnChance;
        /// <summary>
        /// Scales the per-pixel step time in move: 1 gives baseSpeed ms per pixel, and each 0.1
        /// above 1 takes 0.42 ms off.
        /// </summary>
        public float speed;
        /// <summary>
        /// While true, playerSightCheck drops lastKnown. moveStep clears it after more than
        /// tunnelMax pixel steps.
        /// </summary>
        public bool tunnelMark;
        /// <summary>
        /// True while the zombie is heading for targetRect, the player's position when it last saw
        /// them.
        /// </summary>
        public bool lastKnown;
        public bool pSighted;
        public bool spawning;
        /// <summary>
        /// Latch for the moan: set when a check starts unsighted, cleared only when the moan plays.
        /// </summary>
        public bool previousPSighted;
        private Game1 Game; 
        private Texture2D texture;
        private Texture2D spawnTexture;
        /// <summary>
        /// Turn cooldown flag. While set, moveCheck does nothing and moveStep counts pixels in
        /// turnCount until turnMax is passed.
        /// </summary>
        private bool turnTaken;
        /// <summary>
        /// Axis of the last sighting: true for a shared row, false for a shared column. It picks
        /// the axis the chase follows.
        /// </summary>
        private bool sightedXnotY;
        private int turnCount;
        private int turnMax;
        /// <summary>
        /// Scratch values shared by the trueSight methods: the fixed row or column, and the end
        /// index of the scan.
        /// </summary>
        private int constant;
        private int target;
        private int tunnelCount;
        private int tunnelMax;
        private int currentFrame;
        private int walkCounter;
        private int walkMax;
        private int drawXdif;
        private int drawYdif;
        private int spawnTimer;
        private int spawnMax;
        private int spawnFrame;
        private int zombieMoanCount;
        private int zombieMoanMax;
        private SpriteEffects spriteEffect;
        /// <summary>
        /// Milliseconds banked toward the next pixel step. The remainder carries over between
        /// frames.
        /// </summary>
        private float moveCount;
        private Rectangle frameSourceRect;
        private Rectangle myDrawRect;  
        private Rectangle spawnSourceRect;
        private SoundEffect zombieMoan;
        private enum Direction { up, down, left, right};
        /// <summary>
        /// Milliseconds per pixel at speed 1.
        /// </summary>
        private static float baseSpeed = 4.2f;
        private Direction currentDirection;
        private static int frameCount = 4;
        private static int spawnFrameCount = 4;
        private bool upOpen;
        private bool downOpen;
        private bool leftOpen;
        private bool rightOpen;
        /// <summary>
        /// Tile-sized box at the player's last seen top-left. Reaching it ends a chase.
        /// </summary>
        private Rectangle targetRect;
        
        /// <summary>
        /// Loads both sprite sheets and the moan sound, picks a random starting direction and
        /// facing, and starts in the spawning state, so the zombie does not move until its spawn
        /// animation ends.
        /// </summary>
        public Zombie(Game1 game, Rectangle zRect)
        {
            Game = game;
            myRect = zRect;            
            texture = game.Content.Load<Texture2D>("enemies//zombieLeftSheet");
            spawnTexture = game.Content.Load<Texture2D>("enemies//zombieSpawnSheet");
            int num = game.rand.Next(4);
            switch (num)
            {
                case 0:
                    currentDirection = Direction.up;
                    break;
                case 1:
                    currentDirection = Direction.down;
                    break;
                case 2:
                    currentDirection = Direction.left;
                    break;
                case 3:
                    currentDirection = Direction.right;
                    break;
            }           
            takeTurnChance = 40;
            turnCount = 0;
            turnMax = Tile.Width/2;
            if (Game.rand.Next(2) == 0)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
            }
            else
            {
                spriteEffect = SpriteEffects.None;
            }
            tunnelMark = false;
            tunnelMax = Tile.Width/3;
            speed = 1.05f;
            moveCount = 0;
            currentFrame = 0;
            // The walk sheet holds frameCount equal-width frames side by side. The source rect is
            // one frame wide and slides along X.
            frameSourceRect = new Rectangle(0, 0, texture.Width / frameCount, texture.Height);
            walkMax = 162;
            walkCounter = 0;
            // Drawn 1.68 times a tile in each direction. Draw centres it on myRect.
            myDrawRect = new Rectangle(0, 0, (int)(Tile.Width * 1.68f), (int)(Tile.Height * 1.68f));
            spawnSourceRect = new Rectangle(0, 0, texture.Width / spawnFrameCount, texture.Height);
            targetRect = new Rectangle(0, 0, Tile.Width, Tile.Height);
            spawning = true;
            spawnFrame = spawnTimer = 0;
            // 1000 / 4 = 250 ms per spawn frame.
            spawnMax = 1000 / spawnFrameCount;
            previousPSighted = false;
            zombieMoan = Game.Content.Load<SoundEffect>("sounds/ZombieSpotsYou");
            zombieMoanCount = 0;
            zombieMoanMax = 2500;
        }

        /// <summary>
        /// Turns a zombie heading up. It prefers left or right, choosing at random when both are
        /// open, and reverses to down only when mustTurn is set. It returns true whenever
        /// currentDirection changed, and moveCheck stores that as turnTaken to start the cooldown.
        /// </summary>
        private bool upTurns(bool mustTurn)
        {
            if (rightOpen && leftOpen)
            {
                if (Game.rand.Next(2) == 1)
                {
                    currentDirection = Direction.right;
                }
                else
                {
                    currentDirection = Direction.left;
                }
                return true;
            }
            else if (rightOpen)
            {
                currentDirection = Direction.right;
                return true;
            }
            else if (leftOpen)
            {
                currentDirection = Direction.left;
                return true;
            }
            else if (mustTurn)
            {
                currentDirection = Direction.down;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same rule as upTurns for a zombie heading down. The reverse fallback is up.
        /// </summary>
        private bool downTurns(bool mustTurn)
        {
            if (rightOpen && leftOpen)
            {
                if (Game.rand.Next(2) == 1)
                {
                    currentDirection = Direction.right;
                }
                else
                {
                    currentDirection = Direction.left;
                }
                return true;
            }
            else if (rightOpen)
            {
                currentDirection = Direction.right;
                return true;
            }
            else if (leftOpen)
            {
                currentDirection = Direction.left;
                return true;
            }
            else if(mustTurn)
            {
                currentDirection = Direction.up;
                return true;
            }
            return false;
        }
        /// <summary>
        /// For a zombie heading right it prefers up or down. Only with mustTurn does it fall back
        /// to left.
        /// </summary>
        private bool rightTurns(bool mustTurn)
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
            else if(mustTurn)
            {
                currentDirection = Direction.left;
                return true;
            }
            return false;
        }
        /// <summary>
        /// For a zombie heading left it prefers up or down. Only with mustTurn does it fall back to
        /// right.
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
            else if(mustTurn)
            {
                currentDirection = Direction.right;
                return true;
            }
            return false;
        }
        /// <summary>
        /// While a turn cooldown runs, this skips everything, including the sight check, so the
        /// open flags keep the values probed at the turn. Otherwise it reprobes all four neighbours
        /// from myRect. If the way ahead is open the zombie may try a side turn, never a reverse.
        /// If it is blocked the zombie tries a side turn and reverses only when firstCheck is true,
        /// so inside the per-pixel loop a dead end leaves it standing until the next frame.
        /// </summary>
        private void moveCheck(bool firstCheck)
        {
            if (turnTaken)
            {
                return;
            }
            upOpen = Game.gridFunc.testUp(myRect);
            downOpen = Game.gridFunc.testDown(myRect);
            rightOpen = Game.gridFunc.testRight(myRect);
            leftOpen = Game.gridFunc.testLeft(myRect);
           
            switch (currentDirection)
            {
                case Direction.up:
                    if (upOpen == true)
                    {
                        // Next(100) returns 0 to 99, so with takeTurnChance 40 the values 0 to 39,
                        // 40 in 100, try a turn.
                        if (Game.rand.Next(100) < takeTurnChance)
                        {
                            turnTaken = upTurns(false);
                        }
                    }
                    else
                    {
                        turnTaken = upTurns(firstCheck);
                    }
                    break;
                case Direction.down:
                    if (downOpen == true)
                    {
                        if (Game.rand.Next(100) < takeTurnChance)
                        {
                            turnTaken = downTurns(false);
                        }
                    }
                    else
                    {
                        turnTaken = downTurns(firstCheck);
                    }
                    break;
                case Direction.right:
                    if (rightOpen == true)
                    {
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
                    if(leftOpen == true)
                    {
                        if(Game.rand.Next(100) < takeTurnChance)
                        {
                            turnTaken = leftTurns(false);
                        }
                    }
                    else
                    {
                        turnTaken = leftTurns(firstCheck);
                    }
                    break;
            }            
            // Sight runs after the turn choice, so a sighting or a chase can overrule a random
            // turn.
            playerSightCheck();           
        }
        /// <summary>
        /// Checks tiles in the zombie's row from the zombie's column up to, but not including, the
        /// player's column, and any Impassable tile blocks sight. Example: zombie column 3 and
        /// player column 7 check columns 3 to 6. If the player's column is not greater, the loop
        /// never runs and the result is true.
        /// </summary>
        private bool trueSightR()
        {
            target = (Game.live.player.myRect.X + Tile.Width/2)/ Tile.Width;
            constant = (myRect.Y + Tile.Height/2)/ Tile.Height;
            for(int counter = (myRect.X+Tile.Width/2)/ Tile.Width; counter < target; counter++)
            {
                if (Game.live.currentRoom.tiles[counter, constant].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Mirror of trueSightR for a player to the left: it scans the row from the player's column
        /// up to the zombie's column, leaving out the zombie's own.
        /// </summary>
        private bool trueSightL()
        {
            target = (myRect.X + Tile.Width/2)/ Tile.Width;
            constant = (myRect.Y + Tile.Height/2)/ Tile.Height;
            for (int counter = (Game.live.player.myRect.X + Tile.Width/2) / Tile.Width; counter < target; counter++)
            {
                if (Game.live.currentRoom.tiles[counter, constant].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Scans the zombie's column from the player's row up to the zombie's row, leaving out the
        /// zombie's row. Tiles are indexed [column, row].
        /// </summary>
        private bool trueSightUp()
        {
            target = (myRect.Y + Tile.Height / 2) / Tile.Height;
            constant = (myRect.X + Tile.Width / 2) / Tile.Width;
            for (int counter = (Game.live.player.myRect.Y+Tile.Height/2)/ Tile.Height; counter < target; counter++)
            {
                if (Game.live.currentRoom.tiles[constant, counter].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Scans the zombie's column from its own row down to, but not including, the player's row.
        /// </summary>
        private bool trueSightDown()
        {
            target = (Game.live.player.myRect.Y + Tile.Height / 2) / Tile.Height;
            constant = (myRect.X + Tile.Width / 2) / Tile.Width;
            for (int counter = (myRect.Y + Tile.Height/2)/ Tile.Height; counter < target; counter++)
            {
                if (Game.live.currentRoom.tiles[constant, counter].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// On each check, decides whether the player is seen along a shared row or column and
        /// steers toward them, or else toward the last sighting. The player counts as seen only if
        /// the zombie already faces them or the player's sawMode is on, and the tiles between are
        /// passable, and the neighbour in that direction is open. The row test comes first, so when
        /// the rows match the column test is skipped.
        /// </summary>
        private void playerSightCheck()
        {
            // Because this latch is cleared only by a moan, a moan needs the zombie to have lost
            // sight at least once since the previous one.
            if (pSighted == false)
            {
                previousPSighted = true; 
            }
            pSighted = false;
            // Rows are compared by centre points: Y plus half the rect height, divided by
            // Tile.Height.
            if ((myRect.Y+myRect.Height/2)/Tile.Height == (Game.live.player.myRect.Y+Game.live.player.myRect.Height/2)/Tile.Height)
            {
                if (myRect.X < Game.live.player.myRect.X)
                {
                    if ((currentDirection == Direction.right || Game.live.player.sawMode == true) && trueSightR() && rightOpen == true)
                    {
                        pSighted = true;
                        sightedXnotY = true;
                        currentDirection = Direction.right;
                    }
                }
                else
                {
                    if ((currentDirection == Direction.left || Game.live.player.sawMode == true) && trueSightL() && leftOpen == true)
                    {
                        pSighted = true;
                        sightedXnotY = true;
                        currentDirection = Direction.left;
                    }
                }               
            }
            else if ((myRect.X+myRect.Width/2)/Tile.Width == (Game.live.player.myRect.X+Game.live.player.myRect.Width/2)/Tile.Width)
            {
                if (myRect.Y < Game.live.player.myRect.Y)
                {
                    if ((currentDirection == Direction.down || Game.live.player.sawMode==true) && trueSightDown() && downOpen == true)
                    {
                        pSighted = true;
                        sightedXnotY = false;
                        currentDirection = Direction.down;
                    }
                }
                else
                {
                    if ((currentDirection == Direction.up || Game.live.player.sawMode == true) && trueSightUp() && upOpen == true)
                    {
                        sightedXnotY = false;
                        pSighted = true;
                        currentDirection = Direction.up;
                    }
                }
            }            
            // A sighting records the player's top-left as targetRect.
            if (pSighted == true)
            {
                lastKnown = true; 
                targetRect.X = Game.live.player.myRect.X;
                targetRect.Y = Game.live.player.myRect.Y;
            }
            // tunnelMark cancels any remembered target, even one set by a sighting in this same
            // check.
            if (tunnelMark == true)
            {
                lastKnown = false;
            }
            // Chase without sight: stop once the zombie overlaps targetRect, or else keep moving
            // toward it along the axis of the last sighting, and give up if that way is blocked.
            if (pSighted == false && lastKnown == true)
            {
                if (myRect.Intersects(targetRect))
                {
                    lastKnown = false;
                }
                else if (sightedXnotY == true)
                {
                    if (targetRect.X > myRect.X)
                    {
                        if (rightOpen == true)
                        {
                            currentDirection = Direction.right;
                        }
                        else
                        {
                            lastKnown = false;
                        }
                    }
                    else if(leftOpen == true)
                    {
                        currentDirection = Direction.left;
                    }
                    else
                    {
                        lastKnown = false;
                    }
                }
                else
                {
                    if (targetRect.Y > myRect.Y)
                    {
                        if (downOpen == true)
                        {
                            currentDirection = Direction.down;
                        }
                        else
                        {
                            lastKnown = false;
                        }
                    }
                    else if (upOpen == true)
                    {
                        currentDirection = Direction.up;
                    }
                    else
                    {
                        lastKnown = false;
                    }
                }
                
            }
            
            // Moans only when the player is seen now, sight was lost at some point since the last
            // moan, and at least zombieMoanMax (2500) ms of non-spawning time have passed. The
            // latch and the timer then reset.
            if (previousPSighted && pSighted && zombieMoanCount >= zombieMoanMax)
            {
                zombieMoan.Play(Game.soundVolume, 0, 0);
                previousPSighted = false;
                zombieMoanCount = 0;
            }
        }

        /// <summary>
        /// Moves myRect one pixel if the stored flag for currentDirection is open. Then it ticks
        /// the turn cooldown and the tunnelMark countdown once per pixel, reports contact with the
        /// player and clamps the box to the viewport.
        /// </summary>
        private void moveStep()
        {
            switch (currentDirection)
            {
                case Direction.up:
                    if (upOpen == true)
                    {
                        myRect.Y -= 1;
                    }
                    break;
                case Direction.down:
                    if (downOpen == true)
                    {
                        myRect.Y += 1;
                    }
                    break;
                case Direction.right:
                    if (rightOpen == true)
                    {
                        myRect.X += 1;
                    }
                    break;
                case Direction.left:
                    if (leftOpen == true)
                    {
                        myRect.X -= 1;
                    }
                    break;
            }                       
            // turnCount counts pixel steps since the turn, so a fresh turn is allowed after
            // Tile.Width/2 + 1 pixels. That is half a tile past the junction.
            if (turnTaken)
                turnCount++;
            if (turnCount > turnMax)
            {               
                turnTaken = false;
                turnCount = 0;
            }
            // tunnelCount counts pixel steps, and tunnelMark clears after tunnelMax + 1 of them,
            // about a third of a tile.
            if (tunnelMark == true)
            {
                tunnelCount++;
                if (tunnelCount > tunnelMax)
                {
                    tunnelCount = 0;
                    tunnelMark = false;
                }
            }
            // An overlap with the player's rect calls Game.live.zombies.vsUpdate from inside the
            // pixel loop, so contact is handled on the pixel where it happens.
            if (myRect.Intersects(Game.live.player.myRect))
            {
                Game.live.zombies.vsUpdate();
            }
            // Keeps the box fully inside Game.viewPortRect: X from 0 to the viewport width minus
            // myRect.Width, and Y likewise.
            myRect.X = (int)MathHelper.Clamp(myRect.X, 0, (Game.viewPortRect.Width - myRect.Width));
            myRect.Y = (int)MathHelper.Clamp(myRect.Y, 0, (Game.viewPortRect.Height - myRect.Height));
        }

        /// <summary>
        /// Restarts the spawn animation. move then does nothing but advance it until it finishes.
        /// </summary>
        public void spawn()
        {
            spawning = true;
            spawnFrame = 0;
            spawnTimer = 0;
            spawnSourceRect.X = 0;
        }

        /// <summary>
        /// Shows each spawn frame for just over spawnMax ms and drops the leftover when the timer
        /// resets. Example: with 16 ms frames the timer passes 250 at 256, so each of the 4 frames
        /// lasts 16 updates, about one second in all. When spawnFrame reaches spawnFrameCount,
        /// spawning ends and Draw switches to the walk sheet.
        /// </summary>
        private void spawnUpdate(int mili)
        {
            spawnTimer += mili;
            if (spawnTimer > spawnMax)
            {
                spawnTimer = 0;
                spawnFrame++;
                spawnSourceRect.X = spawnSourceRect.Width * spawnFrame;
                if (spawnFrame >= spawnFrameCount)
                {
                    spawning = false;
                }
            }
        }

        /// <summary>
        /// Cycles frames 0 to 3 of the walk sheet, one frame each time more than walkMax (162) ms
        /// have gathered. The remainder is discarded.
        /// </summary>
        public void walkAnimater(int ellapsedMili)
        {
            walkCounter += ellapsedMili;                        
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

        public void move(int elapsedMili)
        {
            if (spawning == true)
            {
                spawnUpdate(elapsedMili);
                return;
            }

            walkAnimater(elapsedMili);
            // Each pixel costs baseSpeed - (speed - 1) * baseSpeed ms of the banked time.
            moveCount += elapsedMili;
            zombieMoanCount += elapsedMili;
            // This first check is the only one in the frame allowed to reverse at a dead end.
            moveCheck(true);
            
            // Example: speed 1.05 gives 4.2 - 0.21 = 3.99 ms per pixel, so a 16 ms frame steps at
            // 16, 12.01, 8.02 and 4.03, four pixels, and keeps 0.04 ms.
            while (moveCount > (baseSpeed - (((speed - 1) * baseSpeed))))
            {

                moveCount -= (baseSpeed - (((speed - 1) * baseSpeed)));
                moveCheck(false);
                moveStep();
            }
            // The sheet is drawn unflipped for left and mirrored for right. Up and down keep the
            // last facing.
            if (currentDirection == Direction.left)
            {
                spriteEffect = SpriteEffects.None; 
            }
            else if (currentDirection == Direction.right)
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
            }
            
        }
        /// <summary>
        /// Centres the enlarged myDrawRect on myRect, shifts it sideways by Game.drawXmod and draws
        /// the spawn or walk frame at layer depth 0.9. Example: a 32-wide myRect gets a 53-wide
        /// draw rect and drawXdif 10.
        /// </summary>
        public void Draw()
        {
            drawXdif = (myDrawRect.Width - myRect.Width) / 2;
            drawYdif = (myDrawRect.Height - myRect.Height) / 2;
            myDrawRect.X = myRect.X - drawXdif + Game.drawXmod;
            myDrawRect.Y = myRect.Y - drawYdif;
            if (spawning == true)
            {
                Game.spriteBatch.Draw(spawnTexture, myDrawRect, spawnSourceRect, Color.White, 0, Vector2.Zero, spriteEffect, 0.9f);
            }
            else
            {
                Game.spriteBatch.Draw(texture, myDrawRect, frameSourceRect, Color.White, 0, Vector2.Zero, spriteEffect, 0.9f);
            }
        }
    }
}
