/*
 * Runs the title screen and main menu as a small state machine. The game calls update and draw
 * each frame, and both read the same flag fields to pick a phase. A Press Start phase finds the
 * pad that pressed Start, ties it to a signed-in profile and asks for a storage device; a second
 * phase waits for that device; two notice phases show a message until a button is pressed; the
 * last phase handles menu navigation and selection. Choosing an entry opens the marketplace,
 * resets the play state and starts the opening cut scene, opens the score screen or sound options,
 * or exits. Layout is fixed once in the constructor as fractions of the viewport, while small
 * millisecond counters animate the zombie frames, the pointer's colour strip and the blinking
 * prompt.
 */
#region using

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

#endregion

namespace BrameVel
{
    public class MainMenu
    {
        #region Declarations

        /// <summary>
        /// firstRun is the Press Start phase and secondRun the wait for a storage device; update
        /// only reaches menu navigation when both are false. changeColor flips every second and
        /// picks the prompt colour.
        /// </summary>
        public bool firstRun, secondRun, changeColor;
        /// <summary>
        /// deviceCheck is set once the storage prompt's async result reports completion and cleared
        /// when the prompt is issued again; while deviceSelect stays false, the device wait keeps
        /// running until a device is present.
        /// </summary>
        public bool deviceSelect, deviceCheck;
        //Game
        private Game1 Game;

        /// <summary>
        /// Entries are listed top to bottom as drawn; navigation moves between them through
        /// explicit switches, not by enum arithmetic, so reordering the values does not change the
        /// menu order.
        /// </summary>
        public enum SelectedButton
        {
            buy,
            startGame,
            highScores,
            soundOptions,
            quit
        }

        /// <summary>
        /// Current entry; setPointer must run after each change so the pointer rectangle follows
        /// it.
        /// </summary>
        public SelectedButton selectedButton;

        
        //Textures
        private Texture2D pointerTexture, cChangeSheet, zombieSheet, titleTexture, aButton;

        //Rectangles
        private Rectangle titleRect, pointerRect, itemsRect, zombieRect, guyRect, damselRect,
        sawRect, donutRect,frameSourceRect,pointerSourceRect, aButtonRect ;
        
        //ints
        private int animCounter, animMax, currentFrame, pCounter, pMax, colorCounter, colorMax;
        /// <summary>
        /// Zombie sheet frame count; the frame width is the sheet width divided by this, and the
        /// same source rectangle is reused for the hero and damsel textures.
        /// </summary>
        private static int frameCount = 4;

        //Strings
        private string startGameString;
        private string highScoresString, soundOptionsString, quitString, trialModeString;
        private string zombieString, guyString, damselString,
        sawString, donutString, buyString;

        //Vector2
        private Vector2 zTitleDP,sTitleDP, startGameDP, highScoresDP, soundOptionsDP, quitDP,zombieDP,
            guyDP, damselDP, sawDP, donutDP, pressStartPosition, buyDP,trialModeDP, createdPosition,
            soundjayPosition, messagePosition, pressAPosition;

        //floats
        private float picSize;

        //SoundEffects
        private SoundEffect buttonPressSound, buttonMoveSound, buttonWrongSound;

        //BOOL
        private bool songPlayed;

        //Display messages
        public bool showStorageContainerNullMessage, showProfilePurchaseMessage;
        #endregion


        //*********************************CONSTRUCTOR*************************************


        public MainMenu(Game1 game)
        {
            // All positions and sizes below are fractions of the viewport, so the layout scales
            // with resolution. On a 1280x720 viewport, for example, the title rectangle becomes X
            // 153, Y 28, width 972, height 331 after truncation to int.
            Game = game;

            //Trial Mode String
            trialModeString = "[Demo Version]";

            //Zombie animater
            zombieSheet = game.Content.Load<Texture2D>("enemies//zombieLeftSheet");
            // One frame wide and the full sheet height; animater later slides X across the sheet
            // in steps of this width.
            frameSourceRect = new Rectangle(0, 0, zombieSheet.Width / frameCount,
                zombieSheet.Height);

            // Shared by both notice screens: the message text sits here and the press-button line
            // goes below it.
            messagePosition = new Vector2(.2f * Game.viewPortRect.Width, .5f * Game.viewPortRect.Height);
            pressAPosition = new Vector2(.295f * Game.viewPortRect.Width, .67f * Game.viewPortRect.Height);
            aButton = game.Content.Load<Texture2D>("misc//greenButton");
            // The button icon is drawn at twice its texture size.
            aButtonRect = new Rectangle((int)(Game.viewPortRect.Width *.5f), (int)(Game.viewPortRect.Width * .385f),
                (int)(aButton.Width * 2), (int)(aButton.Height * 2));

            //##################Vector2s##################

            //Title Position
            zTitleDP = new Vector2(.0725f * Game.viewPortRect.Width, .02f * Game.viewPortRect.Height);
            sTitleDP = new Vector2(.19f * Game.viewPortRect.Width, .2f * Game.viewPortRect.Height);
            trialModeDP = new Vector2(.65f * Game.viewPortRect.Width, .4f * Game.viewPortRect.Height);
            // The Press Start prompt and the two credit lines use these positions and are drawn
            // only during the first phase.
            pressStartPosition = new Vector2(.4f * Game.viewPortRect.Width, .68f * Game.viewPortRect.Height);
            createdPosition = new Vector2(.165f * Game.viewPortRect.Width, .43f * Game.viewPortRect.Height);
            soundjayPosition = new Vector2(.595f * Game.viewPortRect.Width, .43f * Game.viewPortRect.Height);

            //menu options drawPositions
            buyDP = new Vector2(.125f * Game.viewPortRect.Width, .45f * Game.viewPortRect.Height);
            // Entries step down by 10% of the viewport height, starting with the trial-only buy
            // entry at 45%.
            startGameDP = new Vector2(.125f * Game.viewPortRect.Width, .55f * Game.viewPortRect.Height);
            highScoresDP = new Vector2(.125f * Game.viewPortRect.Width, .65f * Game.viewPortRect.Height);
            soundOptionsDP = new Vector2(.125f * Game.viewPortRect.Width, .75f * Game.viewPortRect.Height);
            quitDP = new Vector2(.125f * Game.viewPortRect.Width, .85f * Game.viewPortRect.Height);

            //##################Rectangles##################

            //Menu title 
            titleRect = new Rectangle((int)(Game.viewPortRect.Width * .12f),
                (int)(Game.viewPortRect.Height * .04f), (int)(Game.viewPortRect.Width * .76f),
                (int)(Game.viewPortRect.Height * .46f));

            //Menu pointerRect
            pointerRect = new Rectangle(0, 0, (int)(Game.viewPortRect.Width * .042f),
                (int)(Game.viewPortRect.Height * .06f));

            //Items on bottom of menu
            itemsRect = new Rectangle((int)(Game.viewPortRect.Width * .36f),
                (int)(Game.viewPortRect.Height * .425f), (int)(Game.viewPortRect.Width * .475f),
                (int)(Game.viewPortRect.Height * .53f));

            //*************Items DrawStrings**************

            picSize = .075f;


            // Labels drawn under each item icon; the embedded newlines split the two-part labels
            // over two lines.
            zombieString = "Evil Zombie";
            guyString = "The Hero";
            damselString = "Bonus Points";
            sawString = "Chainsaw\nPower-UP";
            donutString = "  DONUTS\nEAT'em All!";

            //------------------Guy------------------

            guyRect = new Rectangle((int)(Game.viewPortRect.Width * 0.4f),
                (int)(Game.viewPortRect.Height * 0.47f), (int)(Game.viewPortRect.Width * picSize),
                (int)(Game.viewPortRect.Width * picSize));

            // The label sits 2 pixels below the icon and a little left of it. guyRect is square
            // because both its width and height come from the viewport width times picSize, e.g.
            // 96 by 96 on a 1280-wide viewport.
            guyDP = new Vector2(guyRect.X - (int)(Game.viewPortRect.Width * .0055f), guyRect.Y + guyRect.Height + 2);

            //------------------Zombie------------------

            zombieRect = new Rectangle((int)(Game.viewPortRect.Width * .56f),
                (int)(Game.viewPortRect.Height * .47f), (int)(Game.viewPortRect.Width * picSize),
                (int)(Game.viewPortRect.Width * picSize));

            // Each label is shifted left by its own fraction of the viewport width.
            zombieDP = new Vector2(zombieRect.X - (int)(Game.viewPortRect.Width * 0.025f), zombieRect.Y + zombieRect.Height + 2);

            //------------------DamSel------------------

            damselRect = new Rectangle((int)(Game.viewPortRect.Width * .72f),
                (int)(Game.viewPortRect.Height * .47f), (int)(Game.viewPortRect.Width * picSize),
                (int)(Game.viewPortRect.Width * picSize));

            damselDP = new Vector2(damselRect.X - (int)(Game.viewPortRect.Width * 0.02f),
                damselRect.Y + damselRect.Height + 2);

            //------------------DONUT------------------

            donutRect = new Rectangle((int)(Game.viewPortRect.Width * .47f),
                (int)(Game.viewPortRect.Height * .695f), (int)(Game.viewPortRect.Width * picSize),
                (int)(Game.viewPortRect.Width * picSize));

            donutDP = new Vector2(donutRect.X - (int)(Game.viewPortRect.Width * .022f), donutRect.Y +
                donutRect.Height + 2);

            //------------------SAW------------------

            sawRect = new Rectangle((int)(Game.viewPortRect.Width * .65f), (int)(Game.viewPortRect.Height * .695),
                (int)(Game.viewPortRect.Width * picSize),
                (int)(Game.viewPortRect.Width * picSize));

            sawDP = new Vector2(sawRect.X - (int)(Game.viewPortRect.Width * .005f),
                sawRect.Y + sawRect.Height + 2);


            //##########Menu Strings + Sizes##########
            startGameString = "PLAY";
            highScoresString = "HIGH SCORES";
            soundOptionsString = "SOUND OPTIONS";
            quitString = "EXIT";
            buyString = "BUY FULL GAME";

            //##########BOOL'S##########
            firstRun = true;
            // Start in the Press Start phase; update moves on to the device wait once a signed-in
            // profile is found.
            secondRun = false;




            //##########Load Textures##########

            //Title
            titleTexture = Game.Content.Load<Texture2D>(@"misc\ChainsawTheZombies");

            //pointer
            pointerTexture = Game.Content.Load<Texture2D>(@"misc//pointerRight");
            cChangeSheet = Game.Content.Load<Texture2D>(@"misc//cChangeSheet");
            // The source window is one fifth of the colour sheet's width; pointermater scrolls it
            // one pixel at a time.
            pointerSourceRect = new Rectangle(0, 0, cChangeSheet.Width / 5, cChangeSheet.Height);

            //Initialize pointer to be at the top menu option
            selectedButton = SelectedButton.startGame;
            // Must come after the entry positions and pointer size are assigned above, because
            // setPointer reads both.
            setPointer();

            //initialize Variables for animated characters
            animMax = 162;
            // Zombie frames change every 162 ms of game time, and the pointer colour window moves
            // every 42 ms.
            animCounter = currentFrame = 0;
            pMax = 42;
            pCounter = 0;

            //Audio
            buttonMoveSound = Game.Content.Load<SoundEffect>("sounds//buttonMove"); //Menu sound effect load
            buttonPressSound = Game.Content.Load<SoundEffect>("sounds//buttonPress");//Menu sound effect load
            buttonWrongSound = Game.Content.Load<SoundEffect>("sounds//buttonWrong"); //Menu sound effect load

            //Bool
            songPlayed = false;
            changeColor = false;
            colorCounter = 0;
            // changeColor toggles each time this many milliseconds (1000) build up.
            colorMax = 1000;

            //Bool
            deviceSelect = false;
            // Both notice flags start cleared so update begins in the Press Start branch rather
            // than in a message branch.
            deviceCheck = false;
            showProfilePurchaseMessage = false;
            showStorageContainerNullMessage = false;

        }

        //***********************************************************************




        //***********************************************************************

        #region Animation Methods



        private void animater(int mili)
        {
            // Adds the elapsed milliseconds and moves to the next frame once 162 are reached. The
            // counter is reset to 0 rather than reduced, so leftover time is dropped: with 16 ms
            // frames it reaches 176 on the 11th update and advances one frame then.
            animCounter += mili;

            if (animCounter >= animMax)
            {
                animCounter = 0;
                currentFrame++;

                // Wraps after the last of the four frames, so X cycles 0, w, 2w, 3w, where w is
                // the frame width.
                if (currentFrame >= frameCount)
                    currentFrame = 0;


                frameSourceRect.X = frameSourceRect.Width * currentFrame;
            }

        }//end animater

        /// <summary>
        /// Scrolls the colour window across cChangeSheet by one pixel per 42 ms. With 16 ms updates
        /// the counter reaches 48 on every third call, so the window moves about 20 pixels per
        /// second at 60 updates a second.
        /// </summary>
        private void pointermater(int mili)
        {
            pCounter += mili;

            if (pCounter >= pMax)
            {
                pCounter = 0;
                pointerSourceRect.X += 1;

                // Wraps once the window would run past the sheet's right edge: for a 500-pixel
                // sheet, the 100-pixel window's X runs from 0 to 400, then returns to 0.
                if (pointerSourceRect.X > cChangeSheet.Width - pointerSourceRect.Width)
                    pointerSourceRect.X = 0;
            }
        }//end pointermater

        #endregion

        #region Set Pointer

        /// <summary>
        /// Moves the pointer to the selected entry's text position, then places it to the left of
        /// the text and slightly lower. On 1280x720 the pointer is 53 by 43 and PLAY sits at (160,
        /// 396), so the pointer lands at X 160 - 60 = 100 and Y 396 + 6 = 402.
        /// </summary>
        private void setPointer()
        {
            switch (selectedButton)
            {
                case SelectedButton.buy:
                    pointerRect.X = (int)buyDP.X;
                    pointerRect.Y = (int)buyDP.Y;
                    break;

                case SelectedButton.startGame:
                    pointerRect.X = (int)startGameDP.X;
                    pointerRect.Y = (int)startGameDP.Y;
                    break;

                case SelectedButton.highScores:
                    pointerRect.X = (int)highScoresDP.X;
                    pointerRect.Y = (int)highScoresDP.Y;
                    break;

                case SelectedButton.soundOptions:
                    pointerRect.X = (int)soundOptionsDP.X;
                    pointerRect.Y = (int)soundOptionsDP.Y;
                    break;

                case SelectedButton.quit:
                    pointerRect.X = (int)quitDP.X;
                    pointerRect.Y = (int)quitDP.Y;
                    break;
            }//End switch

            // Shifts left by 1.15 pointer widths so the pointer does not overlap the text, and
            // down by 15% of its height.
            pointerRect.X -= (int)(pointerRect.Width * 1.15f);
            pointerRect.Y += (int)(pointerRect.Height * .15f);


        }//end setPointer

        #endregion

        #region Menu Int Button Controls

        /// <summary>
        /// Moves the selection one entry up with the move sound, or plays the wrong sound at the
        /// top. PLAY is the top entry in the full version; the buy entry above it can be reached
        /// only in trial mode.
        /// </summary>
        private void moveSelectedUp()
        {
            switch (selectedButton)
            {
                case SelectedButton.buy:

                    buttonWrongSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;

                case SelectedButton.startGame:
                    if (Game.trialMode == true)
                    {
                        selectedButton = SelectedButton.buy;
                        buttonMoveSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    }
                    else
                    {
                        buttonWrongSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    }
                    break;

                case SelectedButton.highScores:
                    selectedButton = SelectedButton.startGame;
                    buttonMoveSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;

                case SelectedButton.soundOptions:
                    selectedButton = SelectedButton.highScores;
                    buttonMoveSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;

                case SelectedButton.quit:
                    selectedButton = SelectedButton.soundOptions;
                    buttonMoveSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;

            }//End switch

            // Runs even when the selection did not change, which simply places the pointer at the
            // same entry again.
            setPointer();
        }

        //***********************************************************************

        private void moveSelectedDown()
        {
            // Mirror of moveSelectedUp: EXIT is the bottom entry, and from the buy entry the next
            // one down is PLAY.
            switch (selectedButton)
            {

                case SelectedButton.buy:
                    selectedButton = SelectedButton.startGame;
                    buttonMoveSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;

                case SelectedButton.startGame:
                    selectedButton = SelectedButton.highScores;
                    buttonMoveSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;

                case SelectedButton.highScores:
                    selectedButton = SelectedButton.soundOptions;
                    buttonMoveSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;

                case SelectedButton.soundOptions:
                    selectedButton = SelectedButton.quit;
                    buttonMoveSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;

                case SelectedButton.quit:
                    buttonWrongSound.Play(Game.soundVolume, 0.0f, 0.0f);
                    break;
            }//End switch

            setPointer();
        }

        #endregion

        #region GetControlProfile

        /// <summary>
        /// Polls all four pads and takes the first one found holding Start as the controlling
        /// player, then looks up that player's signed-in profile. If no one is signed in and the
        /// guide is not open, the sign-in guide is shown for one pane. Any exception from it is
        /// caught and ignored, so the menu just stays in the Press Start phase. The storage device
        /// prompt is issued on every Start press found here, whether or not a profile exists yet.
        /// </summary>
        private void getControlProfile()
        {
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
            {
                GamePadState currentState = GamePad.GetState(player);
                if (currentState.Buttons.Start == ButtonState.Pressed)
                {
                    // controllingPlayer is later passed to the marketplace call when the buy entry
                    // is chosen.
                    Game.controllingPlayer = player;
                    Game.gamer = Gamer.SignedInGamers[Game.controllingPlayer];

                    // Skipped while the guide is already open, because XNA guide calls throw in
                    // that case.
                    if (!Guide.IsVisible)
                        if (Game.gamer == null)
                        {
                                // Show the sign-in guide to allow the user to sign-in either to get an actual player
                                // or to use a guest account. Either is valid and we can get the user's preferred name later.
                                try
                                {
                                    Guide.ShowSignIn(1, false);
                                }
                                catch (Exception)
                                {
                                }
                        }

                    Game.saveLoad.PromptStorageDevice();
                    // Stops at the first pad with Start held, so a later pad cannot replace the
                    // controlling player in the same frame.
                    break;
                }// end if (Game Pad)                
            }// end for
        }//getcontrol profile

        #endregion

        #region pointerColorizer

        /// <summary>
        /// Flips changeColor each time 1000 ms of game time build up; the Press Start prompt uses
        /// it to switch between gray and white once a second.
        /// </summary>
        private void pointerColorizer(int mili)
        {
            colorCounter += mili;

            if (colorCounter >= colorMax)
            {
                if (changeColor == true)
                    changeColor = false;
                else if (changeColor == false)
                    changeColor = true;

                colorCounter = 0;
            }
        }

        #endregion

        //***********************************************************************

        #region UPDATE

        public void update(GameTime gameTime)
        {
            // Phases are tested in a fixed order: Press Start, storage device wait, purchase
            // notice, missing-storage notice, then the menu itself, and only one runs per call.
            // pointermater runs at the end of every call, whatever phase is active.
            if (firstRun == true)
            {
                pointerColorizer(gameTime.ElapsedGameTime.Milliseconds);
                getControlProfile();
                // Trial state is read from the platform on each Press Start update, so whether the
                // buy entry is available is known before the menu appears.
                Game.trialMode = Guide.IsTrialMode;
                // The phase ends only when a profile is found for the controlling pad. Within this
                // class Game.gamer is refreshed only on a Start press, so after signing in the
                // player presses Start again to go on.
                if (Game.gamer == null)
                {
                    firstRun = true;
                }
                else
                {
                    firstRun = false;
                    secondRun = true;
                }
            }
            else if (secondRun == true)
            {
                
                // deviceCheck records that the storage prompt's async result has completed.
                if (Game.saveLoad.resultFromDevice.IsCompleted == true)
                {
                    deviceCheck = true;
                    secondRun = false;
                }

                // With deviceSelect false, the wait is switched back on and ends only when
                // completion has been seen and a device is set. A completed prompt with no device
                // asks again and clears deviceCheck, so the phase continues until completion is
                // seen again with a device present.
                if (deviceSelect == false)
                {
                    
                    if (Game.device == null && deviceCheck == true)
                    {
                        deviceCheck = false;
                        Game.saveLoad.PromptStorageDevice();
                    }

                    secondRun = true;

                    if (Game.device != null && deviceCheck == true)
                    {
                        secondRun = false;
                    }
                }
                
            }           
            else if (showProfilePurchaseMessage == true)
            {
                // A fresh press of Start, A or B (pressed now, released last frame) dismisses the
                // notice, and the menu runs again on the next update.
                if ((Game.gamePadState.Buttons.Start == ButtonState.Pressed &&
                    Game.previousGamePadState.Buttons.Start == ButtonState.Released) ||
                    (Game.gamePadState.Buttons.A == ButtonState.Pressed &&
                   Game.previousGamePadState.Buttons.A == ButtonState.Released) ||
                    (Game.gamePadState.Buttons.B == ButtonState.Pressed &&
                    Game.previousGamePadState.Buttons.B == ButtonState.Released))
                   {
                       showProfilePurchaseMessage = false;
                   }
             }
            else if(showStorageContainerNullMessage == true)
            {
                if ((Game.gamePadState.Buttons.Start == ButtonState.Pressed &&
                    Game.previousGamePadState.Buttons.Start == ButtonState.Released) ||
                    (Game.gamePadState.Buttons.A == ButtonState.Pressed &&
                   Game.previousGamePadState.Buttons.A == ButtonState.Released) ||
                    (Game.gamePadState.Buttons.B == ButtonState.Pressed &&
                    Game.previousGamePadState.Buttons.B == ButtonState.Released))
                {
                    // Dismissing this notice returns to the Press Start phase with the device
                    // cleared, so the next Start press asks for a storage device again.
                    firstRun = true;
                    Game.device = null;
                    deviceCheck = false;
                    deviceSelect = false;
                    showStorageContainerNullMessage = false;
                }
            }
            else if (firstRun == false && secondRun == false)
            {                //*********************BEGIN MAIN UPDATE**********************

                // Starts the menu music once per visit; songPlayed is cleared when PLAY is chosen,
                // so the music starts again when the menu next runs.
                if (songPlayed == false)
                {
                    songPlayed = true;
                    Game.musicPlayer.play(0);
                }

                //******Color for pointer on main game menu******
                pointerColorizer(gameTime.ElapsedGameTime.Milliseconds);
                animater(gameTime.ElapsedGameTime.Milliseconds);

                // While in trial mode the platform is asked again each frame. If the game has
                // become the full version, the buy entry is no longer drawn, so the selection
                // moves to PLAY.
                if (Game.trialMode == true)
                {
                    Game.trialMode = Guide.IsTrialMode;
                    if (Game.trialMode == false)
                    {
                        selectedButton = SelectedButton.startGame;
                        setPointer();
                    }
                }

                #region Gamepad

                // Move selected entry up.
                if (Game.gamePadState.ThumbSticks.Left.Y > 0.05 &&
                        Game.previousGamePadState.ThumbSticks.Left.Y <= 0.05 ||
                        Game.gamePadState.DPad.Up == ButtonState.Pressed &&
                        Game.previousGamePadState.DPad.Up == ButtonState.Released)
                {
                    // Movement fires only on the frame the stick crosses 0.05 or the pad direction
                    // is first pressed, so holding does not repeat. Up is checked first, so it
                    // wins if both happen in one frame.
                    moveSelectedUp();
                }

                // Move selected entry down.
                else if (Game.gamePadState.ThumbSticks.Left.Y < -0.05 &&
                        Game.previousGamePadState.ThumbSticks.Left.Y >= -0.05 ||
                        Game.gamePadState.DPad.Down == ButtonState.Pressed &&
                        Game.previousGamePadState.DPad.Down == ButtonState.Released)
                {
                    moveSelectedDown();
                }

                // Accept or cancel the menu?

                if ((Game.gamePadState.Buttons.Start == ButtonState.Pressed &&
                        Game.previousGamePadState.Buttons.Start == ButtonState.Released) ||
                        (Game.gamePadState.Buttons.A == ButtonState.Pressed &&
                        Game.previousGamePadState.Buttons.A == ButtonState.Released))
                {
                    // Accepts on a fresh Start or A press; B does nothing on the menu.
                    switch (selectedButton)
                    {
                        case SelectedButton.buy:
                            // The marketplace opens only when the guide is closed and the profile
                            // is allowed to buy content; otherwise the purchase notice phase takes
                            // over on the next update. While the guide is open the press does
                            // nothing.
                            if (Guide.IsVisible == false)
                            {
                                if (Game.gamer.Privileges.AllowPurchaseContent == true)
                                {
                                    Guide.ShowMarketplace(Game.controllingPlayer);
                                    break;
                                }
                                else
                                {
                                    showProfilePurchaseMessage = true;
                                    break;
                                }
                            }
                            break;
                        case SelectedButton.startGame:

                            // Opens or creates the score save on the chosen device first. If
                            // loadDefaultTop10 is "1" after that call, the default table is loaded
                            // and sorted.
                            Game.saveLoad.MakeScoresFileOrOpenSave(Game.device);

                            if (Game.scoreScreen.loadDefaultTop10.CompareTo("1") == 0)
                            {
                                Game.scoreScreen.loadDefaultScores();
                                Game.scoreScreen.sortHighScores();
                            }

                             buttonPressSound.Play(Game.soundVolume, 0.0f, 0.0f);
                             

                             // Resets the play state for a new run: level variables, the first
                             // map, two lives, zero score, the first room colour, the extra-life
                             // flags, the chainsaw time and all movement speeds.
                             Game.endLevelCutScene.newGameReset();
                             Game.saveLoad.ResetLevelVariables();
                             Game.saveLoad.LoadMap("Level1");
                             Game.live.lives = 2;
                             Game.live.score = 0;

                             //Room color for GameLive
                             Game.live.currentRoom.color = new Color(9, 150, 9);
                             //Resets for GameLive
                             Game.live.firstExtraLife = false;
                             Game.live.secondExtraLife = false;

                            //Resets the chainsaw time for player
                             Game.live.player.sawMax = 5420;

                             Game.live.speedSeter.tunnelSpeed = .3f;
                             Game.live.speedSeter.donutSpeed = .8f;
                             Game.live.speedSeter.playerNormalSpeed = .85f;
                             Game.live.speedSeter.zombieNormalSpeed = .8f;
                             Game.live.speedSeter.zombieChaseSpeed = .9f;
                             Game.live.speedSeter.damselNormalSpeed = .8f;

                             // If the missing-storage flag is set by now, the menu state is kept
                             // and the notice phase runs on the next update; otherwise the opening
                             // cut scene plays.
                             if (showStorageContainerNullMessage == false)
                             { 
                                Game.cutScenes.play(1);
                             }
                             else
                             {
                                Game.gameState = Game1.GameState.MainMenu;
                             }
                            // Music is stopped and songPlayed cleared on both paths, so the menu
                            // song starts again whenever the menu branch runs next.
                            songPlayed = false;
                            MediaPlayer.Stop();
                            break;

                        case SelectedButton.highScores:

                            // Same score-save preparation as PLAY, so the score screen has either
                            // saved or default scores to show.
                            Game.saveLoad.MakeScoresFileOrOpenSave(Game.device);

                            if (Game.scoreScreen.loadDefaultTop10.CompareTo("1") == 0)
                            {
                                Game.scoreScreen.loadDefaultScores();
                                Game.scoreScreen.sortHighScores();
                            }

                            buttonPressSound.Play(Game.soundVolume, 0.0f, 0.0f);
                            if (showStorageContainerNullMessage == false)
                            {
                                Game.scoreScreen.setUpPositions(Game);
                                Game.gameState = Game1.GameState.ScoreScreen;
                                break;
                            }
                            else
                            {
                                Game.gameState = Game1.GameState.MainMenu;
                                break;
                            }

                        case SelectedButton.soundOptions:
                            Game.gameState = Game1.GameState.soundOptions;
                            break;

                        case SelectedButton.quit:
                            Game.Exit();
                            break;
                    }//end switch

                }//end if

                #endregion
            } // else (Still on main menu)

            // Runs in every phase, so the pointer colour keeps scrolling even while notices or the
            // Press Start screen are shown.
            pointermater(gameTime.ElapsedGameTime.Milliseconds);

        }//*********************END MAIN UPDATE**********************

        #endregion

        //***********************************************************************

        #region DRAW

        public void draw()
        {
            // Draws the black background and the title in every phase, then picks one branch in
            // the same flag order as update. The device wait has no branch of its own, so with
            // firstRun false and no notice flag set, the full menu is drawn while the storage wait
            // is still running. Layer depths run from 0.1 for the background to 0.95 for notices;
            // which end appears in front depends on the sort mode the batch was begun with.
            Game.spriteBatch.Draw(Game.whiteTexture, Game.viewPortRect, null, Color.Black, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);

            Game.spriteBatch.Draw(titleTexture, titleRect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.8f);

            if (firstRun == true)
            {

                // Switches between gray and white as pointerColorizer toggles changeColor.
                Color changeNow = Color.Gray;

                if (changeColor == true)
                {
                    changeNow = Color.White;
                }



                Game.spriteBatch.DrawString(Game.defaultFont, "Press Start",
                    pressStartPosition, changeNow, 0.0f, Vector2.Zero, 1.5f,
                    SpriteEffects.None, 0.95f);

               // Two credit lines, drawn only on the Press Start screen.
               Game.spriteBatch.DrawString(Game.defaultFont, "Created By: Alex Morgan \n            Sam Rivers", createdPosition,
                    Color.White, 0.0f, Vector2.Zero, 1.1f, SpriteEffects.None, 0.95f);

                Game.spriteBatch.DrawString(Game.defaultFont, "Music: www.SoundJay.com",
                    soundjayPosition, Color.White, 0.0f, Vector2.Zero, 1.1f,
                    SpriteEffects.None, 0.95f);

                
            }// end if (firstRun)
            else if (showProfilePurchaseMessage == true)
            {

                Game.spriteBatch.DrawString(Game.defaultFont, "      You Must be signed in to an \n Xbox Live Account to purchase content.",
                   messagePosition, Color.White, 0.0f, Vector2.Zero, 1.5f,
                   SpriteEffects.None, 0.95f);

                // The gap in the text leaves room for the button icon drawn over it at
                // aButtonRect.
                Game.spriteBatch.DrawString(Game.defaultFont, "Please Press     to Continue",
                   pressAPosition, Color.White, 0.0f, Vector2.Zero, 1.5f,
                   SpriteEffects.None, 0.95f);
                Game.spriteBatch.Draw(aButton, aButtonRect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.95f);

            }// end if (showProfilePurchaseMessage)
            else if (showStorageContainerNullMessage == true)
            {
                Game.spriteBatch.DrawString(Game.defaultFont, "The Selected Storage Device Can not Be Found.",
                    messagePosition, Color.White, 0.0f, Vector2.Zero, 1.5f,
                    SpriteEffects.None, 0.95f);

                Game.spriteBatch.DrawString(Game.defaultFont, "Please Press     to Continue",
                    pressAPosition, Color.White, 0.0f, Vector2.Zero, 1.5f,
                    SpriteEffects.None, 0.95f);

                Game.spriteBatch.Draw(aButton, aButtonRect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.95f);
                
            }//End else if
            else
            {
                // The buy entry and the demo label appear only in trial mode, matching
                // moveSelectedUp, which can reach the buy entry only then.
                if (Game.trialMode == true)
                {
                    Game.spriteBatch.DrawString(Game.defaultFont, buyString,
                    buyDP, Color.White, 0.0f, Vector2.Zero, 2.0f,
                    SpriteEffects.None, 0.9f);

                    Game.spriteBatch.DrawString(Game.defaultFont, trialModeString,
                    trialModeDP, Color.White, 0.0f, Vector2.Zero, 1.4f,
                    SpriteEffects.None, 0.9f);

                }// End if (trialMode)


                Game.spriteBatch.DrawString(Game.defaultFont, startGameString,
                    startGameDP, Color.White, 0.0f, Vector2.Zero, 2.0f,
                    SpriteEffects.None, 0.9f);

                Game.spriteBatch.DrawString(Game.defaultFont, highScoresString,
                    highScoresDP, Color.White, 0.0f, Vector2.Zero, 1.9f,
                    SpriteEffects.None, 0.9f);

                Game.spriteBatch.DrawString(Game.defaultFont, soundOptionsString,
                    soundOptionsDP, Color.White, 0.0f, Vector2.Zero, 1.9f,
                    SpriteEffects.None, 0.9f);

                Game.spriteBatch.DrawString(Game.defaultFont, quitString,
                    quitDP, Color.White, 0.0f, Vector2.Zero, 1.8f,
                    SpriteEffects.None, 0.9f);

                //menu pointer
                Game.spriteBatch.Draw(pointerTexture, pointerRect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                // The scrolling colour window is drawn into the same rectangle as the pointer
                // texture at a different layer depth, so the two combine into one pointer.
                Game.spriteBatch.Draw(cChangeSheet, pointerRect, pointerSourceRect, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.7f);


                // Hero, zombie and damsel all use frameSourceRect, so they animate in step with
                // the zombie sheet's frame timing and width; the hero and damsel are flipped
                // horizontally.
                Game.spriteBatch.Draw(Game.live.player.texture, guyRect, frameSourceRect, Color.White, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0.8f);
                Game.spriteBatch.DrawString(Game.defaultFont, guyString, guyDP, Color.White, 0.0f, Vector2.Zero, 1.2f, SpriteEffects.None, 0.9f);

                Game.spriteBatch.Draw(zombieSheet, zombieRect, frameSourceRect, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                Game.spriteBatch.DrawString(Game.defaultFont, zombieString, zombieDP, Color.White, 0.0f, Vector2.Zero, 1.2f, SpriteEffects.None, 0.9f);

                Game.spriteBatch.Draw(Game.live.damsel.texture, damselRect, frameSourceRect, Color.White, 0.0f, Vector2.Zero, SpriteEffects.FlipHorizontally, 0.8f);
                Game.spriteBatch.DrawString(Game.defaultFont, damselString, damselDP, Color.White, 0.0f, Vector2.Zero, 1.2f, SpriteEffects.None, 0.9f);

                // The donut and chainsaw are drawn whole, with no source rectangle.
                Game.spriteBatch.Draw(Game.live.donuts.plainDonutTexture, donutRect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                Game.spriteBatch.DrawString(Game.defaultFont, donutString, donutDP, Color.White, 0.0f, Vector2.Zero, 1.2f, SpriteEffects.None, 0.9f);

                Game.spriteBatch.Draw(Game.live.chainSaws.chainSawTexture, sawRect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.8f);
                Game.spriteBatch.DrawString(Game.defaultFont, sawString, sawDP, Color.White, 0.0f, Vector2.Zero, 1.2f, SpriteEffects.None, 0.9f);
            }// End else
           
        }//End Draw

        #endregion
    }
}
