/*
 * Runs the end-of-game screen: on its first update it decides whether the final score beats any of
 * the ten stored top scores, then on later updates starts the music once, reads gamepad input and
 * waits for a confirm press. With a qualifying score the player picks three initials in slots that
 * cycle through characters; single presses are edge-triggered and held inputs repeat after 200 ms
 * of hold time. Without one, any confirm press leaves. Confirming stores the initials if they
 * qualify, saves scores, resets run state and switches to the score screen or the main menu. draw
 * reads the same selection state, with all layout computed in the constructor as fractions of the
 * viewport.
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
    public class GameOver
    {
        //the game obj
        private Game1 Game;

        //high score related
        public bool isHighScore;
        /// <summary>
        /// Top-left corners for the two title texts; the high-score title sits further left and
        /// lower than the plain one.
        /// </summary>
        private Vector2 titlePosition;
        private Vector2 titlePositionHighScore;
        private Vector2 aPos;
        private Vector2 bPos;
        private Vector2 cPos;
        private Vector2 donePos;

        /// <summary>
        /// Set true here; update clears it after running CheckHighScore, and nothing in this class
        /// sets it back to true.
        /// </summary>
        public bool firstRun;
        /// <summary>
        /// Recomputed on every holdingControls call: true when some direction was held in both the
        /// current and the previous frame.
        /// </summary>
        public bool holding;
        /// <summary>
        /// The three initials, kept within ' ' to 'z' by initialUp and initialDown.
        /// </summary>
        private char a;
        private char b;
        private char c;

        private Rectangle aRect;
        private Rectangle bRect;
        private Rectangle cRect;
        private Rectangle doneRect;
        private Rectangle arrowUPRect;
        private Rectangle arrowDownRect;
        private Rectangle zombieEatRect;
        private Rectangle bonusRect;

        /// <summary>
        /// Which of the three initial slots or the DONE box has focus; moving left stops at a and
        /// moving right stops at done, with no wrapping.
        /// </summary>
        private enum selected { a, b, c, done };
        private selected currentSelected;

        private string doneString;
        private string highScoreString;
        private string normalScoreString;

        /// <summary>
        /// Milliseconds of held input added up by holdingControls; a repeat step fires once it
        /// exceeds holdMax, then the count restarts from 0.
        /// </summary>
        private int holdCount;
        private int holdMax;

        private Texture2D arrowTexture;
        private Texture2D zombieEatTexture;
        private Texture2D bonusTexture;

        /// <summary>
        /// Makes update start the music only once per visit; doneCheck clears it when leaving.
        /// </summary>
        private bool songPlayed;

        private SoundEffect buttonPress;


        
        public GameOver(Game1 game)
        {
            Game = game;

            // Positions are fractions of the viewport, so the layout scales with resolution; a
            // 1280x720 viewport puts the plain title at (416, 108).
            titlePosition = new Vector2(0.325f * Game.viewPortRect.Width, 0.15f * Game.viewPortRect.Height);
            titlePositionHighScore = new Vector2(0.175f * Game.viewPortRect.Width, 0.25f * Game.viewPortRect.Height);
            arrowTexture = Game.Content.Load<Texture2D>("misc//arrow");
            zombieEatTexture = Game.Content.Load<Texture2D>("misc//zombieEatGuy");
            bonusTexture = Game.Content.Load<Texture2D>("misc//bonusSave");

            buttonPress = Game.Content.Load<SoundEffect>("sounds//buttonPress");
            
            isHighScore = false;
            firstRun = true;

            //set up text rects
            aRect = new Rectangle((int)(0.22f * Game.viewPortRect.Width), (int)(0.6f * Game.viewPortRect.Height),
                (int)(0.1f * Game.viewPortRect.Width), (int)(0.1f * Game.viewPortRect.Width));
            // Slots share Y and size, and each starts 1.4 widths right of the previous one (DONE
            // 1.35). At 1280x720, aRect is (281, 432, 128, 128), since both sides come from the
            // width; bRect X is 281 + 179 = 460, cRect X is 639 and doneRect X is 639 + 172 = 811.
            bRect = new Rectangle(aRect.X + (int)(aRect.Width * 1.4f), aRect.Y, aRect.Width, aRect.Height);
            cRect = new Rectangle(bRect.X + (int)(bRect.Width * 1.4f), aRect.Y, aRect.Width, aRect.Height);
            doneRect = new Rectangle(cRect.X + (int)(cRect.Width * 1.35f), aRect.Y, aRect.Width, aRect.Height);

            // Both images are square, sized from the viewport width alone.
            zombieEatRect = new Rectangle((int)(0.42f * Game.viewPortRect.Width), (int)(0.45f * Game.viewPortRect.Height),
                (int)(0.15f * Game.viewPortRect.Width), (int)(0.15f * Game.viewPortRect.Width));
            bonusRect = new Rectangle((int)(0.44f * Game.viewPortRect.Width), (int)(0.05f * Game.viewPortRect.Height),
                (int)(0.1f * Game.viewPortRect.Width), (int)(0.1f * Game.viewPortRect.Width));

            //set up text positions
            aPos = new Vector2(aRect.X + aRect.Width * 0.27f, aRect.Y + aRect.Height * -0.03f);
            // Letters sit 27% into their box horizontally and share aPos.Y, which is slightly
            // above the box top because of the -0.03 factor.
            bPos = new Vector2(bRect.X + bRect.Width * 0.27f, aPos.Y);
            cPos = new Vector2(cRect.X + cRect.Width * 0.27f, aPos.Y);

            // The arrows copy the a slot's rectangle. The up arrow then moves to end at the slot's
            // top and the down arrow to start at its bottom, both halved in height; for a 128-high
            // slot at Y 432 that gives Y 368 and Y 560, each 64 high. draw later changes only
            // their X.
            arrowUPRect = aRect;
            arrowDownRect = aRect;
            arrowUPRect.Y -= aRect.Height / 2;
            arrowDownRect.Y += aRect.Height;
            arrowUPRect.Height /= 2;
            arrowDownRect.Height /= 2;
            donePos = new Vector2(doneRect.X + doneRect.Width * 0.08f, doneRect.Y + doneRect.Height * 0.24f);

            holdCount = 0;
            // Hold time in ms before a held input repeats.
            holdMax = 200;

            doneString = "DONE";
            normalScoreString = "  YOU DIED! \n  Score: ";
            highScoreString = " YOU EARNED A NEW HIGH SCORE!\n    Engrave Your Intitials \n     New High Score: ";

            resetNaming();
            songPlayed = false;
        }

        /// <summary>
        /// Returns focus to the first slot and sets every initial to 'A'. It runs at construction
        /// and after each confirm in doneCheck.
        /// </summary>
        public void resetNaming()
        {
            currentSelected = selected.a;
            a = 'A';
            b = 'A';
            c = 'A';
        }

        /// <summary>
        /// Moves focus one slot left; when already at a, focus stays put.
        /// </summary>
        private void moveSelectedLeft()
        {
            switch (currentSelected)
            {
                case selected.a:
                    break;
                case selected.b:
                    currentSelected = selected.a;
                    break;
                case selected.c:
                    currentSelected = selected.b;
                    break;
                case selected.done:
                    currentSelected = selected.c;
                    break;
            }
        }

        /// <summary>
        /// Moves focus one slot right; when already at done, focus stays put.
        /// </summary>
        private void moveSelectedRight()
        {
            switch (currentSelected)
            {
                case selected.a:
                    currentSelected = selected.b;
                    break;
                case selected.b:
                    currentSelected = selected.c;
                    break;
                case selected.c:
                    currentSelected = selected.done;
                    break;
                case selected.done:
                    break;
            }
        }

        /// <summary>
        /// Returns true when the current score is strictly greater than any of the first ten
        /// entries of top10, so equalling the lowest of them does not qualify. Because beating any
        /// entry is enough, this is the same as beating the smallest of the ten. It reads top10[0]
        /// through top10[9].
        /// </summary>
        public bool CheckHighScore()
        {
            for (int i = 0; i < 10; i++)
            {
                if (Game.live.score > Game.scoreScreen.top10[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Steps the focused initial forward one character code and wraps from 'z' or above back to
        /// space. The cycle therefore covers space, punctuation, digits and both letter cases: 'A'
        /// becomes 'B' and 'z' becomes ' '. Nothing changes while DONE has focus.
        /// </summary>
        private void initialUp()
        {
            switch (currentSelected)
            {
                case selected.a:
                    if (a >= 'z')
                        a = ' ';
                    else
                        a++;
                    break;
                case selected.b:
                    if (b >= 'z')
                        b = ' ';
                    else
                        b++;
                    break;
                case selected.c:
                    if (c >= 'z')
                        c = ' ';
                    else
                        c++;
                    break;
                case selected.done:
                    break;
            }
        }

        /// <summary>
        /// Mirror of initialUp: steps back one code and wraps from space or below to 'z', so ' '
        /// becomes 'z'.
        /// </summary>
        private void initialDown()
        {
            switch (currentSelected)
            {
                case selected.a:
                    if (a <= ' ')
                        a = 'z';
                    else
                        a--;
                    break;
                case selected.b:
                    if (b <= ' ')
                        b = 'z';
                    else
                        b--;
                    break;
                case selected.c:
                    if (c <= ' ')
                        c = 'z';
                    else
                        c--;
                    break;
                case selected.done:
                    break;
            }
        }

        /// <summary>
        /// Edge-triggered input: an action fires only on the frame the stick crosses its threshold
        /// or a D-pad button goes from released to pressed. Horizontal movement needs the stick
        /// nearly at full tilt (0.99), vertical only 0.42. If left and right both trigger in one
        /// frame, left wins.
        /// </summary>
        private void normalControls()
        {
            if ((Game.gamePadState.ThumbSticks.Left.X < -0.99f && Game.previousGamePadState.ThumbSticks.Left.X >= -0.99f) ||
                (Game.gamePadState.DPad.Left == ButtonState.Pressed && Game.previousGamePadState.DPad.Left == ButtonState.Released))
            {
                moveSelectedLeft();
            }
            else if ((Game.gamePadState.ThumbSticks.Left.X > 0.99f && Game.previousGamePadState.ThumbSticks.Left.X <= 0.99f) ||
                (Game.gamePadState.DPad.Right == ButtonState.Pressed && Game.previousGamePadState.DPad.Right == ButtonState.Released))
            {
                moveSelectedRight();
            }

            // Pushing down calls initialUp and pushing up calls initialDown, so pushing down turns
            // 'A' into 'B'. The return keeps both from running in the same frame.
            if ((Game.gamePadState.ThumbSticks.Left.Y < -0.42f && Game.previousGamePadState.ThumbSticks.Left.Y >= -0.42f) ||
                (Game.gamePadState.DPad.Down == ButtonState.Pressed && Game.previousGamePadState.DPad.Down == ButtonState.Released))
            {
                initialUp();
                return;
            }
            if ((Game.gamePadState.ThumbSticks.Left.Y > 0.42f && Game.previousGamePadState.ThumbSticks.Left.Y <= 0.42f) ||
                (Game.gamePadState.DPad.Up == ButtonState.Pressed && Game.previousGamePadState.DPad.Up == ButtonState.Released))
            {
                initialDown();
            }
        }

        /// <summary>
        /// Auto-repeat for held input counts only when the input was past its threshold in both
        /// this frame and the previous one, which leaves the first frame of a press to
        /// normalControls. Elapsed ms from every held axis go into the shared holdCount, so a
        /// diagonal hold fills it twice as fast. At 16 ms frames the count reaches 208 on the
        /// thirteenth frame after the press, passes holdMax, fires one step and restarts.
        /// </summary>
        private void holdingControls(int mili)
        {
            holding = false;
            if ((Game.gamePadState.ThumbSticks.Left.X < -0.99f && Game.previousGamePadState.ThumbSticks.Left.X < -0.99f) ||
                (Game.gamePadState.DPad.Left == ButtonState.Pressed && Game.previousGamePadState.DPad.Left == ButtonState.Pressed))
            {
                holdCount += mili;
                holding = true;

                if (holdCount > holdMax)
                {
                    holdCount = 0;
                    moveSelectedLeft();
                }
            }
            else if ((Game.gamePadState.ThumbSticks.Left.X > 0.99f && Game.previousGamePadState.ThumbSticks.Left.X > 0.99f) ||
                (Game.gamePadState.DPad.Right == ButtonState.Pressed && Game.previousGamePadState.DPad.Right == ButtonState.Pressed))
            {
                holdCount += mili;
                holding = true;

                if (holdCount > holdMax)
                {
                    holdCount = 0;
                    moveSelectedRight();
                }
            }

            if ((Game.gamePadState.ThumbSticks.Left.Y < -0.42f && Game.previousGamePadState.ThumbSticks.Left.Y < -0.42f) ||
                (Game.gamePadState.DPad.Down == ButtonState.Pressed && Game.previousGamePadState.DPad.Down == ButtonState.Pressed))
            {
                holdCount += mili;
                holding = true;

                if (holdCount > holdMax)
                {
                    holdCount = 0;
                    initialUp();
                }
            }
            else if ((Game.gamePadState.ThumbSticks.Left.Y > 0.42f && Game.previousGamePadState.ThumbSticks.Left.Y > 0.42f) ||
                (Game.gamePadState.DPad.Up == ButtonState.Pressed && Game.previousGamePadState.DPad.Up == ButtonState.Pressed))
            {
                holdCount += mili;
                holding = true;

                if (holdCount > holdMax)
                {
                    holdCount = 0;
                    initialDown();
                }

            }

            // With nothing held the count clears, so the next hold waits the full 200 ms again.
            if (!holding)
                holdCount = 0;
        }

        /// <summary>
        /// Confirm handling: with a qualifying score, A or Start counts only while DONE has focus;
        /// without one, any fresh A or Start press leaves the screen.
        /// </summary>
        private void doneCheck()
        {
            if (currentSelected == selected.done || !isHighScore)
            {
                if ((Game.gamePadState.Buttons.A == ButtonState.Pressed && Game.previousGamePadState.Buttons.A == ButtonState.Released)
                    || (Game.gamePadState.Buttons.Start == ButtonState.Pressed && Game.previousGamePadState.Buttons.Start == ButtonState.Released))
                {
                    if (isHighScore)
                    {
                        // The leading empty string makes + join the chars into a three-character
                        // string instead of adding their codes.
                        string nameToEnter = "" + a + b + c;
                        Game.scoreScreen.InsertHighScore(Game.live.score, nameToEnter);
                    }
                    // Scores are saved on every exit, whether the score qualified or not.
                    Game.saveLoad.SaveScores(Game.device);

                    // Resets run state for a new game: the timer goes back to zero and the level
                    // counter to 1.
                    Game.live.gameTimer = 0;
                    Game.endLevelCutScene.levelCounter = 1;

                    // Clearing songPlayed and the initials prepares this screen for its next
                    // visit.
                    songPlayed = false;
                    buttonPress.Play(Game.soundVolume, 0, 0);
                    resetNaming();
                    
                    // When Game.mainMenu.showStorageContainerNullMessage is true, the score screen
                    // is skipped and the game returns to the main menu. Otherwise the score
                    // screen's layout is set up before switching to it.
                    if(!Game.mainMenu.showStorageContainerNullMessage)
                    {
                        Game.scoreScreen.setUpPositions(Game);
                        Game.gameState = Game1.GameState.ScoreScreen;
                    }
                    else
                    {
                        Game.gameState = Game1.GameState.MainMenu;
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame entry point. While firstRun is set, the call only evaluates CheckHighScore and
        /// reads no input, so the score is judged once and controls start on the following call.
        /// </summary>
        public void update(GameTime gameTime)
        {
            if(firstRun)
            {
                isHighScore = CheckHighScore();
                firstRun = false;
            }
            else
            {
                if (!songPlayed)
                {
                    songPlayed = true;
                    // Starts music track 6 once; songPlayed stays true until doneCheck leaves the
                    // screen.
                    Game.musicPlayer.play(6);
                }

                // The order matters: edge presses step first, then held repeats, then confirm. A
                // move onto DONE and an A press in the same frame therefore both take effect.
                normalControls();
                holdingControls(gameTime.ElapsedGameTime.Milliseconds);

                doneCheck();
            }
        }

        /// <summary>
        /// Draws the up arrow as the texture is and the down arrow flipped vertically, at whatever
        /// X draw last set.
        /// </summary>
        private void drawArrows()
        {
            Game.spriteBatch.Draw(arrowTexture, arrowUPRect, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
            Game.spriteBatch.Draw(arrowTexture, arrowDownRect, null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 0.5f);
        }

        /// <summary>
        /// Draws the title with the score: high-score wording with the bonus image, or death text
        /// with the zombie image. A qualifying score also gets the three initial boxes, the DONE
        /// box, and a highlight with arrows on the focused slot. Moving the arrow rectangles to the
        /// focused slot here is a state change that drawArrows depends on.
        /// </summary>
        public void draw()
        {
            if (isHighScore)
            {
                Game.spriteBatch.DrawString(Game.defaultFont, highScoreString + Game.live.score, titlePositionHighScore, Color.White, 0,
                    Vector2.Zero, 2.1f, SpriteEffects.None, 0.9f);

                Game.spriteBatch.Draw(bonusTexture, bonusRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.5f);
            }
            else
            {
                Game.spriteBatch.DrawString(Game.defaultFont, normalScoreString + Game.live.score, titlePosition, Color.White, 0,
                    Vector2.Zero, 2.3f, SpriteEffects.None, 0.9f);

                Game.spriteBatch.Draw(zombieEatTexture, zombieEatRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.5f);
            }

            if (isHighScore)
            {
                // Backing boxes use layer depth 0.2, letters and text 0.9, highlights and arrows
                // 0.5.
                Game.spriteBatch.Draw(Game.whiteTexture, aRect, null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.2f);
                Game.spriteBatch.Draw(Game.whiteTexture, bRect, null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.2f);
                Game.spriteBatch.Draw(Game.whiteTexture, cRect, null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.2f);
                Game.spriteBatch.Draw(Game.whiteTexture, doneRect, null, Color.Black, 0, Vector2.Zero, SpriteEffects.None, 0.2f);
                // "" + a turns the char into a one-character string for DrawString.
                Game.spriteBatch.DrawString(Game.defaultFont, "" + a, aPos, Color.White, 0, Vector2.Zero, 4.6f, SpriteEffects.None, 0.9f);
                Game.spriteBatch.DrawString(Game.defaultFont, "" + b, bPos, Color.White, 0, Vector2.Zero, 4.6f, SpriteEffects.None, 0.9f);
                Game.spriteBatch.DrawString(Game.defaultFont, "" + c, cPos, Color.White, 0, Vector2.Zero, 4.6f, SpriteEffects.None, 0.9f);
                Game.spriteBatch.DrawString(Game.defaultFont, doneString, donePos, Color.White, 0, Vector2.Zero, 2f, SpriteEffects.None, 0.9f);

                switch (currentSelected)
                {
                    case selected.a:
                        Game.spriteBatch.Draw(Game.boxTexture, aRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.5f);
                        arrowUPRect.X = aRect.X;
                        arrowDownRect.X = aRect.X;
                        drawArrows();
                        break;
                    case selected.b:
                        Game.spriteBatch.Draw(Game.boxTexture, bRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.5f);
                        arrowUPRect.X = bRect.X;
                        arrowDownRect.X = bRect.X;
                        drawArrows();
                        break;
                    case selected.c:
                        Game.spriteBatch.Draw(Game.boxTexture, cRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.5f);
                        arrowUPRect.X = cRect.X;
                        arrowDownRect.X = cRect.X;
                        drawArrows();
                        break;
                    // On DONE the arrows are green and their flips are swapped compared with
                    // drawArrows.
                    case selected.done:
                        Game.spriteBatch.Draw(Game.boxTexture, doneRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.5f);

                        arrowUPRect.X = doneRect.X;
                        arrowDownRect.X = doneRect.X;
                        Game.spriteBatch.Draw(arrowTexture, arrowUPRect, null, Color.Green, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 0.5f);
                        Game.spriteBatch.Draw(arrowTexture, arrowDownRect, null, Color.Green, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);
                        break;
                }
            }
        }
    }
}
