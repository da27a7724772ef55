/*
 * Links paired tunnel ends in a tile room and teleports the player and zombies between them.
 * Callers fill in the tunnel rectangles and set the matching flags. On the first Update,
 * SetTunnelExits reads the room tiles, places an exit rectangle beside each set end and reshapes
 * that tunnel rectangle. After that, every Update moves each unmarked entity whose rectangle lies
 * wholly inside an exit to the partner exit (A with A-two, B with B-two) and sets its tunnelMark.
 * isInTunnel lets other code ask whether a rectangle is fully inside any tunnel.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace BrameVel {
    /// <summary>
    /// Tile codes compared against the integer that getTileType() returns; SetTunnelExits only
    /// tests for Passable.
    /// </summary>
    public enum TileType {
        Passable = 0,
        Impassable = 1,
        PlayerStart = 2,
        ChainSaw = 3,
        TunnelA = 4,
        TunnelB = 5
    }
    public class Tunnels {
        private Game1 Game;
        /// <summary>
        /// Built by SetTunnelExits; an entity wholly inside an exit is sent to its partner exit.
        /// </summary>
        public Rectangle tunnelAExit;
        public Rectangle tunnelBExit;
        public Rectangle tunnelAExitTwo;
        public Rectangle tunnelBExitTwo;
        /// <summary>
        /// Tunnel-end rectangles supplied from outside; SetTunnelExits shifts and resizes each set
        /// one once.
        /// </summary>
        public Rectangle tunnelARect;
        public Rectangle tunnelARectTwo;
        public Rectangle tunnelBRect;
        public Rectangle tunnelBRectTwo;
        /// <summary>
        /// Makes SetTunnelExits run on the first Update only; running it again would shift and
        /// resize the tunnel rectangles a second time.
        /// </summary>
        public bool firstStart;
        /// <summary>
        /// originMod is the pixel inset that pads exits and offsets the arrival point; sizeMod is
        /// the total padding added to an exit's width and height, so an exit reaches originMod
        /// pixels past each side of a tile.
        /// </summary>
        public int originMod;
        public int sizeMod;
        /// <summary>
        /// Each flag says whether its tunnel end exists; every check skips unset ends, whose
        /// rectangles stay at their default.
        /// </summary>
        public bool tunnelASet;
        public bool tunnelATwoSet;
        public bool tunnelBSet;
        public bool tunnelBTwoSet;
        public Tunnels(Game1 game) {
            Game = game;
            firstStart = true;
            originMod = 3;
            sizeMod = 6;
            tunnelASet = false;
            tunnelATwoSet = false;
            tunnelBSet = false;
            tunnelBTwoSet = false;
        }
        /// <summary>
        /// Rectangle.Contains(Rectangle) needs full containment, so a rectangle straddling a tunnel
        /// edge counts as outside.
        /// </summary>
        public bool isInTunnel(Rectangle testRect) {
            if (tunnelASet && tunnelARect.Contains(testRect)) {
                return true;
            } else if (tunnelATwoSet && tunnelARectTwo.Contains(testRect)) {
                return true;
            } else if (tunnelBSet && tunnelBRect.Contains(testRect)) {
                return true;
            } else if (tunnelBTwoSet && tunnelBRectTwo.Contains(testRect)) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns at once for a marked player, and this class never clears tunnelMark, so the
        /// player hops at most once per mark; the first matching exit in the order A, A-two, B,
        /// B-two wins.
        /// </summary>
        public void playerTunnelCheck() {
            if (Game.live.player.tunnelMark) {
                return;
            }
            if (tunnelASet && tunnelAExit.Contains(Game.live.player.myRect)) {
                // Lands on the partner exit's corner plus originMod; in the passable case that
                // exit starts originMod left of and above the tunnel tile, so a tile at (64,64)
                // gives an exit at (61,61) and arrival at (64,64).
                Game.live.player.myRect.X = tunnelAExitTwo.X + originMod;
                Game.live.player.myRect.Y = tunnelAExitTwo.Y + originMod;
                // Arrival is on the partner exit, so without this mark a later check could send
                // the player straight back.
                Game.live.player.tunnelMark = true;
            } else if (tunnelATwoSet && tunnelAExitTwo.Contains(Game.live.player.myRect)) {
                Game.live.player.myRect.X = tunnelAExit.X + originMod;
                Game.live.player.myRect.Y = tunnelAExit.Y + originMod;
                Game.live.player.tunnelMark = true;
            } else if (tunnelBSet && tunnelBExit.Contains(Game.live.player.myRect)) {
                Game.live.player.myRect.X = tunnelBExitTwo.X + originMod;
                Game.live.player.myRect.Y = tunnelBExitTwo.Y + originMod;
                Game.live.player.tunnelMark = true;
            } else if (tunnelBTwoSet && tunnelBExitTwo.Contains(Game.live.player.myRect)) {
                Game.live.player.myRect.X = tunnelBExit.X + originMod;
                Game.live.player.myRect.Y = tunnelBExit.Y + originMod;
                Game.live.player.tunnelMark = true;
            }
        }
        /// <summary>
        /// Applies the same rule as playerTunnelCheck to each zombie in list order, skipping marked
        /// zombies.
        /// </summary>
        public void zombieTunnelCheck() {
            for( int i = 0; i < Game.live.zombies.zombies.Count(); i++) {
                if (Game.live.zombies.zombies[i].tunnelMark) {
                    continue;
                }
                if (tunnelASet && tunnelAExit.Contains(Game.live.zombies.zombies[i].myRect)) {
                    Game.live.zombies.zombies[i].myRect.X = tunnelAExitTwo.X + originMod;
                    Game.live.zombies.zombies[i].myRect.Y = tunnelAExitTwo.Y + originMod;
                    Game.live.zombies.zombies[i].tunnelMark = true;
                } else if (tunnelATwoSet && tunnelAExitTwo.Contains(Game.live.zombies.zombies[i].myRect)) {
                    Game.live.zombies.zombies[i].myRect.X = tunnelAExit.X + originMod;
                    Game.live.zombies.zombies[i].myRect.Y = tunnelAExit.Y + originMod;
                    Game.live.zombies.zombies[i].tunnelMark = true;
                } else if (tunnelBSet && tunnelBExit.Contains(Game.live.zombies.zombies[i].myRect)) {
                    Game.live.zombies.zombies[i].myRect.X = tunnelBExitTwo.X + originMod;
                    Game.live.zombies.zombies[i].myRect.Y = tunnelBExitTwo.Y + originMod;
                    Game.live.zombies.zombies[i].tunnelMark = true;
                } else if (tunnelBTwoSet && tunnelBExitTwo.Contains(Game.live.zombies.zombies[i].myRect)) {
                    Game.live.zombies.zombies[i].myRect.X = tunnelBExit.X + originMod;
                    Game.live.zombies.zombies[i].myRect.Y = tunnelBExit.Y + originMod;
                    Game.live.zombies.zombies[i].tunnelMark = true;
                }
            }
        }
        /// <summary>
        /// SetTunnelExits must run before the first checks, because until then the exit rectangles
        /// are empty defaults and match nothing.
        /// </summary>
        public void Update(GameTime gameTime) {
            if (firstStart) {
                SetTunnelExits();
                firstStart = false;
            }
            playerTunnelCheck();
            zombieTunnelCheck();
        }

        /// <summary>
        /// For each set end, reads the tile three columns right of the tunnel's left edge, in the
        /// tunnel's row. With Tile.Width 32 and tunnel X 64, that column is (64+96)/32 = 5. A
        /// Passable tile puts the exit over the tunnel's own tile; otherwise the exit sits two
        /// tiles to the right. In both cases the tunnel rectangle moves originMod up and grows
        /// sizeMod taller.
        /// </summary>
        public void SetTunnelExits() {
            if (tunnelASet) {
                if ((TileType)Game.live.currentRoom.tiles[(tunnelARect.X + Tile.Width * 3) / Tile.Width, tunnelARect.Y / Tile.Height].getTileType() == TileType.Passable) {
                    // The exit is the tile padded by originMod on each side: a 32-pixel tile at
                    // (64,64) gives (61,61,38,38).
                    tunnelAExit = new Rectangle(tunnelARect.X - originMod, tunnelARect.Y - originMod, Tile.Width + sizeMod, Tile.Height + sizeMod);
                    tunnelARect.X -= originMod;
                    tunnelARect.Y -= originMod;
                    // Growing by sizeMod/2 = 3 after moving 3 left keeps the right edge where it
                    // was.
                    tunnelARect.Width += sizeMod / 2;
                    tunnelARect.Height += sizeMod;
                } else {
                    // The exit starts two tiles right of the tunnel's left edge, plus originMod.
                    tunnelAExit = new Rectangle(tunnelARect.X + Tile.Width*2 + originMod, tunnelARect.Y - originMod, Tile.Width + sizeMod, Tile.Height + sizeMod);
                    tunnelARect.X += originMod;
                    tunnelARect.Y -= originMod;
                    // Moving right by 3 and shrinking by 3 keeps the right edge fixed and trims
                    // the left side.
                    tunnelARect.Width -= sizeMod / 2;
                    tunnelARect.Height += sizeMod;
                }
            }
            // A-two repeats the A steps on its own rectangles.
            if (tunnelATwoSet) {
                if ((TileType)Game.live.currentRoom.tiles[(tunnelARectTwo.X + Tile.Width * 3) / Tile.Width, tunnelARectTwo.Y / Tile.Height].getTileType() == TileType.Passable) {
                    tunnelAExitTwo = new Rectangle(tunnelARectTwo.X - originMod, tunnelARectTwo.Y - originMod, Tile.Width + sizeMod, Tile.Height + sizeMod);
                    tunnelARectTwo.X -= originMod;
                    tunnelARectTwo.Y -= originMod;
                    tunnelARectTwo.Width += sizeMod / 2;
                    tunnelARectTwo.Height += sizeMod;
                } else {
                    // In this branch the exit X is two tiles right, minus originMod.
                    tunnelAExitTwo = new Rectangle(tunnelARectTwo.X + Tile.Width * 2 - originMod, tunnelARectTwo.Y - originMod, Tile.Width + sizeMod, Tile.Height + sizeMod);
                    tunnelARectTwo.X += originMod;
                    tunnelARectTwo.Y -= originMod;
                    tunnelARectTwo.Width -= sizeMod / 2;
                    tunnelARectTwo.Height += sizeMod;
                }
            }
            // B repeats the A steps, including the plus-originMod exit X.
            if (tunnelBSet) {
                if ((TileType)Game.live.currentRoom.tiles[(tunnelBRect.X + Tile.Width * 3) / Tile.Width, tunnelBRect.Y / Tile.Height].getTileType() == TileType.Passable) {
                    tunnelBExit = new Rectangle(tunnelBRect.X - originMod, tunnelBRect.Y - originMod, Tile.Width + sizeMod, Tile.Height + sizeMod);
                    tunnelBRect.X -= originMod;
                    tunnelBRect.Y -= originMod;
                    tunnelBRect.Width += sizeMod / 2;
                    tunnelBRect.Height += sizeMod;
                } else {
                    tunnelBExit = new Rectangle(tunnelBRect.X + Tile.Width * 2 + originMod, tunnelBRect.Y - originMod, Tile.Width + sizeMod, Tile.Height + sizeMod);
                    tunnelBRect.X += originMod;
                    tunnelBRect.Y -= originMod;
                    tunnelBRect.Width -= sizeMod / 2;
                    tunnelBRect.Height += sizeMod;
                }
            }
            // B-two mirrors A-two, including the minus-originMod exit X.
            if (tunnelBTwoSet) {
                if ((TileType)Game.live.currentRoom.tiles[(tunnelBRectTwo.X + Tile.Width * 3) / Tile.Width, tunnelBRectTwo.Y / Tile.Height].getTileType() == TileType.Passable) {
                    tunnelBExitTwo = new Rectangle(tunnelBRectTwo.X - originMod, tunnelBRectTwo.Y - originMod, Tile.Width + sizeMod, Tile.Height + sizeMod);
                    tunnelBRectTwo.X -= originMod;
                    tunnelBRectTwo.Y -= originMod;
                    tunnelBRectTwo.Width += sizeMod / 2;
                    tunnelBRectTwo.Height += sizeMod;
                } else {
                    tunnelBExitTwo = new Rectangle(tunnelBRectTwo.X + Tile.Width * 2 - originMod, tunnelBRectTwo.Y - originMod, Tile.Width + sizeMod, Tile.Height + sizeMod);
                    tunnelBRectTwo.X += originMod;
                    tunnelBRectTwo.Y -= originMod;
                    tunnelBRectTwo.Width -= sizeMod / 2;
                    tunnelBRectTwo.Height += sizeMod;
                }
            }
        }
        public void Draw() {
        }
    }
}
