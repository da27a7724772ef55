/*
 * Loads seven songs through the game's content manager and plays one at a time through the static
 * MediaPlayer. Update restarts the current song from the beginning once its play position reaches
 * its duration, so the song loops.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
namespace BrameVel
{
    public class MusicPlayer
    {
        private Game1 Game;

        private Song[] songs;

        private int currentSong;

        public MusicPlayer(Game1 game)
        {
            Game = game;
            songs = new Song[7];
            songs[0] = Game.Content.Load<Song>("music\\iron-man");
            songs[1] = Game.Content.Load<Song>("music\\barn-beat");
            songs[2] = Game.Content.Load<Song>("music\\midnight-ride");
            songs[3] = Game.Content.Load<Song>("music\\cautious-path");
            songs[4] = Game.Content.Load<Song>("music\\destination");
            songs[5] = Game.Content.Load<Song>("music\\jungle-run");
            songs[6] = Game.Content.Load<Song>("music\\heart-of-the-sea");
            MediaPlayer.Volume = 0.2f;
        }
        /// <summary>
        /// Valid indexes are 0 to 6. The index is kept so Update knows which song to loop.
        /// </summary>
        public void play(int songIndex)
        {
            currentSong = songIndex;
            MediaPlayer.Play(songs[currentSong]);
        }
        public void Update(GameTime gameTime)
        {
            // Until play is first called, currentSong is 0, so this check tests the first song.
            if (MediaPlayer.PlayPosition >= songs[currentSong].Duration)
            {
                MediaPlayer.Stop();
                MediaPlayer.Play(songs[currentSong]);
            }
        }
    }
}
