using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Content;

namespace CustomGameData {
    // A helper class for loading the RoomData Object
    public class RoomDataContentReader : ContentTypeReader<RoomData>
    {
        /// <summary>
        /// Reads width, height, then Width*(Height+1) tiles, markers included, in the order
        /// RoomData.Items writes them.
        /// </summary>
        protected override RoomData Read(ContentReader input, RoomData existingInstance)
        {
            RoomData roomData = existingInstance;

            // Create a new RoomData object
            if (roomData == null)
            {
                roomData = new RoomData();
            }

            // Read and set the bounding data
            roomData.Width = input.ReadString();
            roomData.Height = input.ReadString();

            // Create a 2d tile array foreach RoomData object
            roomData.tiles = new TileData[Convert.ToInt32(roomData.Width), Convert.ToInt32(roomData.Height)];

            // Reconstruct the flat tile array in order to properly set the 2d array
            TileData[] flatTileArray;
            // Room is read as rows of Height tiles plus one marker each, e.g. Width 2, Height 5
            // gives 12 entries.
            flatTileArray = new TileData[Convert.ToInt32(roomData.Width) * Convert.ToInt32(roomData.Height) + Convert.ToInt32(roomData.Width)];

            // Marks the end of a line in the tile list
            string lineEnder = "LineENDINGstring";

            // Load the flat (combined name & tile type)/linebreak tile array
            for (int lwh = 0; lwh < flatTileArray.Length; lwh++)
            {
                flatTileArray[lwh] = input.ReadObject<TileData>(flatTileArray[lwh]);
            }

            // Convert the flat array back to the 2d array
            int lwhtil = 0;
            int lwhinc = 0;

            for (int lwh = 0; lwh < flatTileArray.Length; lwh++)
            {
                // Found the end of a line so move to the next vertical cell and reset the horizontal count to zero
                if (flatTileArray[lwh].tileType.CompareTo(lineEnder) == 0)
                {
                    // Moves to the next row after a marker; the trailing marker leaves this one
                    // past the last row, unused.
                    lwhinc++;
                    lwhtil = 0;
                }
                // Copy the flat tile index to the 2d tile index
                else
                {
                    roomData.tiles[lwhinc, lwhtil] = flatTileArray[lwh];
                    lwhtil++;
                }
            }

            return roomData;
        }
    }
}
