/*
 * Drives the player of a grid maze game on XNA: gamepad input, one-pixel moves gated by wall
 * tests, chainsaw fuel and sounds, and one-shot animations for rescuing, killing a zombie, being
 * eaten and respawning. Update runs one branch per frame in the order blinking, eating, kissing,
 * killing, normal play, and Draw picks its sheet in the same order, so an earlier flag hides the
 * later ones. Callers start states through kiss, killZombie, eat and sawOn, and each animation
 * clears its own flag after its last frame. Normal play spends elapsed time in a fixed-interval
 * loop that reads input, moves one pixel and runs zombie, donut, chainsaw and damsel checks after
 * every pixel.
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
    /// Each animation keeps its own frame index, millisecond timer and source rectangle, and Update
    /// advances at most one of them per frame.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Picked at random in killZombie; it selects the sheet Draw shows during the kill and the
        /// set of gibs spawned when the kill ends.
        /// </summary>
        enum killMode { torsoA, torsoB, decap, decapWithArm, middle };

        /// <summary>
        /// Static, so shared by every Player. The source rectangles divide the width of the walk
        /// sheet `texture` by these counts, and each one-shot animation advances once per
        /// 1000/count = 250 ms.
        /// </summary>
        private static int killFrameCount = 4, frameCount = 4, eatFrameCount = 4, kissFrameCount = 4;
        /// <summary>
        /// Milliseconds per one-pixel step at speed 1. The interval is baseSpeed * (2 - speed),
        /// e.g. 4.2 ms at speed 1 and 2.1 ms at speed 1.5.
        /// </summary>
        private static float baseSpeed = 4.200f;
        /// <summary>
        /// myRect is the collision rectangle that the grid tests and movement use; myStartRect is
        /// copied back into it by die when a life remains.
        /// </summary>
        public Rectangle myRect, myStartRect;
        /// <summary>
        /// Number of kills during the current saw run; sawOff resets it. Each kill scores 100 plus
        /// 100 per earlier kill in the run.
        /// </summary>
        public int killSpree;
        /// <summary>
        /// Multiplier on movement rate; the constructor sets 1.0. It must stay below 2 for the step
        /// interval to be positive, which the loop in moveUpdate needs in order to end.
        /// </summary>
        public float speed;
        public Texture2D texture; //guy sprite sheets
        /// <summary>
        /// While true, sawUpdate burns fuel during normal play and Draw uses the saw sheet plus the
        /// fuel bar.
        /// </summary>
        public bool sawMode;
        /// <summary>
        /// Once set, tunnelCheck counts movement steps and clears it on step tunnelMax + 1.
        /// </summary>
        public bool tunnelMark;
        /// <summary>
        /// Respawn intro state. The constructor and die set it, so each level start and each life
        /// begins with the blink sequence.
        /// </summary>
        public bool blinking;
        public bool eating;
        public bool poped;
        public bool kissing;
        /// <summary>
        /// Set by killZombie and cleared by killUpdate after the last kill frame.
        /// </summary>
        public bool killing;

        /// <summary>
        /// These four flags are one-shot latches: true means the sound is still pending. The code
        /// that plays a sound clears its latch, and the end of the matching cycle sets it again.
        /// </summary>
        public bool killSound;
        public bool chainSawStart;
        public bool chainSawOff;
        public bool popSoundPlayed;

        /// <summary>
        /// Source of content, the random generator, input state, sound volume, grid tests and the
        /// shared level state in live.
        /// </summary>
        private Game1 Game;

        /// <summary>
        /// Selects the current walk frame. Draw uses it on both the walk sheet and the saw sheet,
        /// so both sheets are read with the same frame layout.
        /// </summary>
        private Rectangle frameSourceRect;
        private Rectangle myDrawRect;
        /// <summary>
        /// Full-size fuel bar. It starts off screen at (-500, -500) until sawUpdate places it above
        /// the player, and currentFuelRect is the part that remains, shrinking as fuel burns.
        /// </summary>
        private Rectangle maxFuelRect;
        private Rectangle currentFuelRect;
        private Rectangle eatSourceRect;
        private Rectangle kissingRect;
        private Rectangle killingRect;
        
        /// <summary>
        /// Position at the start of the frame's movement. walkAnimater compares it with myRect to
        /// tell whether the player moved.
        /// </summary>
        private Vector2 oldPos;
        /// <summary>
        /// Where the score text is drawn; popUpdate lifts it one pixel per update.
        /// </summary>
        private Vector2 popPos;

        private Texture2D sawTexture;
        private Texture2D eatingSheet;
        private Texture2D kissingSheet;
        private Texture2D killingSheet;
        private Texture2D torso1GibA, torso1GibB;
        private Texture2D killing2Sheet, torso2GibA, torso2GibB;
        private Texture2D decapSheet, decapWArmSheet;
        private Texture2D headGib;
        private Texture2D armGib;
        private Texture2D decapTorsoGib;
        private Texture2D decapWArmGib;
        private Texture2D bloodGib;
        private Texture2D middleSheet, middleGib, middleGibBack;

        private int currentFrame;
        private int walkCounter, walkMax;
        private int drawXdif, drawYdif;
        private int tunnelCount, tunnelMax;
        private int popCount, popMax;
        /// <summary>
        /// blinkTimer counts ms within a phase, and blinkTimerMax switches between showTime
        /// (visible) and blinkTime (hidden). blinkCount counts hidden phases up to blinkMax.
        /// </summary>
        private int blinkTimer, blinkTimerMax, blinkCount, blinkMax, blinkTime, showTime;
        private int eatMax, eatTimer, eatFrame;
        private int kissMax, kissTimer, kissFrame;
        private int killTimer, killFrame, killMax;

        private bool playedStartSound;
        private bool moving;
        private bool movingLeft;
        /// <summary>
        /// True during a hidden blink phase; Draw skips the sprite then.
        /// </summary>
        private bool blinked;
        /// <summary>
        /// Wall-test results cached by controlsUpdate and read by moveStep in the same step, so
        /// controlsUpdate must run first.
        /// </summary>
        private bool upOpen, downOpen, rightOpen, leftOpen;

        /// <summary>
        /// Elapsed ms not yet spent on steps; the remainder carries into the next frame.
        /// </summary>
        private float moveCount;
        /// <summary>
        /// Absolute values of the stick axes, used only to compare which axis dominates.
        /// </summary>
        private float tmpX, tmpY;

        public enum Direction { up, down, left, right }
        /// <summary>
        /// Kept between steps, so the player keeps moving the last chosen way while that side stays
        /// open, even with no input.
        /// </summary>
        public Direction currentDirection;

        /// <summary>
        /// None while moving left and FlipHorizontally while moving right. It is also passed to
        /// every gib so the pieces match the facing.
        /// </summary>
        private SpriteEffects drawEffect;

        /// <summary>
        /// sawCount is ms of fuel used in the current run and sawMax the run length, 5420 ms.
        /// sawUpdate ends the run once sawCount passes sawMax.
        /// </summary>
        public int sawCount, sawMax;

        private string popString;

        //sound code
        private SoundEffect chainSawCutSound, 
            chainSawIdleSound, chainSawStartSound, chainSawShutOffSound,fallSound, deathSound, grabedSound, landSound, popSound, kissSound, zombieDiesSound, 
            levelStartSound;

        /// <summary>
        /// Kept as instances so the volume can be set each frame and the shut-off sound can be
        /// paused and resumed around kiss and kill animations.
        /// </summary>
        private SoundEffectInstance chainSawInstance, chainSawEndInstance;

        private killMode curKillMode;


        /// <summary>
        /// Textures load before the rectangles because frame widths come from texture.Width. Every
        /// sound and texture loads once here through the game's ContentManager.
        /// </summary>
        public Player(Game1 game)
        {

            Game = game;

            texture = game.Content.Load<Texture2D>(@"Guy//guyLeftSheet");
            sawTexture = game.Content.Load<Texture2D>(@"Guy//sawLeftSheet");
            eatingSheet = game.Content.Load<Texture2D>(@"Guy//eatingSheet");
            kissingSheet = game.Content.Load<Texture2D>(@"Guy//rescuedSheet");
            killingSheet = game.Content.Load<Texture2D>(@"deaths//sawTorso1Sheet");
            torso1GibA = game.Content.Load<Texture2D>(@"deaths//torso1");
            torso1GibB = game.Content.Load<Texture2D>(@"deaths//torso1back");

            killing2Sheet = game.Content.Load<Texture2D>(@"deaths//sawTorso2");
            torso2GibA = game.Content.Load<Texture2D>(@"deaths//torso2");
            torso2GibB = game.Content.Load<Texture2D>(@"deaths//torso2B");

            decapSheet = game.Content.Load<Texture2D>(@"deaths//sawDecap");
            decapWArmSheet = game.Content.Load<Texture2D>(@"deaths//sawDecapWarm");
            headGib = game.Content.Load<Texture2D>(@"deaths//headGib");
            armGib = game.Content.Load<Texture2D>(@"deaths//armGib");
            decapTorsoGib = game.Content.Load<Texture2D>(@"deaths//decapedGib");
            decapWArmGib = game.Content.Load<Texture2D>(@"deaths//decapWArmGib"); ;
            bloodGib = game.Content.Load<Texture2D>(@"deaths//bloodGib");

            middleSheet = game.Content.Load<Texture2D>(@"deaths//sawMiddle");
            middleGibBack = game.Content.Load<Texture2D>(@"deaths//middleGibBack");
            middleGib = game.Content.Load<Texture2D>(@"deaths//middleGib");

            
            // The draw rectangle is 1.68 tiles on each side, e.g. a 32-pixel tile gives (int)53.76
            // = 53, and Draw centres it on the smaller myRect.
            myDrawRect = new Rectangle(0, 0, (int)(Tile.Width*1.68f), (int)(Tile.Height*1.68f));
            // The bar is 6% of the viewport wide and 1.42% high, e.g. 1280x720 gives 76x10.
            maxFuelRect = new Rectangle(-500, -500, (int)(Game.viewPortRect.Width*0.06f), (int)(Game.viewPortRect.Height*0.0142f));
            currentFuelRect = maxFuelRect;
            currentFrame = 0;
            frameSourceRect = new Rectangle(0, 0, texture.Width/frameCount, texture.Height);
            eatSourceRect = new Rectangle(0, 0, texture.Width / eatFrameCount, texture.Height);
            // The kiss and eat rectangles take their frame width from the walk sheet `texture`,
            // not from their own sheets.
            kissingRect = new Rectangle(0, 0, texture.Width / eatFrameCount, texture.Height);
            killingRect = new Rectangle(0, 0, texture.Width / killFrameCount, texture.Height);
            // ms between walk frames once the player is moving.
            walkMax = 162;
            walkCounter = 0;
            oldPos = new Vector2(0, 0);
            drawEffect = SpriteEffects.None;
            movingLeft = true;
            speed = 1.0f;
            moveCount = 0;
            sawMax = 5420;

            // Starts with the saw off, sawCount 0 and killSpree 0.
            sawOff();
            tunnelMark = false;
            tunnelCount = 0;
            // Integer division by 3, e.g. a 30-pixel tile gives 10 steps.
            tunnelMax = Tile.Width  / 3;
            currentDirection = Direction.down;
            // The pop-up stays 1000 ms.
            popMax = 1000;
            blinkTimer = 0;
            blinkCount = 0;
            blinkMax = 5;
            blinkTime = 50;
            showTime = 150;
            // The first blink phase is a visible one lasting showTime.
            blinkTimerMax = showTime;

            blinking = true;

            playedStartSound = false;

            //eat sprite
            eating = false;
            eatFrame = 0;
            eatTimer = 0;
            // 1000 / 4 = 250 ms per eat frame.
            eatMax = 1000 / eatFrameCount;

            //kiss sprite
            kissing = false;
            kissFrame = 0;
            kissTimer = 0;
            kissMax = 1000 / kissFrameCount;

            //kill sprite
            killing = false;
            killFrame = killTimer = 0;
            killMax = 1000 / killFrameCount;
            killSound = true;
            chainSawStart = true;
            chainSawOff = true; ;
            // All four latches start pending, so the first run of each cycle plays its sound.
            popSoundPlayed = true;

            //sounds
            chainSawCutSound = Game.Content.Load<SoundEffect>(@"sounds//chainSawCut");
            chainSawIdleSound = Game.Content.Load<SoundEffect>(@"sounds//chainSawIdle");
            chainSawStartSound = Game.Content.Load<SoundEffect>(@"sounds//chainSawPull");
            chainSawShutOffSound = Game.Content.Load<SoundEffect>(@"sounds//chainSawShutOff");
            popSound = Game.Content.Load<SoundEffect>(@"sounds//pickUpSound");
            deathSound = Game.Content.Load<SoundEffect>(@"sounds//playerDeath");
            fallSound = Game.Content.Load<SoundEffect>(@"sounds//playerHurt4");
            grabedSound = Game.Content.Load<SoundEffect>(@"sounds//playerHurt2");
            landSound = Game.Content.Load<SoundEffect>(@"sounds//landing");
            kissSound = Game.Content.Load<SoundEffect>(@"sounds//kissSFX");
            zombieDiesSound = Game.Content.Load<SoundEffect>(@"sounds//zombieDying");
            levelStartSound = Game.Content.Load<SoundEffect>(@"sounds//levelStartPH");

            // Only the idle and shut-off sounds get instances; the others play fire-and-forget
            // through SoundEffect.Play.
            chainSawInstance = chainSawIdleSound.CreateInstance();
            chainSawEndInstance = chainSawShutOffSound.CreateInstance();


        }

        /// <summary>
        /// Restarts the rescue animation from frame 0. It only runs while blinking and eating are
        /// false, because Update checks those first.
        /// </summary>
        public void kiss()
        {
            kissing = true;
            kissingRect.X = 0;
            kissFrame = 0;
            kissTimer = 0;
        }

        /// <summary>
        /// Adds the frame's ms and advances one frame when the total passes kissMax. The timer
        /// resets to 0, so any overshoot is dropped: at 16 ms frames each kiss frame lasts 256 ms.
        /// </summary>
        private void kissUpdate(int mili)
        {
            kissTimer += mili;
            if (kissTimer > kissMax)
            {
                // Checked before the increment, so the kiss sound plays on the move from frame 1
                // to frame 2.
                if (kissFrame == 1)
                    kissSound.Play(Game.soundVolume, 0, 0);
                kissTimer = 0;
                kissFrame++;
                kissingRect.X = kissingRect.Width * kissFrame;
                // After the fourth advance X lies one frame past the sheet, but kissing is cleared
                // in the same call, so Draw never uses that rectangle.
                if (kissFrame >= kissFrameCount)
                {
                    kissing = false;
                    Game.live.score += 420;
                    // Produces the text "+420" above the player.
                    pop("+"+420);
                    // Resumes the shut-off sound if Update paused it while this animation ran.
                    ResumeChainSound();
                }
            }
        }


        //kill sprite
        public void killZombie()
        {
            // Starts the kill animation; the cut and death sounds are left to killUpdate's
            // killSound latch.
            killing = true;
            killingRect.X = 0;
            killFrame = 0;
            killTimer = 0;

            // Next(5) returns 0 to 4, so each of the five modes has the same chance.
            int killType = Game.rand.Next(5);

            switch (killType)
            {
                case 0:
                    curKillMode = killMode.torsoA;
                    break;
                case 1:
                    curKillMode = killMode.torsoB;
                    break;
                case 2:
                    curKillMode = killMode.decap;
                    break;
                case 3:
                    curKillMode = killMode.decapWithArm;
                    break;
                case 4:
                    curKillMode = killMode.middle;
                    break;
            }
        }

        private void killUpdate(int mili)
        {
            // Plays both sounds on the first update of a kill; the end of the kill sets the latch
            // again.
            if(killSound)
            {
                chainSawCutSound.Play(Game.soundVolume, 0, 0);
                zombieDiesSound.Play(Game.soundVolume, 0, 0);
                killSound = false;
            }
            killTimer += mili;
            if (killTimer > killMax)
            {
                // The number of blood gibs per frame advance equals that update's elapsed ms, e.g.
                // 16 ms gives 16 gibs.
                for (int i = 0; i < mili; i++)
                    Game.live.gibs.startGib(myDrawRect, bloodGib, drawEffect);
                killTimer = 0;
                killFrame++;
                killingRect.X = killingRect.Width * killFrame;
                // On the last frame the animation ends: 100 blood gibs, then the body pieces for
                // the chosen mode.
                if (killFrame >= killFrameCount)
                {
                    killSound = true;
                    //kill animation
                    killing = false;
                    for (int i = 0; i < 100; i++)
                        Game.live.gibs.startGib(myDrawRect, bloodGib, drawEffect);


                    switch (curKillMode)
                    {
                        case killMode.torsoA:
                            Game.live.gibs.startGib(myDrawRect, torso1GibA, drawEffect);
                            Game.live.gibs.startGib(myDrawRect, torso1GibB, drawEffect);
                            break;
                        case killMode.torsoB:
                            Game.live.gibs.startGib(myDrawRect, torso2GibA, drawEffect);
                            Game.live.gibs.startGib(myDrawRect, torso2GibB, drawEffect);
                            break;

                        case killMode.decap:
                            Game.live.gibs.startGib(myDrawRect, headGib, drawEffect);
                            Game.live.gibs.startGib(myDrawRect, decapTorsoGib, drawEffect);
                            break;

                        case killMode.decapWithArm:
                            Game.live.gibs.startGib(myDrawRect, headGib, drawEffect);
                            Game.live.gibs.startGib(myDrawRect, decapWArmGib, drawEffect);
                            Game.live.gibs.startGib(myDrawRect, armGib, drawEffect);
                            break;

                        case killMode.middle:
                            Game.live.gibs.startGib(myDrawRect, middleGib, drawEffect);
                            Game.live.gibs.startGib(myDrawRect, middleGibBack, drawEffect);
                            break;
                    }

                    // The bonus uses the spree count before the increment below, e.g. the first
                    // kill of a saw run scores 100, the second 200, the third 300.
                    Game.live.score += 100 + 100 * Game.live.player.killSpree;
                    pop("+"+ (100 + 100 * Game.live.player.killSpree));
                    killSpree++;
                    // Resumes the shut-off sound if it was paused during the kill.
                    ResumeChainSound();
                }
            }
        }

        //eat sprite
        public void eat()
        {
            // Starts the death animation from frame 0 and stops the MediaPlayer music; blinkUpdate
            // starts music again after the respawn blink.
            eating = true;
            eatFrame = 0;
            eatTimer = 0;
            eatSourceRect.X = 0;
                MediaPlayer.Stop();
        }

        private void eatUpdate(int mili)
        {
            eatTimer += mili;
            if (eatTimer > eatMax)
            {
                eatTimer = 0;
                // Plays the death sound on the move from frame 0 to frame 1.
                if(eatFrame == 0)
                    deathSound.Play(Game.soundVolume, 0, 0);
                eatFrame++;
                eatSourceRect.X = eatSourceRect.Width * eatFrame;
                // After the fourth advance the animation ends and die handles the life and
                // respawn.
                if (eatFrame >= eatFrameCount)
                {
                    eating = false;
                    die();
                }
            }
                
        }

        /// <summary>
        /// Turns the saw off and resets the damsel. It then spends a life or ends the game, and
        /// restarts the blink intro.
        /// </summary>
        private void die()
        {
            sawOff();
            Game.live.damsel.spawned = false;
            Game.live.damsel.currentDirection = Damsel.Direction.right;
            Game.live.damsel.timeCount = 0;
            // The check comes before the decrement, so dying with 0 lives left ends the game. With
            // 2 lives the game ends on the third death. On game over myRect is not reset.
            if (Game.live.lives > 0)
            {
                Game.live.lives--;
                myRect = myStartRect;
            }
            else
            {
                Game.gameState = Game1.GameState.GameOver;
            }
            currentDirection = Direction.down;
            blinking = true;

            // Hides any score pop-up still showing.
            poped = false;

            //more zombies
            Game.live.zombies.zombieDeadCounter = 0;
            // Resets the zombie spawn counter, amount and interval.
            Game.live.zombies.normalZombieSpawn = 5;
            Game.live.zombies.spawnTimeMax = 1500;
        }

        /// <summary>
        /// The text starts at the player's left edge, a third of the way down. Re-arming the latch
        /// makes popUpdate play the pick-up sound on its first call.
        /// </summary>
        public void pop(string toPop)
        {
            popString = toPop;
            popCount = 0;
            poped = true;
            popPos.X = myRect.X;
            popPos.Y = myRect.Y + myRect.Height / 3;
            popSoundPlayed = true;
        }

        /// <summary>
        /// Runs only in Update's normal branch, so a pop-up started at the end of a kiss or kill
        /// starts moving on the next normal frame.
        /// </summary>
        void popUpdate(int mili)
        {
            if (popSoundPlayed)
            {
                popSound.Play(Game.soundVolume, 0, 0);
                popSoundPlayed = false;
            }
            popCount += mili;
            // After more than 1000 ms the pop-up hides and the sound latch re-arms. At 60 updates
            // a second the text rises about 60 pixels meanwhile.
            if (popCount > popMax)
            {
                popCount = 0;
                poped = false;
                popSoundPlayed = true;
            }

            //move it
            popPos.Y -= 1;
        }

        /// <summary>
        /// Compares myRect with the position saved before this frame's movement, so it must run
        /// after moveUpdate.
        /// </summary>
        public void walkAnimater(int ellapsedMili)
        {
            if (oldPos.Y != myRect.Y ||
                    oldPos.X != myRect.X)
            {
                // The first moving frame jumps straight to walk frame 1 without counting time, so
                // a move shows at once.
                if (!moving)
                {
                    //START MOVING
                    moving = true;
                    currentFrame++;
                    frameSourceRect.X = frameSourceRect.Width * currentFrame;
                }
                else
                {
                    walkCounter += ellapsedMili;
                    if (walkCounter > walkMax)
                    {
                        walkCounter = 0;
                        currentFrame++;
                        // Wraps from frame 3 back to 1, giving 1, 2, 3, 1, ...; frame 0 is kept
                        // for standing still.
                        if (currentFrame >= frameCount)
                            currentFrame = 1;
                        frameSourceRect.X = frameSourceRect.Width * currentFrame;
                    }
                }
            }
            else 
            {
                // Stopping resets to frame 0 and clears the walk timer, so the next move starts
                // fresh.
                if (moving)
                {
                    //STOP MOVING
                    moving = false;
                    currentFrame = 0;
                    frameSourceRect.X = 0;
                    frameSourceRect.Y = 0;
                    walkCounter = 0;
                }
            }
        }

        /// <summary>
        /// After a one-pixel step, nudges the player one pixel across the direction of travel when
        /// the gridFunc test for a leading corner reports true, moving away from that corner. The
        /// else-if allows at most one nudge per step.
        /// </summary>
        private void autoCenter(Direction direction)
        {
            switch (direction)
            {
                case Direction.up:
                    //close to top left corner
                    if (Game.gridFunc.checkTopLeft(myRect))
                        myRect.X += 1;

                    else if (Game.gridFunc.checkTopRight(myRect))
                        myRect.X -= 1;
                        
                    break;
                case Direction.down:
                    if (Game.gridFunc.checkBotLeft(myRect))
                        myRect.X += 1;

                    else if (Game.gridFunc.checkBotRight(myRect))
                        myRect.X -= 1;

                    break;
                case Direction.left:
                    if (Game.gridFunc.checkTopLeft(myRect))
                        myRect.Y += 1;

                    else if (Game.gridFunc.checkBotLeft(myRect))
                        myRect.Y -= 1;

                    break;
                case Direction.right:
                    if (Game.gridFunc.checkTopRight(myRect))
                        myRect.Y += 1;

                    else if (Game.gridFunc.checkBotRight(myRect))
                        myRect.Y -= 1;

                    break;
            }

        }

        /// <summary>
        /// Refreshes the four wall tests, then chooses currentDirection from the left stick and the
        /// D-pad. It only changes the direction toward an open side; with no usable input the
        /// direction stays as it was.
        /// </summary>
        private void controlsUpdate()
        {
            upOpen = Game.gridFunc.playerTestUp(myRect);
            downOpen = Game.gridFunc.playerTestDown(myRect);
            rightOpen = Game.gridFunc.playerTestRight(myRect);
            leftOpen = Game.gridFunc.playerTestLeft(myRect);

            // At a junction, where a vertical and a horizontal side are both open, the larger
            // stick axis decides.
            if ((upOpen || downOpen)
                &&
                (rightOpen || leftOpen))
            {
                tmpX = Game.gamePadState.ThumbSticks.Left.X;
                tmpY = Game.gamePadState.ThumbSticks.Left.Y;
                if (tmpX < 0)
                    tmpX = tmpX * -1;
                if (tmpY < 0)
                    tmpY = tmpY * -1;

                // Vertical wins when |Y| >= |X| and the stick points to an open vertical side;
                // ties go vertical. For example (0.3, -0.8) with down open gives down.
                if (tmpY >= tmpX &&
                    (Game.gamePadState.ThumbSticks.Left.Y < 0 && downOpen ||
                     Game.gamePadState.ThumbSticks.Left.Y > 0 && upOpen))
                {

                    if (Game.gamePadState.ThumbSticks.Left.Y < 0 && downOpen)
                        currentDirection = Direction.down;
                    if (Game.gamePadState.ThumbSticks.Left.Y > 0 && upOpen)
                        currentDirection = Direction.up;
                }
                else
                {
                    // Otherwise the horizontal axis is used, e.g. (0.9, 0.2) gives right if right
                    // is open. A vertical push toward a closed side falls through to here.
                    if (Game.gamePadState.ThumbSticks.Left.X > 0 && rightOpen)
                        currentDirection = Direction.right;
                    else if (Game.gamePadState.ThumbSticks.Left.X < 0 && leftOpen)
                        currentDirection = Direction.left;

                }
            }
            else
            {
                // Away from a junction only the open axis is read, so a horizontal push in a
                // vertical corridor is ignored.
                if (upOpen || downOpen)
                {
                    if (Game.gamePadState.ThumbSticks.Left.Y < 0 && downOpen)
                        currentDirection = Direction.down;
                    if (Game.gamePadState.ThumbSticks.Left.Y > 0 && upOpen)
                        currentDirection = Direction.up;
                }
                else
                {
                    if (Game.gamePadState.ThumbSticks.Left.X > 0 && rightOpen)
                        currentDirection = Direction.right;
                    if (Game.gamePadState.ThumbSticks.Left.X < 0 && leftOpen)
                        currentDirection = Direction.left;
                }
            }


            /////////////   DPAD  /////////////
            if (Game.gamePadState.DPad.Left == ButtonState.Pressed && leftOpen)
                currentDirection = Direction.left;
            // The D-pad is read after the stick and overrides it. With several buttons held, the
            // last matching check, down, wins.
            if (Game.gamePadState.DPad.Right == ButtonState.Pressed && rightOpen)
                currentDirection = Direction.right;
            if (Game.gamePadState.DPad.Up == ButtonState.Pressed && upOpen)
                currentDirection = Direction.up;
            if (Game.gamePadState.DPad.Down == ButtonState.Pressed && downOpen)
                currentDirection = Direction.down;

        }

        /// <summary>
        /// Moves exactly one pixel in currentDirection if that side is open, applies the corner
        /// nudge, and sets the facing when the horizontal direction changes.
        /// </summary>
        private void moveStep()
        {
            switch (currentDirection)
            {
                case Direction.up:
                    if (upOpen)
                    {
                        myRect.Y -= 1;
                        autoCenter(Direction.up);
                    }
                    break;
                case Direction.down:
                    if (downOpen)
                    {
                        myRect.Y += 1;
                        autoCenter(Direction.down);
                    }
                    break;
                case Direction.right:
                    if (rightOpen)
                    {
                        myRect.X += 1;
                        autoCenter(Direction.right);
                        if (movingLeft)
                        {
                            movingLeft = false;
                            drawEffect = SpriteEffects.FlipHorizontally;
                        }
                    }
                    break;
                case Direction.left:
                    if (leftOpen)
                    {
                        myRect.X -= 1;
                        autoCenter(Direction.left);
                        if (!movingLeft)
                        {
                            movingLeft = true;
                            drawEffect = SpriteEffects.None;
                        }
                    }
                    break;

            }
            // Keeps the whole rectangle on screen, e.g. with a 1280-pixel viewport and a
            // 30-pixel-wide player X stays within 0..1250.
            myRect.X = (int)MathHelper.Clamp(myRect.X, 0, Game.viewPortRect.Width - myRect.Width);
            myRect.Y = (int)MathHelper.Clamp(myRect.Y, 0, Game.viewPortRect.Height - myRect.Height);
        }

        /// <summary>
        /// Called once per movement step, so the mark lasts a number of pixels moved, not a time.
        /// </summary>
        private void tunnelCheck()
        {
            if (tunnelMark)
            {
                tunnelCount++;
                if (tunnelCount > tunnelMax)
                {
                    tunnelCount = 0;
                    tunnelMark = false;
                }
            }
        }

        /// <summary>
        /// Restarts the fuel from zero and leaves the sound latches as they are.
        /// </summary>
        public void sawOn()
        {
            sawMode = true;
            sawCount = 0;
        }

        public void sawOff()
        {
            sawCount = 0;
            killSpree = 0;
            sawMode = false;
        }

        /// <summary>
        /// Positions and shrinks the fuel bar, burns fuel and runs the saw sound timeline: pull at
        /// the start, idle loop, shut-off, then saw off.
        /// </summary>
        void sawUpdate(int mili)
        {
            maxFuelRect.X = myRect.X;
            // The bar sits above the player, separated by 2.2% of the viewport height plus its own
            // height.
            maxFuelRect.Y = myRect.Y - ((int)(Game.viewPortRect.Height*0.022f) + maxFuelRect.Height);
            currentFuelRect = maxFuelRect;
            // The bar is computed from sawCount before this frame's ms are added. For example, a
            // 76-pixel bar at 2710 of 5420 ms is 76 - 38 = 38 pixels wide.
            currentFuelRect.Width = maxFuelRect.Width - (int)(maxFuelRect.Width*((float)sawCount/(float)sawMax));

            sawCount += mili;

            chainSawInstance.Volume = Game.soundVolume;
            chainSawEndInstance.Volume = Game.soundVolume;
            // Timeline with sawMax 5420: the pull sound plays on the first update, the idle sound
            // runs from 916 ms to 5420 - 1595 = 3825 ms, and the shut-off starts at 3825 ms.
            if (chainSawStart)
            {
                chainSawStartSound.Play(Game.soundVolume, 0, 0);
                chainSawStart = false;
            }
            else if (sawCount >= 916 && sawCount <= sawMax - 1595)
            {
               // The idle instance is recreated if it has been disposed, and started whenever it
               // is not playing. While it is already playing nothing happens.
               if (
                    chainSawInstance == null ||
                    chainSawInstance.IsDisposed
                )
                {
                    chainSawInstance = chainSawIdleSound.CreateInstance();
                    chainSawInstance.Play();
                }
                else if (chainSawInstance.State != SoundState.Playing)
                {
                    chainSawInstance.Play();
                }
            }
            // The chainSawOff latch limits the shut-off sound to once per run.
            if (sawCount >= sawMax - 1595 && chainSawOff)
            {
                chainSawEndInstance.Play();
                //execute off chainsaw sound here
                chainSawOff = false;
            }
            // At the end of a run both latches re-arm, so the next sawOn plays the pull and
            // shut-off sounds again.
            if (sawCount > sawMax)
            {
                sawOff();
                chainSawStart = true;
                chainSawOff = true;
            }

             
        }

        /// <summary>
        /// Only the shut-off instance is paused; Update calls this every frame of a kiss or kill.
        /// </summary>
        private void PauseChainSound()
        {
            if(chainSawEndInstance.State == SoundState.Playing)
                chainSawEndInstance.Pause();
        }

        /// <summary>
        /// Called when a kiss or kill ends; it acts only on a paused shut-off sound.
        /// </summary>
        private void ResumeChainSound()
        {
            if(chainSawEndInstance.State == SoundState.Paused)
                chainSawEndInstance.Resume();
        }

        /// <summary>
        /// Alternates visible and hidden phases: 150 ms shown, then 50 ms hidden, five times, 1000
        /// ms in all. It plays the level-start sound on the first call and starts the music when
        /// the sequence ends.
        /// </summary>
        void blinkUpdate(int mili)
        {
            blinkTimer += mili;

            if (!playedStartSound)
            {
                playedStartSound = true;
                levelStartSound.Play(Game.soundVolume, 0, 0);
            }

            if (blinkTimer >= blinkTimerMax)
            {
                blinkTimer = 0;
                // The end is reached when a phase expires with blinkCount at 5, which is the end
                // of the fifth hidden phase.
                if (blinkCount >= blinkMax)
                {
                    blinkCount = 0;
                    blinking = false;
                    // Resets so the next blink sequence, after a death or a new level, plays the
                    // start sound again and begins with a visible phase.
                    playedStartSound = false;
                    blinked = false;
                    blinkTimerMax = showTime;
                    // Selector values 1 to 10 each choose a music track number, e.g. 2 gives track
                    // 4; any other value starts no music.
                    switch (Game.endLevelCutScene.selector)
                    {
                        case 1:
                            Game.musicPlayer.play(1);
                            break;
                        case 2:
                            Game.musicPlayer.play(4);
                            break;
                        case 3:
                            Game.musicPlayer.play(2);
                            break;
                        case 4:
                            Game.musicPlayer.play(3);
                            break;
                        case 5:
                            Game.musicPlayer.play(1);
                            break;
                        case 6:
                            Game.musicPlayer.play(5);
                            break;
                        case 7:
                            Game.musicPlayer.play(2);
                            break;
                        case 8:
                            Game.musicPlayer.play(1);
                            break;
                        case 9:
                            Game.musicPlayer.play(3);
                            break;
                        case 10:
                            Game.musicPlayer.play(4);
                            break;
                    }
                }
                else 
                {
                    
                    // Each hidden phase raises blinkCount, and the next expiry switches back to a
                    // visible phase.
                    if (blinked)
                    {
                        blinked = false;
                        blinkTimerMax = showTime;
                    }
                    else
                    {
                        blinkTimerMax = blinkTime;
                        blinked = true;
                        blinkCount++;
                    }
                }
                
            }
        }


        private void donutCheck()
        {
            // A true result from the donut update stops the music and switches the game to the
            // end-level cut scene.
            if (Game.live.donuts.Update())
            {
                MediaPlayer.Stop();
                Game.gameState = Game1.GameState.EndLevelCutScene;
            }
        }

        private void sawsCheck()
        {
            Game.live.chainSaws.Update();
        }

        /// <summary>
        /// Converts elapsed time into whole one-pixel steps. At speed 1 and 16 ms the loop runs
        /// while moveCount &gt; 4.2: 16, 11.8, 7.6, then stops at 3.4, so three steps are taken and
        /// 3.4 ms carry over.
        /// </summary>
        public void moveUpdate(int elapsedMili)
        {
            moveCount += elapsedMili;
            while ( moveCount > baseSpeed  - ((speed - 1) * baseSpeed) )
            {
                moveCount -= (baseSpeed - ((speed - 1) * baseSpeed));
                // Input is read before the move because moveStep uses the wall flags set here. The
                // zombie, donut, saw and damsel checks run after every pixel, so nothing is
                // skipped between steps.
                controlsUpdate();
                moveStep();
                Game.live.zombies.vsUpdate();
                tunnelCheck();
                donutCheck();
                sawsCheck();
                if(Game.live.damsel.spawned)
                    Game.live.damsel.checkCollision();
            }
        }

        public void Update(GameTime gameTime)
        {
            // Only one branch runs per frame. While a one-shot animation plays, input, movement,
            // saw fuel and pop-ups are all frozen.
            if (blinking)
            {
                blinkUpdate(gameTime.ElapsedGameTime.Milliseconds);
            }
            else if (eating)
            {
                eatUpdate(gameTime.ElapsedGameTime.Milliseconds);
            }
            else if (kissing)
            {
                PauseChainSound();
                kissUpdate(gameTime.ElapsedGameTime.Milliseconds);
            }
            else if (killing)
            {
                PauseChainSound();
                killUpdate(gameTime.ElapsedGameTime.Milliseconds);
            }
            else
            {
                // Saved before any movement so walkAnimater can tell whether this frame moved the
                // player.
                oldPos.X = myRect.X;
                oldPos.Y = myRect.Y;

                // Fuel burns only in normal play, so kisses and kills do not use up the saw.
                if (sawMode)
                    sawUpdate(gameTime.ElapsedGameTime.Milliseconds);

                moveUpdate(gameTime.ElapsedGameTime.Milliseconds);

                walkAnimater(gameTime.ElapsedGameTime.Milliseconds);

                //pop sprites
                if (poped)
                {
                    popUpdate(gameTime.ElapsedGameTime.Milliseconds);
                }
            }
            
        }

        /// <summary>
        /// Centres the larger draw rectangle on myRect, shifted by the game's horizontal draw
        /// offset, and draws the sprite for the active state.
        /// </summary>
        public void Draw()
        {

            // For example, a 53-pixel draw width over a 30-pixel rectangle gives (53 - 30) / 2 =
            // 11, so the sprite starts 11 pixels left of myRect.
            drawXdif = (myDrawRect.Width - myRect.Width) / 2;
            drawYdif = (myDrawRect.Height - myRect.Height) / 2;
            myDrawRect.X = myRect.X - drawXdif + Game.drawXmod;
            myDrawRect.Y = myRect.Y - drawYdif;

            

            //Draw
            if (blinking)
            {
                // During blinking the walk sheet is drawn even when the saw is on, and nothing is
                // drawn in hidden phases.
                if (!blinked)
                {
                    Game.spriteBatch.Draw(texture, myDrawRect, frameSourceRect,
                               Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
                }
            }
            else if (eating)
            {
                Game.spriteBatch.Draw(eatingSheet, myDrawRect, eatSourceRect,
                               Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
            }
            else if (kissing)
            {
                Game.spriteBatch.Draw(kissingSheet, myDrawRect, kissingRect,
                               Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
            }
            else if (killing)
            {
                // Every kill sheet uses the same frame rectangle; only the texture changes with
                // the mode.
                switch (curKillMode)
                {
                    case killMode.torsoA:
                        Game.spriteBatch.Draw(killingSheet, myDrawRect, killingRect,
                                   Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
                        break;
                    case killMode.torsoB:
                        Game.spriteBatch.Draw(killing2Sheet, myDrawRect, killingRect,
                                   Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
                        break;

                    case killMode.decap:
                        Game.spriteBatch.Draw(decapSheet, myDrawRect, killingRect,
                                   Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
                        break;

                    case killMode.decapWithArm:
                        Game.spriteBatch.Draw(decapWArmSheet, myDrawRect, killingRect,
                                   Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
                        break;

                    case killMode.middle:
                        Game.spriteBatch.Draw(middleSheet, myDrawRect, killingRect,
                                   Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
                        break;
                }
            }
            else if (sawMode)
            {
                // The saw sheet reuses the walk frame rectangle, so it has the same frame layout
                // as the walk sheet.
                Game.spriteBatch.Draw(sawTexture, myDrawRect, frameSourceRect,
                               Color.White, 0, Vector2.Zero, drawEffect, 0.8f);

                // The fuel bar is the white texture tinted red, at a larger layer depth than the
                // player sprite.
                Game.spriteBatch.Draw(Game.whiteTexture, currentFuelRect, null,
                    Color.Red, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
            }
            else
            {
                Game.spriteBatch.Draw(texture, myDrawRect, frameSourceRect,
                               Color.White, 0, Vector2.Zero, drawEffect, 0.8f);
            }


            // The pop-up text is drawn in every state, but it only rises and times out during
            // normal play.
            if (poped)
            {
                Game.spriteBatch.DrawString(Game.defaultFont, popString, popPos, Color.LightBlue, 0, Vector2.Zero,
                    1, SpriteEffects.None, 0.97f);
            }
        }



    }
}
