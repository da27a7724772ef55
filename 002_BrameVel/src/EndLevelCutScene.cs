/*
 * Shows a blinking "LEVEL COMPLETED!" banner over the frozen play scene and then sets up the next
 * level. update toggles the text colour each second, and after one white-then-blue cycle it calls
 * setUpNextLevel. That method advances the level counters, picks one of ten maps in rotation,
 * applies the difficulty tier and tints the room by ten-level band. It then either starts a story
 * cut scene or returns the game to the live state. newGameReset restores the counters for a fresh
 * run; levelCounter, multiplyer and multiplyerCounter must stay in step for the map rotation to
 * work.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace BrameVel
{
    public class EndLevelCutScene
    {
        private Game1 Game;

        /// <summary>
        /// Map number from 1 to 10, chosen by setUpNextLevel.
        /// </summary>
        public int selector;
        public int levelCounter;

        private int colorIndex;

        /// <summary>
        /// multiplyer counts completed groups of ten levels; multiplyerCounter is the position
        /// within the current group, starting at 1 after newGameReset.
        /// </summary>
        private int multiplyer;
        private int multiplyerCounter;

        /// <summary>
        /// The colour toggles each time blinkTimer reaches blinkMax; blinkCount counts the returns
        /// to blue.
        /// </summary>
        private int blinkTimer;
        private int blinkMax;
        private int blinkCount;

        private Vector2 titlePosition;

        private Rectangle levelCompleteBackground;
        private Rectangle levelCompleteBackgroundBorder;

        private bool blink;

        private Color textColor;
        private Color borderColor;

        /// <summary>
        /// The title and box are placed as fractions of the viewport; the box height is taken as
        /// 10% of the viewport width.
        /// </summary>
        public EndLevelCutScene(Game1 game)
        {
            Game = game;
            levelCounter = 1;
            titlePosition = new Vector2(0.24f * Game.viewPortRect.Width,
                0.46f * Game.viewPortRect.Height);

            newGameReset();
            selector = 1;
            colorIndex = 0;

            // Both rectangles get the same value; Rectangle is a struct, so later changes to one
            // would not move the other.
            levelCompleteBackground =
            levelCompleteBackgroundBorder =
            new Rectangle((int)(0.2225f * Game.viewPortRect.Width), (int)(0.435f * Game.viewPortRect.Height),
                (int)(0.55f * Game.viewPortRect.Width), (int)(0.10f * Game.viewPortRect.Width));
            blink = false;
            borderColor = Color.Blue;
            textColor = Color.Blue;
            blinkTimer = 0;
            blinkCount = 0;
            blinkMax = 1000;

        }

        /// <summary>
        /// Trace from a new game (level 1, multiplyerCounter 1): levels 2 to 9 give selector 2 to
        /// 9. At level 10, multiplyerCounter reaches 10, resets to 0 and multiplyer becomes 1, so
        /// selector is 10 − 10 = 0, which maps to 10. Level 11 gives 1 again, so maps repeat 1 to
        /// 10, and any other selector throws.
        /// </summary>
        public void setUpNextLevel()
        {
            //Level setup code
            levelCounter++;
            multiplyerCounter++;
            if (multiplyerCounter == 10)
            {
                multiplyerCounter = 0;
                multiplyer++;
            }
            if (multiplyer > 0)
            {
                selector = levelCounter - 10 * multiplyer;
            }
            else
            {
                selector = levelCounter;
            }
            if (selector == 0)
            {
                selector = 10;
            }

            // Per-level state is reset before the tier values and the map below are applied.
            Game.saveLoad.ResetLevelVariables();
            //Difficulty level
            if (levelCounter <= 2)
            {
                // Four tiers by level: up to 2, 3 to 6, 7 to 10, and 11 onward, which keeps the
                // last tier's values for every later level.
                Game.live.player.sawMax = 4820;
                Game.live.speedSeter.tunnelSpeed = .30f;
                Game.live.speedSeter.donutSpeed = 0.8f;
                Game.live.speedSeter.playerNormalSpeed = 0.85f;
                Game.live.speedSeter.zombieNormalSpeed = 0.80f;
                Game.live.speedSeter.zombieChaseSpeed = 0.9f;
                Game.live.speedSeter.damselNormalSpeed = 0.80f;
            }
            else if (levelCounter >= 3 && levelCounter <= 6)
            {
                Game.live.player.sawMax = 4620;
                Game.live.speedSeter.tunnelSpeed = .30f;
                Game.live.speedSeter.donutSpeed = 0.85f;
                Game.live.speedSeter.playerNormalSpeed = 0.90f;
                Game.live.speedSeter.zombieNormalSpeed = 0.90f;
                Game.live.speedSeter.zombieChaseSpeed = 0.95f;
                Game.live.speedSeter.damselNormalSpeed = 0.85f;
            }
            else if (levelCounter >= 7 && levelCounter <= 10 )
            {
                Game.live.player.sawMax = 4420;
                Game.live.speedSeter.tunnelSpeed = .30f;
                Game.live.speedSeter.donutSpeed = 0.95f;
                Game.live.speedSeter.playerNormalSpeed = 1.0f;
                Game.live.speedSeter.zombieNormalSpeed = 0.95f;
                Game.live.speedSeter.zombieChaseSpeed = 1.05f;
                Game.live.speedSeter.damselNormalSpeed = 0.90f;
            }
            else if (levelCounter >= 11)
            {
                Game.live.player.sawMax = 3720;
                Game.live.speedSeter.tunnelSpeed = .30f;
                Game.live.speedSeter.donutSpeed = 0.93f;
                Game.live.speedSeter.playerNormalSpeed = 0.99f;
                Game.live.speedSeter.zombieNormalSpeed = 0.96f;
                Game.live.speedSeter.zombieChaseSpeed = 1.06f;
                Game.live.speedSeter.damselNormalSpeed = 0.95f;
            }


            //Map Selector
            switch (selector)
            {
                case 1:
                    Game.saveLoad.LoadMap("Level1");
                    break;
                case 2:
                    Game.saveLoad.LoadMap("Level2");
                    break;
                case 3:
                    Game.saveLoad.LoadMap("Level3");
                    break;
                case 4:
                    Game.saveLoad.LoadMap("Level4");
                    break;
                case 5:
                    Game.saveLoad.LoadMap("Level5");
                    break;
                case 6:
                    Game.saveLoad.LoadMap("Level6");
                    break;
                case 7:
                    Game.saveLoad.LoadMap("Level7");
                    break;
                case 8:
                    Game.saveLoad.LoadMap("Level8");
                    break;
                case 9:
                    Game.saveLoad.LoadMap("Level9");
                    break;
                case 10:
                    Game.saveLoad.LoadMap("Level10");
                    break;
                default:
                    throw new Exception("selector ERROR " + selector);

            }

            // Colour bands of ten levels repeat at offsets of 100 and 200, so levels 15, 115 and
            // 215 all give index 1. The first test is a separate if, so the else chain below still
            // runs after it. Above 250 no branch assigns, and colorIndex keeps its previous value.
            if ((levelCounter >= 1 && levelCounter <= 10) ||
                (levelCounter >= 101 && levelCounter <= 110) ||
                (levelCounter >= 201 && levelCounter <= 210)
            )
            {
                colorIndex = 0;
 
            }
            if ((levelCounter >= 11 && levelCounter <= 20) ||
                (levelCounter >= 111 && levelCounter <= 120) ||
                (levelCounter >= 211 && levelCounter <= 220)
            )
            {
                colorIndex = 1;
            }
            else if ((levelCounter >= 21 && levelCounter <= 30) ||
                (levelCounter >= 121 && levelCounter <= 130) ||
                (levelCounter >= 221 && levelCounter <= 230)
            )
            {
                colorIndex = 2;
            }
            else if ((levelCounter >= 31 && levelCounter <= 40) ||
                (levelCounter >= 131 && levelCounter <= 140) ||
                (levelCounter >= 231 && levelCounter <= 240)
            )
            {
                colorIndex = 3;
            }
            else if ((levelCounter >= 41 && levelCounter <= 50) ||
                (levelCounter >= 141 && levelCounter <= 150) ||
                (levelCounter >= 241 && levelCounter <= 250)
            )
            {
                colorIndex = 4;
            }
            else if ((levelCounter >= 51 && levelCounter <= 60) ||
                (levelCounter >= 151 && levelCounter <= 160)
            )
            {
                colorIndex = 5;
            }
            else if ((levelCounter >= 61 && levelCounter <= 70) ||
                (levelCounter >= 161 && levelCounter <= 170)
            )
            {
                colorIndex = 6;
            }
            else if ((levelCounter >= 71 && levelCounter <= 80) ||
                (levelCounter >= 171 && levelCounter <= 180)
            )
            {
                colorIndex = 7;
            }
            else if ((levelCounter >= 81 && levelCounter <= 90) ||
                (levelCounter >= 181 && levelCounter <= 190)
            )
            {
                colorIndex = 8;
            }
            else if ((levelCounter >= 91 && levelCounter <= 100) ||
                (levelCounter >= 191 && levelCounter <= 200)
            )
            {
                colorIndex = 9;
            }
            else if (levelCounter >= 251)
            {
            }


            // Applies the band's tint to the current room; an index outside 0 to 9 leaves the
            // colour unchanged.
            switch (colorIndex)
            {
                case 0:
                    Game.live.currentRoom.color = new Color(9, 150, 9);
                    break;
                case 1:
                    Game.live.currentRoom.color = Color.DarkRed;
                    break;
                case 2:
                    Game.live.currentRoom.color = Color.Goldenrod;
                    break;
                case 3:
                    Game.live.currentRoom.color = Color.Navy;
                    break;
                case 4:
                    Game.live.currentRoom.color = Color.DarkOrange;
                    break;
                case 5:
                    Game.live.currentRoom.color = Color.ForestGreen;
                    break;
                case 6:
                    Game.live.currentRoom.color = Color.DarkMagenta;
                    break;
                case 7:
                    Game.live.currentRoom.color = Color.OrangeRed;
                    break;
                case 8:
                    Game.live.currentRoom.color = Color.DarkTurquoise;
                    break;
                case 9:
                    Game.live.currentRoom.color = new Color(255, 0, 144);
                    break;
                default:

                    break;

            }


            // Story cut scenes play on levels 3, 6, 9, 12, 15, 18 and 257; every other level goes
            // straight back to Live.
            if (levelCounter == 3)
            {
                Game.cutScenes.play(6);

            }
            else if (levelCounter == 6)
            {
                Game.cutScenes.play(2);

            }
            else if (levelCounter == 9)
            {
                Game.cutScenes.play(3);
            }
            else if (levelCounter == 12)
            {
                Game.cutScenes.play(4);
            }
            else if (levelCounter == 15)
            {
                Game.cutScenes.play(5);
            }
            else if (levelCounter == 18)
            {
                Game.cutScenes.play(7);
            }
            else if (levelCounter == 257)
            {
                Game.cutScenes.play(8);
            }
            else
            {
                Game.gameState = Game1.GameState.Live;
            }

        }

        /// <summary>
        /// Restores the counters that setUpNextLevel relies on for map rotation; blink state and
        /// colorIndex are left as they are.
        /// </summary>
        public void newGameReset()
        {

            multiplyer = 0;
            multiplyerCounter = 1;
            levelCounter = 1;
            selector = 1;


        }


        /// <summary>
        /// With blinkMax at 1000 ms the text turns white after about 1 s and back to blue after
        /// about 2 s, which makes blinkCount 1 and triggers setUpNextLevel. blinkTimer resets to
        /// zero, so any time past 1000 ms is dropped.
        /// </summary>
        public void update(GameTime gameTime)
        {
            blinkTimer += gameTime.ElapsedGameTime.Milliseconds;
            if (blinkTimer >= blinkMax)
            {
                blinkTimer = 0;
                blink = !blink;
                if (blink)
                {

                    textColor = Color.White;
                }
                else
                {

                    blinkCount++;
                    textColor = Color.Blue;
                }
                if (blinkCount >= 1)
                {
                    blinkCount = 0;
                    setUpNextLevel();
                }

            }

        }

        /// <summary>
        /// Fills the screen with black, redraws the live scene behind the banner, then draws the
        /// title text, a black box and its border. Their layer depths of 0.999, 0.98 and 0.99 are
        /// all higher than the 0.01 backdrop.
        /// </summary>
        public void draw()
        {
            Game.spriteBatch.Draw(Game.whiteTexture, Game.viewPortRect, null, Color.Black, 0,
                    Vector2.Zero, SpriteEffects.None, 0.01f);
            Game.live.draw();

            Game.spriteBatch.DrawString(Game.titleFont, "LEVEL COMPLETED!", titlePosition,
                        textColor, 0, Vector2.Zero, 0.59f, SpriteEffects.None, 0.999f);


            Game.spriteBatch.Draw(Game.whiteTexture, levelCompleteBackground, null, Color.Black, 0,
            Vector2.Zero, SpriteEffects.None, 0.98f);

            Game.spriteBatch.Draw(Game.boxTexture, levelCompleteBackgroundBorder, null, borderColor, 0,
            Vector2.Zero, SpriteEffects.None, 0.99f);

        }

    }
}
