/*
 * Describes one grid cell: a texture name, a type kept both as a string and as a TileType value,
 * and how many cells wide and high it spans. set reloads the texture from a content folder chosen
 * by the type string, then rebuilds the enum from that string. draw stretches the texture over the
 * spanned cells. It draws only Passable tiles, untinted, and Impassable tiles, tinted with the
 * room colour.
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
    public class Tile
    {
        /// <summary>
        /// These are static, so every tile shares this 36-pixel cell size, and room layout and the
        /// grid collision math all divide by it.
        /// </summary>
        public static int Width = 36;
        public static int Height = 36;

        /// <summary>
        /// Span in cells, 1 by default; draw multiplies the cell size by these.
        /// </summary>
        public int tilesXwidth;
        public int tilesYheight;

        public string textureName;
        Texture2D texture;

        public string tileType;
        private TileType tt;

        #region methods
        #region size changes
        public void changeSize(int xWidth, int yHeight)
        {
            tilesXwidth = xWidth;
            tilesYheight = yHeight;
        }

        public bool isMultiTile()
        {
            // A span of Int32.MaxValue on either axis counts as not multi-tile; otherwise a 2 by 1
            // span returns true and a 1 by 1 span returns false.
            if(tilesXwidth == Int32.MaxValue || tilesYheight == Int32.MaxValue)
            {
                return false;
            }
            if (tilesXwidth > 1 || tilesYheight > 1)
            {
                return true;
            }

            return false;
        }
        #endregion
        #region declaring textures and type and changing texture
        public void changeTexture(string textName, Game1 Game)
        {
            textureName = textName;

            // The folder is picked from the current type string, not from the argument, so the
            // type must be set first; an unrecognised type loads from the passable folder.
            switch (tileType)
            {
                case "Passable":
                    texture = Game.Content.Load<Texture2D>("passable//" + textureName);
                    break;
                case "Impassable":
                    texture = Game.Content.Load<Texture2D>("impassable//" + textureName);
                    break;
                case "PlayerStart":
                    texture = Game.Content.Load<Texture2D>("guy//" + textureName);
                    break;
                case "ChainSaw":
                    texture = Game.Content.Load<Texture2D>("chainSaw//" + textureName);
                    break;
                case "TunnelA":
                    texture = Game.Content.Load<Texture2D>("tunnel//" + textureName);
                    break;
                case "TunnelB":
                    texture = Game.Content.Load<Texture2D>("tunnel//" + textName);
                    break;
                default:
                    texture = Game.Content.Load<Texture2D>("passable//" + textureName);
                    break;
            }
        }

        public Texture2D getTexture()
        {
            return texture;
        }

        public TileType getTileType()
        {
            return tt;
        }
        #endregion
        #region changing type
        /// <summary>
        /// changes the type with an enum
        /// </summary>
        public void changeTileType(TileType nuTileType)
        {
            tt = nuTileType;
            // Keeps the string form matching the enum.
            tileType = nuTileType.ToString();
        }

        /// <summary>
        /// changes the type with a string
        /// </summary>
        public void changeTileType(string nuTileType)
        {
            tileType = nuTileType;

            switch (tileType)
            {
                case "Passable":
                    tt = TileType.Passable;
                    break;
                case "Impassable":
                    tt = TileType.Impassable;
                    break;
                case "PlayerStart":
                    tt = TileType.PlayerStart;
                    break;
                case "ChainSaw":
                    tt = TileType.ChainSaw;
                    break;
                case "TunnelA":
                    tt = TileType.TunnelA;
                    break;
                case "TunnelB":
                    tt = TileType.TunnelB;
                    break;
                // An unknown string maps to Passable, while tileType keeps the unknown text.
                default:
                    tt = TileType.Passable;
                    break;
            }
        }
        #endregion
        #region set
        public void set(Game1 Game)
        {
            // Both steps read the stored textureName and tileType, so these must already hold
            // values; the enum is rebuilt here from the string.
            changeTexture(textureName, Game);
            changeTileType(tileType);
        }
        #endregion
        #region constructor
        #region empty
        /// <summary>
        /// empty constructor
        /// </summary>
        public Tile() { tilesXwidth = 1; tilesYheight = 1;}
        #endregion
        #endregion
        #region copy
        /// <summary>
        /// copies this tile
        /// </summary>
        public Tile copy()
        {
            Tile tmpTile = new Tile();

            // The texture object is shared with the copy, not reloaded.
            tmpTile.texture = this.texture;
            tmpTile.textureName = this.textureName;
            tmpTile.tilesXwidth = this.tilesXwidth;
            tmpTile.tilesYheight = this.tilesYheight;

            tmpTile.tileType = this.tileType;
            tmpTile.tt = this.tt;

            return tmpTile;
        }
        #endregion
        #region draw
        public virtual void draw(SpriteBatch spriteBatch, Rectangle destRect, Game1 Game, Color color)
        {
            // Rectangle is a struct, so scaling it here leaves the caller's rectangle unchanged; a
            // 2 by 3 tile on 36-pixel cells draws 72 by 108.
            destRect.Width = destRect.Width * tilesXwidth;
            destRect.Height = destRect.Height * tilesYheight;

            // Other types, such as PlayerStart, ChainSaw and the two tunnel types, draw nothing
            // here.
            if (texture != null && tt == TileType.Passable)
            {
                spriteBatch.Draw(texture, destRect, null, Color.White, 0, Vector2.Zero,
                SpriteEffects.None, 0.5f);
            }

            if (texture != null && tt == TileType.Impassable)
            {
                // Only impassable tiles take the room's tint.
                spriteBatch.Draw(texture, destRect, null, color, 0, Vector2.Zero,
                SpriteEffects.None, 0.5f);
            }
        }
        #endregion

        #endregion
    }
}
