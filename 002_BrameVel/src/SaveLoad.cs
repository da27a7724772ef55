/*
 * SaveLoad loads level data into Live's objects and keeps the scores file on a storage device.
 * LoadMap takes a RoomData content asset and converts it tile by tile. Special tiles are handed to
 * Live's player, chainsaws, tunnels, donuts and zombie spawn grids, then turned into plain
 * passable tiles. ResetLevelVariables has to run before LoadMap, because conversion only fills
 * tunnel slots whose Set flags are false and only adds donuts to the existing list. For scores,
 * PromptStorageDevice starts the device selector and GetDevice stores the chosen device.
 * MakeScoresFileOrOpenSave then creates or reads scores.xml, and SaveScores overwrites it. Storage
 * failures raise the main menu's showStorageContainerNullMessage flag instead of throwing.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;
using CustomGameData;

namespace BrameVel
{
    /// <summary>
    /// Loads levels from content and keeps the score file in the "BrameVel" container on the chosen
    /// storage device. It writes directly into the game's screen objects.
    /// </summary>
    public class SaveLoad
    {
        Game1 Game;
        /// <summary>
        /// Shared by both score methods, each of which opens it and disposes it before returning.
        /// </summary>
        StorageContainer storageContainer;
        /// <summary>
        /// Passed as the selector's async state. GetDevice never reads it.
        /// </summary>
        Object stateobj;
        public IAsyncResult resultFromDevice;

        public SaveLoad(Game1 game){
            this.Game = game;
        }

        /// <summary>
        /// Sizes the tile grid and the zombie spawn grids to the room. spawnPositions is flat,
        /// holding Width*Height entries. Passable cells get a donut and are marked 1 in both spawn
        /// grids. PlayerStart, ChainSaw and tunnel cells are recorded as pixel rectangles and then
        /// replaced by passable "empty" tiles. Those replaced cells get no donut and no spawn mark.
        /// </summary>
        public Room RoomDataToRoom(CustomGameData.RoomData roomdatacopy)
        {
            Room Room = new Room();
            Room.Width = Convert.ToInt32(roomdatacopy.Width);
            Room.Height = Convert.ToInt32(roomdatacopy.Height);

            Room.tiles = new Tile[Room.Width, Room.Height];
            Game.live.zombies.possibleSpawnPoints = new int[Room.Width, Room.Height];
            Game.live.zombies.updateSpawnPoints = new int[Room.Width, Room.Height];
            Game.live.zombies.spawnPositions = new Vector2[Room.Width * Room.Height];

            // i runs over columns (x) and j over rows (y), matching the [x, y] indexing of tiles.
            // The scan therefore goes down each column before moving right.
            for (int i = 0; i < Room.Width; ++i)
                for (int j = 0; j < Room.Height; ++j)
                {

                    //Setting Normal tile
                    Room.tiles[i, j] = TileDataToTile(roomdatacopy.tiles[i, j]);

                    // tileType is a string, so it is matched against the enum member's name. A
                    // result of 0 means equal.
                    if (Room.tiles[i, j].tileType.CompareTo(TileType.Passable.ToString()) == 0)
                    {
                        Game.live.donuts.add(i, j);
                        Game.live.zombies.possibleSpawnPoints[i, j] = 1;
                        Game.live.zombies.updateSpawnPoints[i, j] = 1;
                    }

                    else if (Room.tiles[i, j].tileType.CompareTo(TileType.PlayerStart.ToString()) == 0)
                    {
                        // Pixel position is the index times the tile size. For example, i=3, j=2
                        // gives (3*Tile.Width, 2*Tile.Height). Start and current position both
                        // begin on this cell.
                        Game.live.player.myStartRect = new Rectangle(i * Tile.Width, j * Tile.Height, Tile.Width, Tile.Height);
                        Game.live.player.myRect = new Rectangle(i * Tile.Width, j * Tile.Height, Tile.Width, Tile.Height);
                        // A fresh Tile takes the cell's place, so the grid keeps no trace of the
                        // start marker.
                        Room.tiles[i, j] = new Tile();
                        Room.tiles[i, j].tileType = TileType.Passable.ToString();
                        Room.tiles[i, j].textureName = "empty";
                       
                    }
                    else if (Room.tiles[i, j].tileType.CompareTo(TileType.ChainSaw.ToString()) == 0)
                    {
                        Game.live.chainSaws.add(new Rectangle(i * Tile.Width, j * Tile.Height, Tile.Width, Tile.Height));
                        Room.tiles[i, j] = new Tile();
                        Room.tiles[i, j].tileType = TileType.Passable.ToString();
                        Room.tiles[i, j].textureName = "empty";
                        
                    }
                    else if (Room.tiles[i, j].tileType.CompareTo(TileType.TunnelA.ToString()) == 0)
                    {
                        // Only multi-tile TunnelA cells register. The first one found in scan
                        // order fills tunnelARect, the second fills tunnelARectTwo, and any later
                        // ones are ignored. Each rectangle is three tiles wide and one tile high.
                        if (Room.tiles[i, j].isMultiTile())
                        {
                            if (Game.live.tunnels.tunnelASet == false)
                            {
                                Game.live.tunnels.tunnelARect = new Rectangle(i * Tile.Width, j * Tile.Height, Tile.Width * 3, Tile.Height);
                                Game.live.tunnels.tunnelASet = true;
                            }
                            else if (Game.live.tunnels.tunnelATwoSet == false)
                            {
                                Game.live.tunnels.tunnelARectTwo = new Rectangle(i * Tile.Width, j * Tile.Height, Tile.Width * 3, Tile.Height);
                                Game.live.tunnels.tunnelATwoSet = true;
                            }
                        }
                        Room.tiles[i, j] = new Tile();
                        Room.tiles[i, j].tileType = TileType.Passable.ToString();
                        Room.tiles[i, j].textureName = "empty";
                        
                    }

                    else if (Room.tiles[i, j].tileType.CompareTo(TileType.TunnelB.ToString()) == 0)
                    {
                        // Same first/second slot rule as TunnelA, using the B flags and
                        // rectangles.
                        if (Room.tiles[i, j].isMultiTile())
                        {
                            if (Game.live.tunnels.tunnelBSet == false)
                            {
                                Game.live.tunnels.tunnelBRect = new Rectangle(i * Tile.Width, j * Tile.Height, Tile.Width * 3, Tile.Height);
                                Game.live.tunnels.tunnelBSet = true;
                            }
                            else if (Game.live.tunnels.tunnelBTwoSet == false)
                            {
                                Game.live.tunnels.tunnelBRectTwo = new Rectangle(i * Tile.Width, j * Tile.Height, Tile.Width * 3, Tile.Height);
                                Game.live.tunnels.tunnelBTwoSet = true;
                            }
                        }
                        Room.tiles[i, j] = new Tile();
                        Room.tiles[i, j].tileType = TileType.Passable.ToString();
                        Room.tiles[i, j].textureName = "empty";
                        
                    }
                }

            return Room;
        }

        /// <summary>
        /// Builds a new Tile from the four copied fields. The Room therefore holds its own objects
        /// rather than ones belonging to the loaded data.
        /// </summary>
        public Tile TileDataToTile(CustomGameData.TileData tiledatacopy)
        {
            Tile Tile = new Tile();
            Tile.tilesXwidth = tiledatacopy.tilesXwidth;
            Tile.tilesYheight = tiledatacopy.tilesYheight;
            Tile.textureName = tiledatacopy.textureName;
            Tile.tileType = tiledatacopy.tileType;
            return Tile;
        }

        /// <summary>
        /// Returns silently when there is no device or it is disconnected. If scores.xml is
        /// missing, it is created from the Scoreboard currently in memory. Otherwise the file is
        /// read and replaces Game.scoreScreen. Any exception disposes the container if it was
        /// opened and sets the storage message flag.
        /// </summary>
        public void MakeScoresFileOrOpenSave(StorageDevice device)
        {
            // Check if the device is still connected
            if ((device == null) || (!device.IsConnected))
            {
                // If not, return
                return;
            }
            //Name of save/file
            string saveFilename = "scores.xml";

            try
            {
                // Open the container
                storageContainer = OpenContainer(device, "BrameVel");
                // Check if the container has been found
                if (storageContainer == null)
                {
                    // Flag the error
                    Game.mainMenu.showStorageContainerNullMessage = true;
                }

                else
                {
                    // Check if the save file exists
                    if (!storageContainer.FileExists(saveFilename))
                    {
                        // Create it if it's not
                        using (Stream stream = storageContainer.OpenFile(saveFilename, FileMode.Create))
                        {
                            // Convert the object to XML data and put it in the stream
                            XmlSerializer serializer = new XmlSerializer(typeof(Scoreboard));
                           // On first creation the file holds whatever scores are in memory at
                           // that moment.
                           serializer.Serialize(stream, Game.scoreScreen);
                           
                            
                           //End conversion
                           stream.Close();
                        }
                    }
                    else
                    {
                        using (Stream stream = storageContainer.OpenFile(saveFilename, FileMode.Open))
                        {
                            // Read the scores back from the XML data in the stream
                            XmlSerializer serializer = new XmlSerializer(typeof(Scoreboard));
                            // The deserialized object replaces the one Game1's Update and Draw
                            // dispatch to, so loaded scores show on the next ScoreScreen frame.
                            Scoreboard game = (Scoreboard)serializer.Deserialize(stream);
                            Game.scoreScreen = game;
                            stream.Close();
                        }
                       
                    }
                }

                // Dispose the container, to commit changes
                storageContainer.Dispose();
            }
            catch (Exception e)
            {
                // The exception is not rethrown. The only sign of failure is the main menu flag.
                if (storageContainer != null)
                {
                    storageContainer.Dispose();
                }
                Game.mainMenu.showStorageContainerNullMessage = true;
            }
           
        }

        /// <summary>
        /// Blocks the caller until the asynchronous open completes. It returns null when opening
        /// throws, so callers test for null rather than catching.
        /// </summary>
        private static StorageContainer OpenContainer(StorageDevice storageDevice, string saveGameName)
        {
            //variables
            IAsyncResult asyncResult = null;
            StorageContainer storageContainer = null;

            try
            {
                // Open the storage container on the storage device
                asyncResult = storageDevice.BeginOpenContainer(saveGameName, null, null);
                // Waits on the handle, turning the Begin/End pair into a synchronous call on the
                // caller's thread.
                asyncResult.AsyncWaitHandle.WaitOne();
                storageContainer = storageDevice.EndOpenContainer(asyncResult); 

            }
            catch (InvalidOperationException e)
            {
                if (storageContainer != null)
                {
                    storageContainer.Dispose();
                }
            }
            catch (Exception e)
            {
            }

            // close the container wait handle
            if (asyncResult != null)
            {
                // Closed whenever BeginOpenContainer returned a result, on the success path and
                // the failure path alike.
                asyncResult.AsyncWaitHandle.Close();
            }
            return storageContainer;

        }

        /// <summary>
        /// Loads the asset at "Levels\" plus levelName through the content manager, converts it
        /// with RoomDataToRoom, and calls setTiles on the new room. Conversion copies tiles into
        /// new objects, so the loaded RoomData itself is left unchanged.
        /// </summary>
        public void LoadMap(String levelName)
        {

            String levelPath = "Levels\\";

            
            CustomGameData.RoomData newroomdata = new CustomGameData.RoomData();
            newroomdata = Game.Content.Load<CustomGameData.RoomData>(levelPath + levelName);


            Game.live.currentRoom  = RoomDataToRoom(newroomdata);
           
            Game.live.currentRoom.setTiles(Game);
            GC.Collect();
        }
        /// <summary>
        /// Returns Live's per-level state to start values. It clears donuts, chainsaws, zombies and
        /// gibs, resets timers, player and damsel flags, and the game-over flags.
        /// </summary>
        public void ResetLevelVariables()
        {
            Game.live.gameTimer = 0;
            Game.live.donuts.clear();
            Game.live.chainSaws.clear();
            // An empty array, not null, so the zombie list starts with no entries.
            Game.live.zombies.zombies = new Zombie[] { };
            Game.live.zombies.spawnTimer = 0;
            Game.live.zombies.zombieDeadCounter = 0;
            Game.live.zombies.normalZombieSpawn = 5;
            Game.live.zombies.spawnTimeMax = 1500;
            Game.live.firstStart = true;
            Game.live.tunnels.firstStart = true;
            Game.live.player.currentDirection = Player.Direction.down;
            Game.live.player.sawOff();
            Game.live.player.blinking = true;
            Game.live.player.eating = false;
            Game.live.player.killing = false;
            Game.live.player.kissing = false;
            Game.live.player.poped = false;
            // Only the X coordinate of tunnel A's exit is reset here.
            Game.live.tunnels.tunnelAExit.X = 0;

            // These flags must be false before the next LoadMap so that the new level's tunnel
            // tiles fill the first slots again.
            Game.live.tunnels.tunnelASet = false;
            Game.live.tunnels.tunnelATwoSet = false;
            Game.live.tunnels.tunnelBSet = false;
            Game.live.tunnels.tunnelBTwoSet = false;
            Game.live.damsel.spawned = false;
            Game.live.damsel.SetDamselSpawnTime();
            Game.live.damsel.currentDirection = Damsel.Direction.right;
            Game.live.damsel.timeCount = 0;
            Game.gameOver.firstRun = true;
            Game.gameOver.isHighScore = false;
            Game.live.gibs.clear();
            // These player sound flags are set back to true for the new level.
            Game.live.player.killSound = true;
            Game.live.player.chainSawStart = true;
            Game.live.player.chainSawOff = true;
            Game.live.player.popSoundPlayed = true;
      
        }
 
        /// <summary>
        /// Writes only when scores.xml already exists, replacing its contents with
        /// Game.scoreScreen. If the file is missing, nothing is written, so
        /// MakeScoresFileOrOpenSave has to have created it first.
        /// </summary>
        public void SaveScores(StorageDevice device)
        {

            // Check if the device is still connected
            if ((device == null) || (!device.IsConnected))
            {
                // If not, return
                return;
            }
           
            // Name for save/file
            string saveFilename = "scores.xml";

            try
            {
                // Open the container
                storageContainer = OpenContainer(device, "BrameVel");
                // Check if the container has been found
                if (storageContainer == null)
                {
                    // Flag the error
                    Game.mainMenu.showStorageContainerNullMessage = true;

                }

                else
                {
                    // Check if the save file exists
                    if (storageContainer.FileExists(saveFilename))
                    {
                        // Overwrite it
                        using (Stream stream = storageContainer.OpenFile(saveFilename, FileMode.Create))
                        {
                            // Convert the object to XML data and put it in the stream
                            XmlSerializer serializer = new XmlSerializer(typeof(Scoreboard));
                            

                            serializer.Serialize(stream, Game.scoreScreen);
                            
                            //End conversion
                            stream.Close();
                        }
                        
                    }
                }


                // Dispose the container, to commit changes
                storageContainer.Dispose();
            }
            catch (Exception e)
            {
                if (storageContainer != null)
                {
                    storageContainer.Dispose();
                }
                Game.mainMenu.showStorageContainerNullMessage = true;
            }
        }

        /// <summary>
        /// Clears Game.device before anything else, so the old device is not used while a new
        /// choice is pending. If the Guide is visible, no selector opens and the device stays null.
        /// Exceptions are swallowed.
        /// </summary>
        public void PromptStorageDevice()
        {
           

            try
            {
                Game.device = null;
                // Is the guide active?
                if (!Guide.IsVisible)
                {
                    // Run the async storage device selection, 
                    // only if the guide isn't up
                    stateobj = "GetDevice for Player";
                    resultFromDevice = StorageDevice.BeginShowSelector(
                        GetDevice, stateobj);
                    
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Called when the selector finishes. It stores whatever EndShowSelector returns.
        /// deviceSelect becomes true only for a connected device and false otherwise. An exception
        /// leaves both values as they were.
        /// </summary>
        public void GetDevice(IAsyncResult result)
        {
            try
            {
                // Set the device
                Game.device = StorageDevice.EndShowSelector(result);

                // Check if the device is still connected
                if ((Game.device != null) &&
                    (Game.device.IsConnected))
                {
                    Game.mainMenu.deviceSelect = true;
                }
                else
                {
                    Game.mainMenu.deviceSelect = false;
                }
            }
            catch (Exception e)
            {
            }
        }

    }

    
}
