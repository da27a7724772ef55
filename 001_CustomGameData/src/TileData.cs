using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;
namespace CustomGameData
{
    /// <summary>
    /// One grid cell; markers reuse this type with the marker string in textureName and tileType.
    /// </summary>
    public class TileData
    {
        // Public elements serialize out to attributes
        [XmlAttribute("tilesXwidth")]
        public int tilesXwidth;

        [XmlAttribute("tilesYheight")]
        public int tilesYheight;

        [XmlAttribute("textureName")]
        public string textureName;

        [XmlAttribute("tileType")]
        public string tileType;

        // Numerically references the tile type
        public enum TileType { Passable, Impassable, PlayerStart }
    }
}
