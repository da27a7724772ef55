/*
 * Owns the live zombies as an array and runs their spawning, movement, player contact and drawing.
 * Update first advances the spawn timer, which may place a zombie on a tile away from the player,
 * then moves every zombie by the same elapsed milliseconds. Each add and remove replaces the array
 * rather than resizing it, and each lengthens spawnTimeMax. Removals also count toward raising the
 * zombie cap. possibleSpawnPoints, updateSpawnPoints and spawnPositions are not created here and
 * must be assigned, with matching sizes, before the first zombie is placed.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;


namespace BrameVel
{
    public class Zombies
    {

        private Game1 Game;
        public Zombie[] zombies;
        private int randomPosition;
        private int arrayIndex;
        /// <summary>
        /// Cap on live zombies. spawnUpdate raises it by one after three removals.
        /// </summary>
        public int normalZombieSpawn;
        public int spawnTimeMax;
        public int spawnTimer;
        /// <summary>
        /// Counts removals of every kind, one for each zombie cleared by removeAll.
        /// </summary>
        public int zombieDeadCounter;
        /// <summary>
        /// Grid of spawnable tiles indexed [column, row], where 1 marks a candidate.
        /// </summary>
        public int[,] possibleSpawnPoints;
        /// <summary>
        /// Working copy of possibleSpawnPoints, cleared around the player and under zombies.
        /// </summary>
        public int[,] updateSpawnPoints;
        /// <summary>
        /// Candidate tiles (X column, Y row). Only the first arrayIndex entries are current, so it
        /// needs as many entries as possibleSpawnPoints has 1s.
        /// </summary>
        public Vector2[] spawnPositions;
        private SoundEffect zombieSpawn;

        public Zombies(Game1 game)
        {
            Game = game;            
            zombies = new Zombie[0];
            spawnTimer = 0;
            zombieDeadCounter = 0;
            normalZombieSpawn = 5;
            spawnTimeMax = 1500;
            zombieSpawn = Game.Content.Load<SoundEffect>("sounds//zombieSpawn");
        }

        /// <summary>
        /// Every spawnTimeMax ms this places a zombie if the count is below the cap. At the cap
        /// with three or more removals counted, it raises the cap by one and the interval by 500
        /// ms. Otherwise it restarts at half the interval: with 1500 the timer restarts at 750, so
        /// the next check comes 750 ms later.
        /// </summary>
        private void spawnUpdate(int mili)
        {
            spawnTimer += mili;
            if (spawnTimer >= spawnTimeMax)
            {
                spawnTimer = 0;
                if (zombies.Length < normalZombieSpawn)
                {
                    zombieSpawn.Play(Game.soundVolume, 0, 0);
                    PlaceZombie();
                }
                else if(zombieDeadCounter>=3)
                {
                    zombieDeadCounter = 0;
                    normalZombieSpawn++;
                    spawnTimeMax += 500;
                }
                else
                {
                    spawnTimer = spawnTimeMax / 2;
                }
            }

        }
        /// <summary>
        /// Removes index 0 until the array is empty. Each step goes through remove, so clearing
        /// five zombies adds 5 to zombieDeadCounter and 1250 ms to spawnTimeMax.
        /// </summary>
        private void removeAll()
        {
            while (zombies.Length > 0)
            {
                remove(0);
            }
        }
        /// <summary>
        /// Handles each zombie that smallCollisionCheck finds touching the player. In sawMode the
        /// zombie is removed and credited to the player. Otherwise a zombie that has finished
        /// spawning eats the player and clears every zombie, which ends the loop. A zombie still
        /// spawning does nothing.
        /// </summary>
        public void vsUpdate()
        {
            for (int counter = 0; counter < zombies.Length; counter++)
            {
                if (Game.gridFunc.smallCollisionCheck(zombies[counter].myRect, Game.live.player.myRect))
                {
                    if (Game.live.player.sawMode)
                    {
                        remove(counter);
                        Game.live.player.killZombie();
                    }
                    else if (zombies[counter].spawning == false)
                    {
                        Game.live.player.eat();
                        removeAll();
                    }
                }

            }

        }

        private void zombieMovement(int mili)
        {
            for (int counter = 0; counter < zombies.Length; counter++)
            {
                zombies[counter].move(mili);
            }
        }

        /// <summary>
        /// Spawning runs before movement, so a zombie placed this frame also gets its first move
        /// call, which only advances its spawn animation.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            spawnUpdate(gameTime.ElapsedGameTime.Milliseconds);
            zombieMovement(gameTime.ElapsedGameTime.Milliseconds);
        }

        /// <summary>
        /// Turns the chosen tile coordinates into a tile-sized pixel rect and adds a zombie there.
        /// </summary>
        public void PlaceZombie()
        {
            //set random index in array of spawnpoints away from player
            SetRandomPositionAwayFromPlayer();
            add(new Rectangle((int)spawnPositions[randomPosition].X * Tile.Width, (int)spawnPositions[randomPosition].Y * Tile.Height, Tile.Width, Tile.Height));
        }
        private void SetRandomPositionAwayFromPlayer()
        {
            //spawn mark grid values of all possible spawn points
            SetUpPossibleSpawnPoints();
            randomPosition = Game.rand.Next(0, arrayIndex);
        }
        /// <summary>
        /// Rebuilds the candidate list on each call from the fixed grid. Example: a player centred
        /// on tile (10, 4) clears columns 5 to 15 over rows 0 to 9, plus all of row 4 and column
        /// 10. Each zombie's tile is then cleared, and the remaining 1s are listed column by
        /// column.
        /// </summary>
        private void SetUpPossibleSpawnPoints()
        {
            for(int row=0; row<possibleSpawnPoints.GetLength(0); row++)
            {
                for(int col=0; col < possibleSpawnPoints.GetLength(1); col++)
                {
                    updateSpawnPoints[row,col]= possibleSpawnPoints[row,col];
                }
            }
            //update spawnable tiles, not adjacent to player rect
            for (int counter=0; counter < possibleSpawnPoints.GetLength(0); counter++)
            {
                for (int counter2 = 0; counter2 < possibleSpawnPoints.GetLength(1); counter2++)
                {
                    //if inside of box around player, reset grid mark to not possible spawn
                    if(counter2>=((Game.live.player.myRect.Y + Tile.Height/2)/Tile.Height)-5 && counter2 <= ((Game.live.player.myRect.Y + Tile.Height/2)/Tile.Height)+5 && counter>=((Game.live.player.myRect.X+Tile.Width/2)/Tile.Width) - 5 && counter<=((Game.live.player.myRect.X + Tile.Width/2)/ Tile.Width)+5)
                    {
                        updateSpawnPoints[counter, counter2] = 0;
                    }
                    if(counter2 == ((Game.live.player.myRect.Y + Tile.Height/2) / Tile.Height) || counter ==((Game.live.player.myRect.X + Tile.Width/2)/ Tile.Width))
                    {
                        updateSpawnPoints[counter, counter2] = 0;
                    }                        
                }
            }
            //update spawn points not in another zombie
            for (int counter = 0; counter < zombies.Length; counter++)
            {
                // Zombie tiles use the same rounding as the player's: X plus half a tile, divided
                // by Tile.Width.
                updateSpawnPoints[(zombies[counter].myRect.X+Tile.Width/2)/ Tile.Width, (zombies[counter].myRect.Y + Tile.Height/2)/ Tile.Height] = 0;
            }
            arrayIndex = 0;
            //mark possible spawn points things
            for (int counter = 0; counter < updateSpawnPoints.GetLength(0); counter++)
            {
                for (int counter2 = 0; counter2 < updateSpawnPoints.GetLength(1); counter2++)
                {
                    if (updateSpawnPoints[counter, counter2] == 1)
                    {                        
                        spawnPositions[arrayIndex].X= counter;
                        spawnPositions[arrayIndex].Y = counter2;
                        arrayIndex++;
                    }
                }
            }
        }
        /// <summary>
        /// Copies the array into one a slot longer and appends the new zombie, which starts out
        /// spawning. Each add stretches spawnTimeMax by 200 ms.
        /// </summary>
        public void add(Rectangle zombieRecntagle)
        {
            Zombie[] tempZombie = new Zombie[zombies.Length + 1];
            for (int counter = 0; counter < zombies.Length; counter++)
            {
                tempZombie[counter] = zombies[counter];
            }
            tempZombie[tempZombie.Length - 1] = new Zombie(Game, zombieRecntagle);
            zombies = tempZombie;
            spawnTimeMax += 200;
        }
        /// <summary>
        /// Copies every element except index into a shorter array in the same order, so later
        /// zombies shift down by one. It counts the removal and stretches spawnTimeMax by 250 ms.
        /// </summary>
        private void remove(int index)
        {
            Zombie[] tempZombie = new Zombie[zombies.Length - 1];
            for (int counter = 0; counter < index; counter++)
            {
                tempZombie[counter] = zombies[counter];
            }
            for (int counter = index; counter < tempZombie.Length; counter++)
            {
                tempZombie[counter] = zombies[counter + 1];
            }
            zombies = tempZombie;
            zombieDeadCounter++;
            spawnTimeMax += 250;
        }

        /// <summary>
        /// Draws the zombies in array order, all at the same layer depth.
        /// </summary>
        public void Draw()
        {
            for (int counter = 0; counter < zombies.Length; counter++)
            {
                zombies[counter].Draw();
            }
        }
    }
}
