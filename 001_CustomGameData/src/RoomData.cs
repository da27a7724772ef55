using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;
namespace CustomGameData
{
    /// <summary>
    /// Room grid of tiles, indexed [row, cell]; the XML form stores it flattened, with one marker
    /// tile closing each row.
    /// </summary>
    public class RoomData
    {
        [ContentSerializerIgnore]
        public TileData[,] tiles;

        [XmlAttribute("width")]
        public string Width { get; set; } // Horizontal dimension - bad naming, but works

        [XmlAttribute("height")]
        public string Height { get; set; } // Vertical dimension - bad naming, but works

        [XmlElement("tile")]
        public TileData[] Items
        {
            get
            {
                // Must flatten out the 2d array into an array to serialize
                TileData[] flatTileArray;
                // Each of the Width rows holds Height tiles plus one marker, so Width 3, Height 4
                // gives 3*4+3 = 15 entries.
                flatTileArray = new TileData[(Convert.ToInt32(Width) * Convert.ToInt32(Height)) + Convert.ToInt32(Width)];

                int cnt = 0;

                // Flatten out the 2d arrary by row
                for (int lwh = 0; lwh < Convert.ToInt32(Width); lwh++)
                {
                    // Runs one step past Height so the last step of each row writes the marker
                    // tile.
                    for (int lhg = 0; lhg < Convert.ToInt32(Height) + 1; lhg++)
                    {
                        // Only add actual tile
                        if (lhg < Convert.ToInt32(Height))
                        {
                            // Tiles is indexed [Width index, Height index], so Width counts rows
                            // and Height counts cells per row.
                            flatTileArray[cnt] = tiles[lwh, lhg];
                        }
                        // Add newline char if at the end of a row
                        else
                        {
                            // Marker tiles are new objects whose texture and type both hold the
                            // marker string.
                            flatTileArray[cnt] = new TileData();
                            flatTileArray[cnt].textureName = lineEnder;
                            flatTileArray[cnt].tileType = lineEnder;
                        }
                        cnt++;
                    }
                }

                return flatTileArray;
            }
            set
            {
                // Convert the flat array back to the 2d array
                if (value != null)
                {
                    TileData[] flatTileArray = value;
                    // Cells are counted only up to the first marker, so every row is taken to be
                    // as long as the first one.
                    Boolean notBreakCountingEnd = true;

                    int yAxisCount = 0, yAxisCellCount = 0;

                    // Determine the final 2d array dimension
                    for (int lwh = 0; lwh < flatTileArray.Length; lwh++)
                    {
                        // End of a row, stop counting the cells of a row
                        if (flatTileArray[lwh].tileType.CompareTo(lineEnder) == 0)
                        {
                            // Each marker closes one row, so the marker count gives the row count.
                            yAxisCount++;
                            notBreakCountingEnd = false;
                        }
                        // Increase vertical by 1 cell
                        else if (notBreakCountingEnd)
                        {
                            yAxisCellCount++;
                        }
                    }

                    // Initialize the 2d tile array to the correct dimensions
                    tiles = new TileData[yAxisCount, yAxisCellCount];

                    int xCount = 0;
                    // Reused as the current row index for the copy pass.
                    yAxisCount = 0;

                    // Copy the flat array to the final 2d array
                    for (int lwh = 0; lwh < flatTileArray.Length; lwh++)
                    {
                        // Move to next vertical row and reset the horizontal cell to zero
                        if (flatTileArray[lwh].tileType.CompareTo(lineEnder) == 0)
                        {
                            yAxisCount++;
                            xCount = 0;
                        }
                        // Copy the flat tile index to the 2d tile index
                        else
                        {
                            // A row longer than the first row runs past the array bounds here.
                            tiles[yAxisCount, xCount] = flatTileArray[lwh];
                            xCount++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the grid without changing Width or Height, which the getter relies on.
        /// </summary>
        public void setTiles(TileData[,] tits)
        {
            tiles = tits;
        }

        // Marks the end of a line of tiles in the serialized assets data
        static string lineEnder = "LineENDINGstring";

    }
}
