/*
 * Answers collision and line-of-sight questions against the tile grid of the game's current room,
 * reached through Game.live.currentRoom and indexed [column, row]. The test methods look at the
 * tile row or column just past one edge of a rectangle and return true when none of the tiles
 * under its span is Impassable. The player variants do the same check over a narrower span. The
 * corner checks return true when a corner pixel lies in an impassable tile, smallCollisionCheck
 * tests whether two shrunken rectangles overlap, and hasSight scans a straight row or column
 * between two rectangles. The tmp fields are scratch values that every call overwrites.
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
    public class gridFunctions
    {
        public gridFunctions(Game1 game){Game = game; playerCheckP = 0.42f;}

        /// <summary>
        /// This is the fraction of a tile trimmed from each end of the span in the player tests;
        /// 0.42 of 36 pixels truncates to 15.
        /// </summary>
        public float playerCheckP;
        Game1 Game;

        int tmpY;
        int tmpX;
        int tmpX2;

        int tYmin;
        int tYmax;

        #region bool testUp(Rectangle rect)
        public bool testUp(Rectangle rect)
        {
            // This is the row just above the top edge: for Y = 72 it is 71 / 36 = row 1. Integer
            // division truncates toward zero, so Y = 0 gives row 0 rather than -1, and the clamp
            // keeps larger values in range.
            tmpY = (rect.Y - 1) / Tile.Height;
            tmpY = (int)MathHelper.Clamp(tmpY, 0, Game.live.currentRoom.Height - 1);
            
            // Columns span from one pixel inside the left edge to one pixel inside the right edge,
            // so a rectangle at X = 36 with width 36 checks only column 1 and not its neighbours.
            tmpX = (rect.X + 1) / Tile.Width;
            tmpX2 = ((rect.X + rect.Width) - 1) / Tile.Width;

            for (int i = tmpX; i <= tmpX2 && i < Game.live.currentRoom.Width; i++)
            {
                // The loop stops at the last column, and the clamp lifts a start left of column 0
                // into range.
                i = (int)MathHelper.Clamp(i, 0, Game.live.currentRoom.Width - 1);

                if (Game.live.currentRoom.getTiles()[i, tmpY].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }

            // Past the grid, the clamped index rechecks the edge row, so leaving the room is
            // blocked only when that edge tile is impassable.
            return true;
        }
        #endregion

        #region bool testDown(Rectangle rect)
        public bool testDown(Rectangle rect)
        {
            // Y + Height is already the first pixel below the rectangle, and the extra 1 looks one
            // pixel further, so a rectangle at Y = 36 with height 36 checks row 73 / 36 = 2.
            tmpY = (rect.Y + rect.Height + 1) / Tile.Height;
            tmpY = (int)MathHelper.Clamp(tmpY, 0, Game.live.currentRoom.Height - 1);

            tmpX = (rect.X + 1) / Tile.Width;
            tmpX2 = ((rect.X + rect.Width) - 1) / Tile.Width;

            for (int i = tmpX; i <= tmpX2 && i < Game.live.currentRoom.Width; i++)
            {
                i = (int)MathHelper.Clamp(i, 0, Game.live.currentRoom.Width - 1);

                if (Game.live.currentRoom.getTiles()[i, tmpY].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region bool testLeft(Rectangle rect)
        public bool testLeft(Rectangle rect)
        {
            // Checks the column just left of the rectangle, over the rows it covers taken one
            // pixel inside its top and bottom edges, mirroring testUp.
            tmpX = (rect.X - 1) / Tile.Width;
            tmpX = (int)MathHelper.Clamp(tmpX, 0, Game.live.currentRoom.Width - 1);

            tYmin = (rect.Y + 1) / Tile.Height;
            tYmax = (rect.Y + rect.Height - 1) / Tile.Height;

            for (int i = tYmin; i <= tYmax && i < Game.live.currentRoom.Height; i++)
            {
                i = (int)MathHelper.Clamp(i, 0, Game.live.currentRoom.Height - 1);

                if (Game.live.currentRoom.getTiles()[tmpX, i].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
        
        #region bool testRight(Rectangle rect)
        public bool testRight(Rectangle rect)
        {
            // As in testDown, X + Width + 1 lands one pixel past the edge, so X = 36 with width 36
            // gives column 2.
            tmpX = (rect.X + rect.Width + 1) / Tile.Width;
            tmpX = (int)MathHelper.Clamp(tmpX, 0, Game.live.currentRoom.Width - 1);

            tYmin = (rect.Y + 1) / Tile.Height;
            tYmax = ((rect.Y + rect.Height) - 1) / Tile.Height;

            for (int i = tYmin; i <= tYmax && i < Game.live.currentRoom.Height; i++)
            {
                i = (int)MathHelper.Clamp(i, 0, Game.live.currentRoom.Height - 1);

                if (Game.live.currentRoom.getTiles()[tmpX, i].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region playerTestUp(Rectangle rect)
        public bool playerTestUp(Rectangle rect)
        {
            tmpY = (rect.Y - 1) / Tile.Height;
            tmpY = (int)MathHelper.Clamp(tmpY, 0, Game.live.currentRoom.Height - 1);

            // The span is trimmed by 15 pixels at each end instead of 1, so a player that slightly
            // overlaps a neighbouring column is not stopped by it: X = 40 with width 36 gives
            // columns 55 / 36 = 1 to 61 / 36 = 1, where testUp would check columns 1 and 2.
            tmpX = (rect.X + (int)(Tile.Width * playerCheckP)) / Tile.Width;
            tmpX2 = ((rect.X + rect.Width) - (int)(Tile.Width * playerCheckP)) / Tile.Width;

            for (int i = tmpX; i <= tmpX2 && i < Game.live.currentRoom.Width; i++)
            {
                i = (int)MathHelper.Clamp(i, 0, Game.live.currentRoom.Width - 1);

                if (Game.live.currentRoom.getTiles()[i, tmpY].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
        #region bool playerTestDown(Rectangle rect)
        public bool playerTestDown(Rectangle rect)
        {
            // Uses the same row rule as testDown, over the trimmed player span.
            tmpY = (rect.Y + rect.Height + 1) / Tile.Height;
            tmpY = (int)MathHelper.Clamp(tmpY, 0, Game.live.currentRoom.Height - 1);

            tmpX = (rect.X + (int)(Tile.Width * playerCheckP)) / Tile.Width;
            tmpX2 = ((rect.X + rect.Width) - (int)(Tile.Width * playerCheckP)) / Tile.Width;

            for (int i = tmpX; i <= tmpX2 && i < Game.live.currentRoom.Width; i++)
            {
                i = (int)MathHelper.Clamp(i, 0, Game.live.currentRoom.Width - 1);

                if (Game.live.currentRoom.getTiles()[i, tmpY].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
        #region bool playerTestLeft(Rectangle rect)
        public bool playerTestLeft(Rectangle rect)
        {
            tmpX = (rect.X - 1) / Tile.Width;
            tmpX = (int)MathHelper.Clamp(tmpX, 0, Game.live.currentRoom.Width - 1);

            // The rows are trimmed by 15 pixels at top and bottom, so an overlap of about that
            // much into the next row is ignored and the player can slide past a corner.
            tYmin = (rect.Y + (int)(Tile.Height * playerCheckP)) / Tile.Height;
            tYmax = (rect.Y + rect.Height - (int)(Tile.Height * playerCheckP)) / Tile.Height;

            for (int i = tYmin; i <= tYmax && i < Game.live.currentRoom.Height; i++)
            {
                i = (int)MathHelper.Clamp(i, 0, Game.live.currentRoom.Height - 1);

                if (Game.live.currentRoom.getTiles()[tmpX, i].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
        #region bool playerTestRight(Rectangle rect)
        public bool playerTestRight(Rectangle rect)
        {
            tmpX = (rect.X + rect.Width + 1) / Tile.Width;
            tmpX = (int)MathHelper.Clamp(tmpX, 0, Game.live.currentRoom.Width - 1);

            tYmin = (rect.Y + (int)(Tile.Height * playerCheckP)) / Tile.Height;
            tYmax = (rect.Y + rect.Height - (int)(Tile.Height * playerCheckP)) / Tile.Height;

            for (int i = tYmin; i <= tYmax && i < Game.live.currentRoom.Height; i++)
            {
                i = (int)MathHelper.Clamp(i, 0, Game.live.currentRoom.Height - 1);

                if (Game.live.currentRoom.getTiles()[tmpX, i].getTileType() == TileType.Impassable)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region bool checks
        public bool checkTopLeft(Rectangle rect)
        {
            // No clamp is applied here, so the corner must lie inside the grid, or the lookup
            // indexes past the tile array and throws; the corner is taken one pixel inside the
            // left and top edges.
            tmpX = (rect.X + 1) / Tile.Width;
            tmpY = (rect.Y + 1) / Tile.Height;

            if (Game.live.currentRoom.getTiles()[tmpX, tmpY].getTileType() == TileType.Impassable)
            {
                return true;
            }

            return false;
        }
        public bool checkTopRight(Rectangle rect)
        {
            // X + Width - 1 is the rectangle's last pixel column, so a 36-wide rectangle at X = 36
            // reads column 71 / 36 = 1.
            tmpX = (rect.X + (rect.Width - 1)) / Tile.Width;
            tmpY = (rect.Y + 1) / Tile.Height;

            if (Game.live.currentRoom.getTiles()[tmpX, tmpY].getTileType() == TileType.Impassable)
            {
                return true;
            }

            return false;
        }

        public bool checkBotLeft(Rectangle rect)
        {
            tmpX = (rect.X + 1) / Tile.Width;
            tmpY = (rect.Y + (rect.Height - 1)) / Tile.Height;

            if (Game.live.currentRoom.getTiles()[tmpX, tmpY].getTileType() == TileType.Impassable)
            {
                return true;
            }

            return false;
        }
        public bool checkBotRight(Rectangle rect)
        {
            tmpX = (rect.X + (rect.Width - 1)) / Tile.Width;
            tmpY = (rect.Y + (rect.Height - 1)) / Tile.Height;

            if (Game.live.currentRoom.getTiles()[tmpX, tmpY].getTileType() == TileType.Impassable)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region bool smallCollisionCheck(Rectangle a, Rectangle b)
        private Rectangle tmpA;
        private Rectangle tmpB;
        public bool smallCollisionCheck(Rectangle a, Rectangle b)
        {
            // Each rectangle loses 12 pixels, a third of a tile, on every side, so two 36 by 36
            // rectangles become 12 by 12 cores and register only when the originals overlap by
            // more than 24 pixels on both axes.
            tmpA.X = a.X + (Tile.Width / 3);
            tmpA.Y = a.Y + (Tile.Height / 3);
            tmpA.Width = a.Width - ((Tile.Width * 2) / 3);
            tmpA.Height = a.Height - ((Tile.Height * 2) / 3);
            tmpB.X = b.X + (Tile.Width / 3);
            tmpB.Y = b.Y + (Tile.Height / 3);
            tmpB.Width = b.Width - ((Tile.Width * 2) / 3);
            tmpB.Height = b.Height - ((Tile.Height * 2) / 3);
            
            if (tmpA.Intersects(tmpB))
            {
                return true;
            }

            return false;
        }
        #endregion

        #region bool hasSight(Rectangle aRect, Rectangle bRect)
        private int target;
        private int constant;
        public bool hasSight(Rectangle aRect, Rectangle bRect)
        {
            // The centres share a grid row when each rectangle's Y plus half its height falls in
            // the same row; this case is tested before the shared-column case.
            if ((((aRect.Y + (aRect.Height/2)) / Tile.Height) == ((bRect.Y + (bRect.Height/2)) / Tile.Height)))
            {
                if (aRect.X < bRect.X)
                {
                    // Scans from the left rectangle's column up to, but not including, the right
                    // one's, in aRect's row; columns here come from X plus half a tile, not half
                    // the rectangle width. With columns 2 and 6 in row 4, tiles [2,4] to [5,4] are
                    // checked. Indices are not clamped, so both rectangles must lie in the grid.
                    target = (bRect.X + (Tile.Width / 2))/Tile.Width;
                    constant = (aRect.Y + (Tile.Height / 2)) / Tile.Height;

                    for (int i = (aRect.X + (Tile.Width / 2))/Tile.Width; i < target; i++)
                    {
                        if (Game.live.currentRoom.tiles[i, constant].getTileType() == TileType.Impassable)
                        {
                            return false;
                        }
                    }

                    return true;
                }
                else
                {
                    // This branch also runs when both X values are equal; the scan is then empty
                    // and sight is true.
                    target = (aRect.X + (Tile.Width / 2))/Tile.Width;
                    constant = (aRect.Y + (Tile.Height/2))/Tile.Height;

                    for (int i = (bRect.X + (Tile.Width / 2))/Tile.Width; i < target; i++)
                    {
                        if (Game.live.currentRoom.tiles[i, constant].getTileType() == TileType.Impassable)
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }

            // This is reached only when the rows differ; the same scan then runs along the shared
            // column, starting from the upper rectangle's row.
            if ((((aRect.X + (aRect.Width / 2)) / Tile.Width) == ((bRect.X + (bRect.Width / 2)) / Tile.Width)))
            {
                if (aRect.Y < bRect.Y)
                {
                    target = (bRect.Y + (Tile.Height / 2))/Tile.Height;
                    constant = (aRect.X + (Tile.Width / 2))/Tile.Width;

                    for (int i = (aRect.Y + (Tile.Height / 2))/Tile.Height; i < target; i++)
                    {
                        if (Game.live.currentRoom.tiles[constant, i].getTileType() == TileType.Impassable)
                        {
                            return false;
                        }
                    }

                    return true;
                }
                else
                {
                    target = (aRect.Y + (Tile.Height / 2))/Tile.Height;
                    constant = (aRect.X + (Tile.Width/2))/Tile.Width;

                    for (int i = (bRect.Y + (Tile.Height / 2))/Tile.Height; i < target; i++)
                    {
                        if (Game.live.currentRoom.tiles[constant, i].getTileType() == TileType.Impassable)
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }

            // Rectangles that share neither a row nor a column never have sight.
            return false;
        }
        #endregion
    }
}
