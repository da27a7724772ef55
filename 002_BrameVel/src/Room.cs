/*
 * Holds a two-dimensional tile grid indexed [column, row] and draws it with one tile-sized cell
 * per entry, shifted sideways by the game's drawXmod. On levels 251 to 256, update cycles a tint
 * colour through a nine-colour table every 400 ms, and draw passes that tint to each tile. The
 * tiles array is assigned through setTiles(Tile[,]) and must exist before Draw or setTiles(Game1)
 * runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace BrameVel
{
    public class Room
    {
        SpriteBatch spriteBatch;

        public int Width{get; set;}
        public int Height { get; set; }
        public Color color;

        Rectangle destRect;

        int colorIndex;
        int colorTimeCount;
        int colorTimeMax;

        #region room tiles
        public Tile[,] tiles;

        Tile tileSizeTile = new Tile();

        /// <summary>
        /// Stores the given array itself, so later changes made to that array show in the room.
        /// </summary>
        public void setTiles(Tile[,] tits)
        {
            tiles = tits;
        }

        public Tile[,] getTiles()
        {
            return tiles;
        }
        #endregion

        public Room()
        {
            destRect = new Rectangle(0, 0, Tile.Width, Tile.Height);

            colorIndex = 1;
            colorTimeCount = 0;
            colorTimeMax = 400;

            // The tint starts black and changes only inside the cycling level range; colorIndex
            // starts at 1 but is incremented before use, so the first colour shown is case 2,
            // (225, 180, 0), after 400 ms.
            color = new Color(0, 0, 0);
        }

        #region query
        #region combo box fillers
        public string getTileTextureNameAt(int i, int j)
        {
            return tiles[i, j].textureName;
        }

        public string getTileTypeNameAt(int i, int j)
        {
            return tiles[i, j].tileType.ToString();
        }
        #endregion
        #endregion

        #region update
        public void Update(GameTime gameTime, Game1 Game)
        {
            // Outside this range the timer and the tint stay as they were, so a tint set here
            // persists after leaving it.
            if (Game.endLevelCutScene.levelCounter >= 251 && Game.endLevelCutScene.levelCounter <= 256)
            {
                colorTimeCount += gameTime.ElapsedGameTime.Milliseconds;

                // Any time past 400 ms is dropped when the counter resets to zero.
                if (colorTimeCount >= colorTimeMax)
                {
                    colorTimeCount = 0;
                    colorIndex++;

                    // Wraps after 9, so cases 1 to 9 are reached; 9 steps at 400ms gives a 3.6s
                    // cycle.
                    if (colorIndex > 9)
                    {
                        colorIndex = 1;
                    }

                    switch (colorIndex)
                    {
                        case 1:
                            color = new Color(220, 37, 1);
                            break;
                        case 2:
                            color = new Color(225, 180, 0);
                            break;
                        case 3:
                            color = new Color(225, 246, 0);
                            break;
                        case 4:
                            color = new Color(72, 255, 0);
                            break;
                        case 5:
                            color = new Color(0, 255, 222);
                            break;
                        case 6:
                            color = new Color(0, 60, 255);
                            break;
                        case 7:
                            color = new Color(0, 114, 255);
                            break;
                        case 8:
                            color = new Color(66, 0, 255);
                            break;
                        case 9:
                            color = new Color(255, 0, 144);
                            break;
                        default:
                            color = new Color(9, 150, 9);
                            break;
                    }
                }
            }
        }
        #endregion

        #region draw
        public void Draw(Game1 Game)
        {
            spriteBatch = Game.spriteBatch;
            destRect = new Rectangle(0, 0, Tile.Width, Tile.Height);

            for (int i = 0; i < tiles.GetLength(0); i++)
            {
                // Pixel X is column times tile width plus drawXmod, so column 3 with a drawXmod of
                // 10 starts at 118; rows get no vertical offset.
                destRect.X = (Tile.Width * i) + Game.drawXmod;
                for (int j = 0; j < tiles.GetLength(1); j++)
                {
                    destRect.Y = Tile.Height * j;

                    // Each tile decides whether and how to draw itself; the room only supplies the
                    // cell and its current tint.
                    tiles[i, j].draw(spriteBatch, destRect, Game, color);
                }
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Reloads the texture and type of every tile in the Width by Height area; these properties
        /// must not exceed the array's dimensions, or the indexing throws.
        /// </summary>
        public void setTiles(Game1 Game)
        {
            for (int i = 0; i < Convert.ToInt32(Width); i++)
            {
                for (int j = 0; j < Convert.ToInt32(Height); j++)
                {
                    tiles[i, j].set(Game);
                }
            }
        }
        #endregion
    }
}
