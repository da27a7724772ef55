/*
 * Runs and draws the in-play screen. Each update checks for pause and then advances the speed
 * setter, gibs and player. Unless the player is blinking, eating, kissing or killing, it also
 * advances the game timer, current room, zombies, tunnels and damsel, refreshes the shown high
 * score and grants extra lives. Draw calls the controller menu's draw, lays down a black backdrop,
 * draws the entities and room, and adds a top row of score, high score, level and life icons.
 * Score, lives and currentRoom are public and shared with other classes; currentRoom is not set in
 * the constructor, so it must be assigned before update or draw runs.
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
    /// <summary>
    /// this serves as the entrance room for any other room
    /// there is also a pause menu that interupts the procedings of this room
    /// while we are in it we draw other more specialized rooms
    /// </summary>
    public class Live
    {
        public Live(Game1 game)
        {
            Game = game;
            textPos = new Vector2(.04f * game.viewPortRect.Width, .05f * game.viewPortRect.Height);
            donuts = new Donuts(game);
            chainSaws = new ChainSaws(game);
            zombies = new Zombies(game);
            tunnels = new Tunnels(game);
            damsel = new Damsel(game);
            gibs = new Gibs(game);

            score = 0;
            highScore = 0;
            gameTimer = 0;
            firstStart = true;
            firstExtraLife = false;
            secondExtraLife = false;

            // The HUD items sit in one row at 12% of the viewport height and are spaced by
            // fractions of its width.
            scorePos = new Vector2(0.08f * game.viewPortRect.Width, 0.12f * game.viewPortRect.Height);
            highScorePos = new Vector2(0.31f * game.viewPortRect.Width, 0.12f * game.viewPortRect.Height);
            levelPos = new Vector2(0.58f * game.viewPortRect.Width, 0.12f * game.viewPortRect.Height);
            scoreString = "SCORE: ";
            highScoreString = "HIGH SCORE: ";
            levelString = "Level: ";
            oldHighScoreString = "";
            // Play starts with two spare lives; update adds one at 4000 points and one at 20000.
            lives = 2;
            livesTexture = game.Content.Load<Texture2D>("Guy//guyHead");
            livesString = "LIVES: ";
            livesPos = new Vector2(0.71f * game.viewPortRect.Width, 0.12f * game.viewPortRect.Height);
            // Only the Y and size are kept from here, because draw resets X every frame before it
            // lays out the icons.
            livesRect = new Rectangle((int)(0.57f * game.viewPortRect.Width), (int)(0.11f * game.viewPortRect.Height), Tile.Width, Tile.Height);

            player = new Player(game);
            speedSeter = new SpeedSeter(game);
        }

        public Player player;
        public int score;
        public int highScore;
        public int lives;
        public int gameTimer;
        public SpeedSeter speedSeter;
        
        Game1 Game;

        Vector2 textPos;

        Vector2 scorePos;
        Vector2 highScorePos;
        Vector2 livesPos;
        Vector2 levelPos;

        string scoreString;
        string highScoreString;
        string livesString;
        string levelString;
        string oldHighScoreString;
        Texture2D livesTexture;
        Rectangle livesRect;
        public Gibs gibs;


        /// <summary>
        /// Hands control to the pause menu by changing the game state, and pauses the background
        /// music through MediaPlayer.
        /// </summary>
        public void pauseGame()
        {
            Game.gameState = Game1.GameState.PauseMenu;
            MediaPlayer.Pause();
        }

        #region update
        #region current room
        public Room currentRoom;
        public Donuts donuts;
        public ChainSaws chainSaws;
        public Zombies zombies;
        public Tunnels tunnels;
        public Damsel damsel;
        #endregion

        public bool firstStart;
        public bool firstExtraLife;
        public bool secondExtraLife;

        public void update(GameTime gameTime)
        {
            // When the system guide overlay is open the game pauses, but the rest of this frame's
            // update still runs.
            if (Guide.IsVisible == true)
            {
                pauseGame();
            }

            if (firstStart)
            {
                // The high score is read only once, so the shown value stays fixed until the score
                // passes it or firstStart is set true again.
                oldHighScoreString = Game.scoreScreen.GetHighScore().ToString();
                firstStart = false;
            }

            if (Game.gamePadState.Buttons.Start == ButtonState.Pressed 
                &&
                Game.previousGamePadState.Buttons.Start == ButtonState.Released)
            {
                pauseGame();
                // Returning here skips every other update on the frame the pause starts.
                return;
            }

            

            speedSeter.Update(gameTime);

            gibs.update(gameTime);

            player.Update(gameTime);

            // During these player states only the speed setter, gibs and player advance; the
            // timer, rooms, enemies, damsel, high score and extra-life checks wait.
            if (Game.live.player.blinking || player.eating || player.kissing || player.killing)
            {
                return;
            }

            gameTimer += gameTime.ElapsedGameTime.Milliseconds;

            //rooms
            currentRoom.Update(gameTime, Game);
            zombies.Update(gameTime);
            tunnels.Update(gameTime);
            damsel.Update(gameTime.ElapsedGameTime.Milliseconds);

            // Once the score beats the stored high score, the shown high score follows the current
            // score each frame.
            if (score > Game.scoreScreen.GetHighScore())
            {
                oldHighScoreString = score.ToString();
            }

            // Each flag lets its life be granted only once; a score that jumps from below 4000 to
            // 20000 or more in one frame grants both lives in the same update.
            if (firstExtraLife == false && score >= 4000)
            {
                lives++;
                firstExtraLife = true;
                Game.live.player.pop("+1UP");
            }
            if (secondExtraLife == false && score >= 20000)
            {
                lives++;
                secondExtraLife = true;
                Game.live.player.pop("+1UP");
            }
        }

        #endregion

        #region draw
        public void draw()
        {
            Game.controllerMenu.draw();

            Game.spriteBatch.Draw(Game.whiteTexture, Game.viewPortRect, null, Color.Black, 0, Vector2.Zero,
                SpriteEffects.None, 0.01f);

            player.Draw();
            // Donuts and chain saws are drawn here but are not updated by this class.
            donuts.Draw();
            chainSaws.Draw();
            zombies.Draw();
            currentRoom.Draw(Game);
            damsel.Draw();
            gibs.Draw();
            Game.spriteBatch.DrawString(Game.defaultFont, scoreString + score, scorePos, Color.White, 0, Vector2.Zero,
                1.12f, SpriteEffects.None, 0.9f);
            Game.spriteBatch.DrawString(Game.defaultFont, highScoreString + oldHighScoreString, highScorePos, Color.White, 0, Vector2.Zero,
                1.12f, SpriteEffects.None, 0.9f);

            Game.spriteBatch.DrawString(Game.defaultFont, livesString, livesPos, Color.White, 0, Vector2.Zero, 1.12f, SpriteEffects.None, 0.9f);

            Game.spriteBatch.DrawString(Game.defaultFont, levelString + Game.endLevelCutScene.levelCounter.ToString(), levelPos, Color.White, 0, Vector2.Zero, 1.12f, SpriteEffects.None, 0.9f);
            
            

            if(lives > 0)
            {
                // The icons start at 78% of the viewport width and step one tile right per life,
                // so on a 1280-wide viewport three lives draw at X 998, 1034 and 1070.
                livesRect.X = (int)(0.78f * Game.viewPortRect.Width);

                for (int i = 0; i < lives; i++)
                {
                    if(i > 0)
                    {
                        livesRect.X += Tile.Width;
                    }

                    Game.spriteBatch.Draw(livesTexture, livesRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
                }
            }
        }
        #endregion
    }
}
