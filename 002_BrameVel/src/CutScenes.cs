/*
 * Plays eight short scripted animations, each picked by number. play places the actors and clears
 * the phase flags for that scene, then sets Game.gameState to the cut-scene state. Each frame,
 * Update first runs animater, which advances the one sprite frame all sheets share and fires the
 * end-of-loop events, then the scene's own update, which moves rectangles one pixel per updateMax
 * milliseconds and triggers sounds. Progress lives in shared fields: checkOne and checkTwo mark
 * phases, killCount counts cuts in scenes 7 and 8, and soundOne and soundTwo keep one-shot sounds
 * from repeating. A scene ends by setting Game.gameState back to Live, or to GameOver at the end
 * of scene 8, and Draw reads the same fields to choose which sheets to draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;


namespace BrameVel
{
    /// <summary>
    /// All eight scenes share the fields below in one instance, so any field a setUp method does
    /// not assign keeps whatever the previous scene left in it.
    /// </summary>
    public class CutScenes
    {
        /// <summary>
        /// Supplies the content manager, sprite batch, viewport rectangle, sound volume and
        /// collision helper, and holds the gameState this class sets to leave a scene.
        /// </summary>
        Game1 Game;
        /// <summary>
        /// killCount picks the next zombie to test, the kill sheet and the gibs in scenes 7 and 8.
        /// animCounter gathers milliseconds until it passes animMax, then currentFrame moves on
        /// within 0 to frameCount - 1. updateTimer gathers milliseconds, and each full updateMax
        /// spent moves the actors one pixel. tmpInt is scratch space for swapping X positions.
        /// </summary>
        int killCount, currentScene, animCounter, animMax, currentFrame, updateTimer, updateMax, tmpInt;
        /// <summary>
        /// While a kill sheet plays it is the only sprite drawn at playerRect, because the victim
        /// zombie is not drawn separately. The matching gib textures are passed to Gibs once the
        /// cut animation ends.
        /// </summary>
        Texture2D playerSheet, pSawSheet, zombieSheet, damselSheet, kissSheet, killSheet, torso1GibA, torso1GibB;
        Texture2D killing2Sheet, torso2GibA, torso2GibB, decapSheet, decapWArmSheet, headGib, armGib, decapTorsoGib;
        Texture2D decapWArmGib, bloodGib, middleSheet,middleGib,middleGibBack;
        /// <summary>
        /// sourceRect is the one frame window used for every sheet, so each sheet is read as a row
        /// of frameCount frames of the zombie sheet's frame size.
        /// </summary>
        Rectangle playerRect, zombieRect, damselRect, sourceRect;
        /// <summary>
        /// Scene 4 uses indices 0 to 3, scene 7 uses 0 to 4, and scene 8 uses all ten.
        /// </summary>
        Rectangle[] zombieRects;
        /// <summary>
        /// Frames per sheet. It sets the width of sourceRect and the point where animater wraps
        /// back to frame 0.
        /// </summary>
        static int frameCount = 4;
        /// <summary>
        /// Within a scene, None goes with leftward travel and FlipHorizontally with rightward
        /// travel. In scene 1, for example, faceOne switches from None to FlipHorizontally when the
        /// actors turn around.
        /// </summary>
        SpriteEffects faceOne, faceTwo, faceThree;
        /// <summary>
        /// checkOne and checkTwo are phase flags whose meaning depends on the scene, such as turned
        /// around, cutting or kissing. soundOne and soundTwo make a one-shot sound fire only once
        /// per phase.
        /// </summary>
        bool checkOne, checkTwo, soundOne, soundTwo;
        /// <summary>
        /// Pieces spawned on cuts in scenes 6 to 8. They are updated and drawn only in those scenes
        /// and cleared when scenes 6 and 7 end.
        /// </summary>
        Gibs gibs;
        /// <summary>
        /// Drawn in scene 8 once killCount passes 6, at 10% of the viewport width and 60% of its
        /// height.
        /// </summary>
        String survivedString;
        Vector2 survivedDP;
        SoundEffect chainSawCutSound, chainSawIdleSound, chainSawStartSound, kissSound, zombieDiesSound, helpSound;
        SoundEffect footsteps, zombieMoan, donutEatSFX;
        /// <summary>
        /// These sounds are kept as instances so later code can check State and pause, resume or
        /// stop them. One-shot sounds are played straight from their SoundEffect with
        /// Game.soundVolume.
        /// </summary>
        SoundEffectInstance chainSawInstance, eatInstance, footStepsInstance;
        

        /// <summary>
        /// Loads every texture and sound up front so play can start any scene without loading. Tile
        /// sizes and Game.viewPortRect must already be set, because the rectangle sizes and the
        /// text position are computed only here.
        /// </summary>
        public CutScenes(Game1 game)
        {
            this.Game = game;
            // Every actor is 1.68 tiles wide and high. For example, a 32-pixel tile gives
            // (int)53.76 = 53 pixels.
            playerRect = new Rectangle(0, 0, (int)(Tile.Width * 1.68f), (int)(Tile.Height * 1.68f));
            zombieRect = new Rectangle(0, 0, (int)(Tile.Width * 1.68f), (int)(Tile.Height * 1.68f));
            damselRect = new Rectangle(0, 0, (int)(Tile.Width * 1.68f), (int)(Tile.Height * 1.68f));
            zombieRects = new Rectangle[10];
            for (int i = 0; i < zombieRects.Length; i++)
                zombieRects[i] = new Rectangle(0, 0, (int)(Tile.Width * 1.68f), (int)(Tile.Height * 1.68f));

            // The content paths use doubled slashes as written. All assets load here once and are
            // reused by every scene.
            killSheet = game.Content.Load<Texture2D>("deaths//sawTorso1Sheet");
            torso1GibA = game.Content.Load<Texture2D>("deaths//torso1");
            torso1GibB = game.Content.Load<Texture2D>("deaths//torso1back");

            playerSheet = game.Content.Load<Texture2D>("Guy//guyLeftSheet");
            pSawSheet = game.Content.Load<Texture2D>("Guy//sawLeftSheet");
            zombieSheet = game.Content.Load<Texture2D>("enemies//zombieLeftSheet");
            damselSheet = game.Content.Load<Texture2D>("bonus//damselLeftSheet");
            kissSheet = game.Content.Load<Texture2D>("Guy//rescuedSheet");
            killing2Sheet = game.Content.Load<Texture2D>("deaths//sawTorso2");
            torso2GibA = game.Content.Load<Texture2D>("deaths//torso2");
            torso2GibB = game.Content.Load<Texture2D>("deaths//torso2B");
            decapSheet = game.Content.Load<Texture2D>("deaths//sawDecap");
            decapWArmSheet = game.Content.Load<Texture2D>("deaths//sawDecapWarm");
            headGib = game.Content.Load<Texture2D>("deaths//headGib");
            armGib = game.Content.Load<Texture2D>("deaths//armGib");
            decapTorsoGib = game.Content.Load<Texture2D>("deaths//decapedGib");
            decapWArmGib = game.Content.Load<Texture2D>("deaths//decapWArmGib");
            middleSheet = game.Content.Load<Texture2D>("deaths//sawMiddle");
            middleGibBack = game.Content.Load<Texture2D>("deaths//middleGibBack");
            middleGib = game.Content.Load<Texture2D>("deaths//middleGib");
            bloodGib = game.Content.Load<Texture2D>("deaths//bloodGib");
            // The constructor loads these sounds through Game.Content while the textures above go
            // through the game parameter. Both name the same game object, because Game was
            // assigned from it on the first line.
            chainSawCutSound = Game.Content.Load<SoundEffect>("sounds//chainSawCut");
            chainSawIdleSound = Game.Content.Load<SoundEffect>("sounds//chainSawIdle");
            chainSawStartSound = Game.Content.Load<SoundEffect>("sounds//chainSawPull");
            kissSound = Game.Content.Load<SoundEffect>("sounds//kissSFX");
            zombieDiesSound = Game.Content.Load<SoundEffect>("sounds//zombieDying");
            helpSound = Game.Content.Load<SoundEffect>("sounds//helpMe1");
            footsteps = Game.Content.Load<SoundEffect>("sounds//footsteps3");//walking
            zombieMoan = Game.Content.Load<SoundEffect>("sounds//ZombieSpotsYou");
            donutEatSFX = Game.Content.Load<SoundEffect>("sounds//eatDonutSFX");
            // Instances are made once here. playchainSaw and playEat make a new instance only if
            // the stored one is null or disposed.
            eatInstance = donutEatSFX.CreateInstance();
            chainSawInstance = chainSawIdleSound.CreateInstance();
            footStepsInstance = footsteps.CreateInstance();


            // Each frame is a quarter of the zombie sheet's width, so a 256-pixel-wide sheet gives
            // 64-pixel frames at X 0, 64, 128 and 192.
            sourceRect = new Rectangle(0, 0, zombieSheet.Width / frameCount, zombieSheet.Height);
            // Walk cycles show each frame for just over 162 ms. Kill and kiss animations raise
            // this to 250.
            animMax = 162;
            animCounter = currentFrame = 0;
            // Three milliseconds of elapsed time for each one-pixel step. Some scenes set 4
            // (slower) or 2 (faster).
            updateMax = 3;
            updateTimer = 0;
            gibs = new Gibs(Game);

            // Computed once from the viewport size at construction. A later viewport change does
            // not move the text.
            survivedDP = new Vector2((int)(Game.viewPortRect.Width * 0.1f),(int)( Game.viewPortRect.Height * 0.6f));
            survivedString = "You survived the zombie apocalypse!\n  Great Job!  You Rock!";
        }

        /// <summary>
        /// Starts scene 1 to 8, and any other number returns straight to Live. The setUp methods do
        /// not reset animCounter, animMax, currentFrame or updateTimer, so a scene can begin with
        /// timing left by the last one, for example animMax 250 after the kiss in scene 2.
        /// </summary>
        public void play(int scene)
        {
            currentScene = scene;
            // Range check so the switch below, and the one in Update, never see a scene it cannot
            // handle.
            if(currentScene <= 0 || currentScene > 8)
            {
                Game.gameState = Game1.GameState.Live;
                return;
            }
            switch(currentScene)
            {
                case 1:
                    setUpSceneOne();
                    break;
                case 2:
                    setUpSceneTwo();
                    break;
                case 3:
                    setUpSceneThree();
                    break;
                case 4:
                    setUpSceneFour();
                    break;
                case 5:
                    setUpSceneFive();
                    break;
                case 6:
                    setUpSceneSix();
                    break;
                case 7:
                    setUpSceneSeven();
                    break;
                case 8:
                    setUpSceneEight();
                    break;
            }
            // Volume is applied to the stored instances on every play, so a change to
            // Game.soundVolume takes effect from the next scene.
            eatInstance.Volume = Game.soundVolume;
            chainSawInstance.Volume = Game.soundVolume;
            footStepsInstance.Volume = Game.soundVolume;
            // The state changes only after setup, so the first Update already sees the new
            // positions and flags.
            Game.gameState = Game1.GameState.cutScene;
        }
        //walk by
        private void setUpSceneOne()
        {
            // Player at 45% and zombie at 53% of the width, both at 48% of the height. Both walk
            // left, so the player is in front and the zombie follows.
            updateMax = 3;
            playerRect.X = (int)(Game.viewPortRect.Width * 0.45f);
            zombieRect.X = (int)(Game.viewPortRect.Width * 0.53f);
            playerRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            zombieRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            checkOne = false;
            // soundOne and soundTwo are cleared together so both one-shot sounds can fire again in
            // this run.
            faceOne = SpriteEffects.None;
            soundOne = soundTwo = false;
        }

        //walk with help
        private void setUpSceneTwo()
        {
            // Player at 85% facing left and damsel at 10% flipped to face right, so they walk
            // toward each other. Four milliseconds per pixel makes this slower than scene 1.
            updateMax = 4;
            playerRect.X = (int)(Game.viewPortRect.Width * 0.85f);
            damselRect.X = (int)(Game.viewPortRect.Width * 0.1f);
            playerRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            damselRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            checkOne = false;
            faceOne = SpriteEffects.None;
            faceTwo = SpriteEffects.FlipHorizontally;
            soundOne = soundTwo = false;
        }

        //walk by chainSaw
        private void setUpSceneThree()
        {
            // Same starting layout as scene 1. sceneThreeUpdate differs by not swapping the actors
            // when they turn.
            setUpSceneOne();
        }

        //Save More Zombies
        private void setUpSceneFour()
        {
            // Left to right the order is damsel (28%), player (33%) and zombies at 40%, 47%, 53%
            // and 64%. Walking left, the damsel leads and the four zombies follow.
            updateMax = 3;
            damselRect.X = (int)(Game.viewPortRect.Width * 0.28f);
            playerRect.X = (int)(Game.viewPortRect.Width * 0.33f);
            zombieRects[0].X = (int)(Game.viewPortRect.Width * 0.4f);
            zombieRects[1].X = (int)(Game.viewPortRect.Width * 0.47f);
            zombieRects[2].X = (int)(Game.viewPortRect.Width * 0.53f);
            zombieRects[3].X = (int)(Game.viewPortRect.Width * 0.64f);

            playerRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            // Every actor shares the player's Y, so only X changes during the scene.
            damselRect.Y = playerRect.Y;
            zombieRects[0].Y = playerRect.Y;
            zombieRects[1].Y = playerRect.Y;
            zombieRects[2].Y = playerRect.Y;
            zombieRects[3].Y = playerRect.Y;
            checkOne = false;
            faceOne = SpriteEffects.None;
            soundOne = soundTwo = false;
        }

        //Walk by donut
        private void setUpSceneFive()
        {
            // Same layout as scene 1, but Draw puts the donut texture in playerRect and the player
            // sheet in zombieRect.
            setUpSceneOne();
        }

        //walk by chainSaw dies
        private void setUpSceneSix()
        {
            // Player at 30% faces right and zombie at 53% faces left, so they close in on each
            // other. sceneSixUpdate does not read soundOne or soundTwo, so they are not reset
            // here.
            updateMax = 4;
            playerRect.X = (int)(Game.viewPortRect.Width * 0.3f);
            zombieRect.X = (int)(Game.viewPortRect.Width * 0.53f);

            playerRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            zombieRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            checkOne = false;
            checkTwo = false;
            faceOne = SpriteEffects.FlipHorizontally;
            faceTwo = SpriteEffects.None;
        }

        //walk by ChainSaw horde
        private void setUpSceneSeven()
        {
            // Player at 10% facing right and five zombies from 48% to 82% facing left. killCount
            // is reset so the first zombie tested is index 0.
            updateMax = 4;
            playerRect.X = (int)(Game.viewPortRect.Width * 0.1f);
            zombieRects[0].X = (int)(Game.viewPortRect.Width * 0.48f);
            zombieRects[1].X = (int)(Game.viewPortRect.Width * 0.60f);
            zombieRects[2].X = (int)(Game.viewPortRect.Width * 0.67f);
            zombieRects[3].X = (int)(Game.viewPortRect.Width * 0.75f);
            zombieRects[4].X = (int)(Game.viewPortRect.Width * 0.82f);
            
            playerRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            zombieRects[0].Y = playerRect.Y;
            zombieRects[1].Y = playerRect.Y;
            zombieRects[2].Y = playerRect.Y;
            zombieRects[3].Y = playerRect.Y;
            zombieRects[4].Y = playerRect.Y;
            checkOne = false;
            checkTwo = false;
            killCount = 0;
            faceOne = SpriteEffects.FlipHorizontally;
            faceTwo = SpriteEffects.None;
            soundOne = false;
        }

        /// <summary>
        /// Zombies alternate sides of the player at 40%. Even indices start to the right (46%, 52%,
        /// 58%, 65%, 74%) and odd ones to the left (35%, 25%, 17%, 11%, 6%), each pair one step
        /// farther out. The player meets them in index order by turning after each cut. The damsel
        /// starts at the right edge.
        /// </summary>
        private void setUpSceneEight()
        {
            updateMax = 4;
            playerRect.X = (int)(Game.viewPortRect.Width * 0.4f);
            zombieRects[0].X = (int)(Game.viewPortRect.Width * 0.46f);
            zombieRects[1].X = (int)(Game.viewPortRect.Width * 0.35f);
            zombieRects[2].X = (int)(Game.viewPortRect.Width * 0.52f);
            zombieRects[3].X = (int)(Game.viewPortRect.Width * 0.25f);
            zombieRects[4].X = (int)(Game.viewPortRect.Width * 0.58f);
            zombieRects[5].X = (int)(Game.viewPortRect.Width * 0.17f);
            zombieRects[6].X = (int)(Game.viewPortRect.Width * 0.65f);
            zombieRects[7].X = (int)(Game.viewPortRect.Width * 0.11f);
            zombieRects[8].X = (int)(Game.viewPortRect.Width * 0.74f);
            zombieRects[9].X = (int)(Game.viewPortRect.Width * 0.06f);
            damselRect.X = (int)(Game.viewPortRect.Width * 1f);

            playerRect.Y = (int)(Game.viewPortRect.Height * 0.48f);
            zombieRects[0].Y = playerRect.Y;
            zombieRects[1].Y = playerRect.Y;
            zombieRects[2].Y = playerRect.Y;
            zombieRects[3].Y = playerRect.Y;
            zombieRects[4].Y = playerRect.Y;
            zombieRects[5].Y = playerRect.Y;
            zombieRects[6].Y = playerRect.Y;
            zombieRects[7].Y = playerRect.Y;
            zombieRects[8].Y = playerRect.Y;
            zombieRects[9].Y = playerRect.Y;
            damselRect.Y = playerRect.Y;
            checkOne = false;
            checkTwo = false;
            killCount = 0;
            faceOne = SpriteEffects.FlipHorizontally;
            faceTwo = SpriteEffects.None;
            // Odd-indexed zombies start left of the player and walk right, so they get the flipped
            // facing.
            faceThree = SpriteEffects.FlipHorizontally;
        }

        /// <summary>
        /// animater calls this when a kill animation in scene 7 or 8 finishes its last frame. It
        /// clears checkOne so walking resumes, restores 162 ms frames, and sets 3 ms per pixel,
        /// which is faster than the 4 set up for both scenes. It then throws the gibs for the kill
        /// just shown from playerRect, where the kill sheet was drawn. The pieces repeat every five
        /// kills, so killCount 1 and 6 both use the torso1 pair.
        /// </summary>
        private void sceneSevenAnimer()
        {
            checkOne = false;
            animMax = 162;
            animCounter = currentFrame = 0;
            updateMax = 3;
            updateTimer = 0;
            switch (killCount)
            {
                case 1:
                    gibs.startGib(this.playerRect, this.torso1GibA, faceOne);
                    gibs.startGib(this.playerRect, this.torso1GibB, faceOne);
                    break;
                case 2:
                    gibs.startGib(this.playerRect, this.torso2GibA, faceOne);
                    gibs.startGib(this.playerRect, this.torso2GibB, faceOne);
                    break;
                case 3:
                    gibs.startGib(this.playerRect, this.headGib, faceOne);
                    gibs.startGib(this.playerRect, this.decapTorsoGib, faceOne);
                    break;
                // A decapitation with an arm throws three pieces. Every other kill throws two.
                case 4:
                    gibs.startGib(this.playerRect, this.headGib, faceOne);
                    gibs.startGib(this.playerRect, this.decapWArmGib, faceOne);
                    gibs.startGib(this.playerRect, this.armGib, faceOne);
                    break;
                case 5:
                    gibs.startGib(this.playerRect, this.middleGib,faceOne);
                    gibs.startGib(this.playerRect, middleGibBack, faceOne);
                    break;
                case 6:
                    gibs.startGib(this.playerRect, this.torso1GibA, faceOne);
                    gibs.startGib(this.playerRect, this.torso1GibB, faceOne);
                    break;
                case 7:
                    gibs.startGib(this.playerRect, this.torso2GibA, faceOne);
                    gibs.startGib(this.playerRect, this.torso2GibB, faceOne);
                    break;
                case 8:
                    gibs.startGib(this.playerRect, this.headGib, faceOne);
                    gibs.startGib(this.playerRect, this.decapTorsoGib, faceOne);
                    break;
                case 9:
                    gibs.startGib(this.playerRect, this.headGib, faceOne);
                    gibs.startGib(this.playerRect, this.decapWArmGib, faceOne);
                    gibs.startGib(this.playerRect, this.armGib, faceOne);
                    break;
                case 10:
                    gibs.startGib(this.playerRect, this.middleGib, faceOne);
                    gibs.startGib(this.playerRect, middleGibBack, faceOne);
                    break;
            }

        }

        /// <summary>
        /// Moves to the next frame once animCounter passes animMax. Time left over is dropped
        /// rather than carried: with animMax 162 and 16 ms updates, the counter reaches 160 after
        /// ten updates and 176 after eleven, so each frame lasts eleven updates.
        /// </summary>
        private void animater(int mili)
        {
            animCounter += mili;

            if (animCounter > animMax)
            {
                // While a cut plays in scenes 6 to 8 (checkOne set, checkTwo not), each frame step
                // sprays one blood gib per millisecond of the current update. A 16 ms update gives
                // 16 gibs.
                if((currentScene == 6 || currentScene == 7 || currentScene == 8) && checkOne && !checkTwo)
                {
                    for (int i = 0; i < mili; i++)
                        gibs.startGib(this.playerRect, this.bloodGib, faceOne);

                }
                animCounter = 0;

                currentFrame++;

                // A full loop of frameCount frames has played. End-of-animation events fire only
                // here, so a kiss or a cut lasts at least four frames, about a second at 250 ms.
                if (currentFrame >= frameCount)
                {
                    currentFrame = 0;
                    if (checkOne)
                    {
                        // In scene 2 the kiss has run one loop, which ends the scene.
                        if (currentScene == 2)
                            Game.gameState = Game1.GameState.Live;
                        // In scene 6 the cut has finished. checkTwo starts the walk-off and the
                        // torso pieces fly from the zombie's rectangle. checkOne stays set, so
                        // sceneSixUpdate skips the approach branch from now on.
                        if (currentScene == 6 && !checkTwo)
                        {
                            checkTwo = true;
                            animMax = 162;
                            animCounter = currentFrame = 0;
                            updateMax = 3;
                            updateTimer = 0;
                            gibs.startGib(this.zombieRect, this.torso1GibA, faceOne);
                            gibs.startGib(this.zombieRect, this.torso1GibB, faceOne);
                        }
                        if(currentScene == 7 || currentScene == 8)
                        {
                            sceneSevenAnimer();
                        }
                    }
                    // This test sits outside the checkOne block because the scene 8 kiss sets only
                    // checkTwo. It ends the game after one kiss loop.
                    if (currentScene == 8 && checkTwo)
                    {
                        Game.gameState = Game1.GameState.GameOver;
                    }
                }
                // Moves the window to the current frame, for example frame 2 at 64 pixels wide
                // gives X = 128. Code that resets currentFrame elsewhere also sets sourceRect.X to
                // 0 itself.
                sourceRect.X = sourceRect.Width * currentFrame;
            }
        }

        /// <summary>
        /// Called on every update or step, but it only starts the sound once the previous play has
        /// ended, so footsteps repeat without overlapping.
        /// </summary>
        private void playFootSteps()
        {
            if (footStepsInstance.State != SoundState.Playing)
                footStepsInstance.Play();
        }

        /// <summary>
        /// Makes a new instance if needed, restarts a stopped one, and resumes one paused by a cut
        /// from where it stopped. An instance that is already playing is left alone.
        /// </summary>
        private void playchainSaw()
        {
            if (chainSawInstance == null || chainSawInstance.IsDisposed)
            {
                chainSawInstance = chainSawIdleSound.CreateInstance();
                chainSawInstance.Play();
                return;
            }
            if (chainSawInstance.State == SoundState.Stopped)
            {
                chainSawInstance.Play();
                return;
            }
            if (chainSawInstance.State == SoundState.Paused)
                chainSawInstance.Resume();
        }

        /// <summary>
        /// Same pattern for the eating sound, with the volume reapplied on each start. An instance
        /// that is playing or paused is left as it is.
        /// </summary>
        private void playEat()
        {
            if (eatInstance == null || eatInstance.IsDisposed)
            {
                eatInstance = donutEatSFX.CreateInstance();
                eatInstance.Volume = Game.soundVolume;
                eatInstance.Play();
                return;
            }
            if (eatInstance.State == SoundState.Stopped)
            {
                eatInstance.Volume = Game.soundVolume;
                eatInstance.Play();
            }
        }



        /// <summary>
        /// Each pass of the loop spends updateMax ms for one pixel. With updateMax 3 and a 16 ms
        /// update, it runs five times (16, 13, 10, 7, 4) and carries 1 ms into the next call.
        /// </summary>
        private void sceneOneUpdate(int mili)
        {
            updateTimer += mili;
            playFootSteps();
            while (updateTimer > updateMax)
            {
                updateTimer -= updateMax;
                if (!checkOne)
                {
                    playerRect.X--;
                    zombieRect.X--;
                    // The moan plays once when the zombie passes a third of the way from the left
                    // edge.
                    if (!soundOne && zombieRect.X < (Game.viewPortRect.Width / 3))
                    {
                        soundOne = true;
                        zombieMoan.Play(Game.soundVolume, 0, 0);
                    }
                    // Once the zombie is fully off the left edge, swapping the X positions puts
                    // the player ahead again for the walk back right. Flipping faceOne turns both
                    // sprites, because Draw uses faceOne for both in scene 1.
                    if (zombieRect.X <= -zombieRect.Width)
                    {
                        checkOne = true;
                        faceOne = SpriteEffects.FlipHorizontally;
                        tmpInt = zombieRect.X;
                        zombieRect.X = playerRect.X;
                        playerRect.X = tmpInt;
                    }
                }
                else
                {
                    playerRect.X++;
                    zombieRect.X++;
                    // The dying sound plays at 10% of the width. Clearing soundOne lets the moan
                    // fire a second time at half width.
                    if(!soundTwo && zombieRect.X > Game.viewPortRect.Width/10)
                    {
                        soundTwo = true;
                        zombieDiesSound.Play(Game.soundVolume, 0, 0);
                        soundOne = false;
                    }
                    if (!soundOne && zombieRect.X > Game.viewPortRect.Width / 2)
                    {
                        soundOne = true;
                        zombieMoan.Play(Game.soundVolume, 0, 0);
                    }
                    // Ends the scene once the player's left edge reaches the right edge of the
                    // viewport.
                    if (playerRect.X >= Game.viewPortRect.Width)
                    {
                        Game.gameState = Game1.GameState.Live;
                    }
                }
            }
        }

        /// <summary>
        /// The help call plays on the first step. The two walk together until
        /// Game.gridFunc.smallCollisionCheck returns true for their rectangles. The kiss then
        /// starts from frame 0 at 250 ms per frame, and animater ends the scene after one loop.
        /// After that the loop only drains updateTimer.
        /// </summary>
        private void sceneTwoUpdate(int mili)
        {
            updateTimer += mili;
            while (updateTimer > updateMax)
            {
                updateTimer -= updateMax;
                if (!soundOne)
                {
                    soundOne = true;
                    helpSound.Play(Game.soundVolume, 0, 0);
                }
                if (!checkOne)
                {
                    playFootSteps();
                    playerRect.X--;
                    damselRect.X++;
                    if (Game.gridFunc.smallCollisionCheck(damselRect, playerRect))
                    {
                        kissSound.Play(Game.soundVolume, 0, 0);
                        checkOne = true;
                        animCounter = 0;
                        animMax = 250;
                        currentFrame = 0;
                        sourceRect.X = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Shared by scenes 3 and 5, with currentScene checks for the parts only scene 3 has. The
        /// opening moan fires once, and only in scene 3.
        /// </summary>
        private void sceneThreeUpdate(int mili)
        {
            updateTimer += mili;
            playFootSteps();
            if(!soundTwo)
            {
                soundTwo = true;
                if(currentScene == 3)
                    zombieMoan.Play(Game.soundVolume,0,0);
            }
            while (updateTimer > updateMax)
            {
                updateTimer -= updateMax;
                if (!checkOne)
                {
                    playerRect.X--;
                    zombieRect.X--;
                    // The turn keeps positions without swapping. zombieRect, which is to the
                    // right, leads the walk back, and playerRect follows. updateMax 2 speeds this
                    // up: a 16 ms update now gives seven steps.
                    if (zombieRect.X <= -zombieRect.Width)
                    {
                        if (currentScene == 3)
                        {
                            zombieDiesSound.Play(Game.soundVolume, 0, 0);
                            chainSawStartSound.Play(Game.soundVolume, 0, 0);
                        }
                        updateMax = 2;
                        checkOne = true;
                        faceOne = SpriteEffects.FlipHorizontally;      
                    }
                }
                else
                {
                    // The chainsaw or eating loop is re-triggered on every step. The helpers
                    // restart it only when it is not already playing.
                    if (currentScene == 3)
                        playchainSaw();
                    else
                        playEat();
                    playerRect.X++;
                    zombieRect.X++;
                    if (currentScene == 3 && !soundOne && zombieRect.X > (Game.viewPortRect.Width / 2))
                    {
                        soundOne = true;
                        zombieMoan.Play(Game.soundVolume, 0, 0);
                    }
                    // Ends the scene once the leading zombieRect reaches the right edge. Both
                    // instances are stopped, whichever one was playing.
                    if (zombieRect.X >= Game.viewPortRect.Width)
                    {
                        chainSawInstance.Stop();
                        eatInstance.Stop();
                        Game.gameState = Game1.GameState.Live;
                    }
                }
            }
        }

        /// <summary>
        /// Footsteps are tried on every movement step, not once per update. playFootSteps makes
        /// extra calls harmless.
        /// </summary>
        private void sceneFourUpdate(int mili)
        {
            updateTimer += mili;
            while (updateTimer > updateMax)
            {
                updateTimer -= updateMax;
                playFootSteps();
                if (!checkOne)
                {
                    damselRect.X--;
                    playerRect.X--;
                    zombieRects[0].X--;
                    zombieRects[1].X--;
                    zombieRects[2].X--;
                    zombieRects[3].X--;
                    // Two moans as the first zombie passes a third and then a tenth of the width.
                    if (!soundTwo && zombieRects[0].X <  (Game.viewPortRect.Width / 3)){
                        soundTwo = true;
                        zombieMoan.Play(Game.soundVolume, 0, 0);
                    }
                    if (!soundOne && zombieRects[0].X < Game.viewPortRect.Width / 10)
                    {
                        soundOne = true;
                        zombieMoan.Play(Game.soundVolume, 0, 0);
                    }
                    // Waits until the rightmost zombie, index 3, is fully off screen.
                    // zombieRect.Width works here because every actor rectangle was built the same
                    // size.
                    if (zombieRects[3].X <= -zombieRect.Width)
                    {
                        updateMax = 2;
                        checkOne = true;
                        faceOne = SpriteEffects.FlipHorizontally;
                        // Swapping zombie 3 with the damsel and zombie 2 with the player puts the
                        // damsel and then the player in front of all four zombies for the walk
                        // back right.
                        tmpInt = zombieRects[3].X;
                        zombieRects[3].X = damselRect.X;
                        damselRect.X = tmpInt;
                        tmpInt = zombieRects[2].X;
                        zombieRects[2].X = playerRect.X;
                        playerRect.X = tmpInt;
                        helpSound.Play(Game.soundVolume, 0, 0);
                        // Both flags are cleared so the dying sound and the moan of the return leg
                        // can fire.
                        soundOne = soundTwo = false;
                    }
                }
                else
                {
                    damselRect.X++;
                    playerRect.X++;
                    zombieRects[0].X++;
                    zombieRects[1].X++;
                    zombieRects[2].X++;
                    zombieRects[3].X++;
                    // The dying sound plays when the first zombie's left edge comes back past X =
                    // 0.
                    if (!soundOne && zombieRects[0].X > 0)
                    {
                        soundOne = true;
                        zombieDiesSound.Play(Game.soundVolume, 0, 0);
                    }
                    if (!soundTwo && zombieRects[0].X > Game.viewPortRect.Width / 2)
                    {
                        soundTwo = true;
                        zombieMoan.Play(Game.soundVolume, 0, 0);
                    }
                    if (playerRect.X >= Game.viewPortRect.Width)
                    {
                        Game.gameState = Game1.GameState.Live;
                    }
                }
            }
        }

        /// <summary>
        /// Scene 5 runs the scene 3 logic. Its currentScene checks pick the eating sound and skip
        /// the scene 3 sounds.
        /// </summary>
        private void sceneFiveUpdate(int mili)
        {
            sceneThreeUpdate(mili);
        }

        /// <summary>
        /// Three phases. In the approach (checkOne false) the actors close in. In the cut (checkOne
        /// set, checkTwo not) nothing moves while animater plays the kill sheet and sprays blood.
        /// In the walk-off (checkTwo set) the player leaves to the right.
        /// </summary>
        private void sceneSixUpdate(int mili)
        {
            updateTimer += mili;
            while (updateTimer > updateMax)
            {
                updateTimer -= updateMax;
                if (!checkOne)
                {
                    playchainSaw();
                    playerRect.X++;
                    zombieRect.X--;
                    if(Game.gridFunc.smallCollisionCheck(zombieRect,playerRect))
                    {
                         // Pushes the player right by a sixth of its width, for example 8 pixels
                         // for a 53-pixel rectangle, before the kill sheet is drawn there.
                         playerRect.X += playerRect.Width /6;
                         chainSawCutSound.Play(Game.soundVolume, 0, 0);
                         zombieDiesSound.Play(Game.soundVolume, 0, 0);
                         // The idle loop is paused for the cut. playchainSaw resumes it once the
                         // walk-off starts.
                         chainSawInstance.Pause();
                         checkOne = true;
                         animCounter = 0;
                         animMax = 250;
                         currentFrame = 0;
                         sourceRect.X = 0;
                    }
                }
                if(checkTwo)
                {
                    playchainSaw();
                    playerRect.X++;
                    // Ends the scene once the player is past the right edge. The gibs are cleared
                    // so none remain for the next scene.
                    if(playerRect.X > Game.viewPortRect.Width)
                    {
                        gibs.clear();
                        Game.gameState = Game1.GameState.Live;
                    }
                }
            }
        }

        /// <summary>
        /// Only the zombie at index killCount is tested, so cuts happen in order 0 to 4 and
        /// killCount stops at 5. After each cut, animater calls sceneSevenAnimer to clear checkOne,
        /// and walking resumes.
        /// </summary>
        private void sceneSevenUpdate(int mili)
        {
            updateTimer += mili;
            while (updateTimer > updateMax)
            {
                updateTimer -= updateMax;
                // The chainsaw start sound plays once, on the first step of the scene.
                if(!soundOne)
                {
                    soundOne = true;
                    chainSawStartSound.Play(Game.soundVolume, 0, 0);
                }
                if (!checkOne)
                {
                    playchainSaw();
                    playerRect.X++;
                    zombieRects[0].X--;
                    zombieRects[1].X--;
                    zombieRects[2].X--;
                    zombieRects[3].X--;
                    zombieRects[4].X--;
                    // Each killCount value tests only its own zombie. A collision with any other
                    // zombie is ignored.
                    if ((    (killCount == 0 && Game.gridFunc.smallCollisionCheck(zombieRects[0], playerRect)) ||
                            (killCount == 1 && Game.gridFunc.smallCollisionCheck(zombieRects[1], playerRect)) ||
                            (killCount == 2 && Game.gridFunc.smallCollisionCheck(zombieRects[2], playerRect)) ||
                            (killCount == 3 && Game.gridFunc.smallCollisionCheck(zombieRects[3], playerRect)) ||
                            (killCount == 4 && Game.gridFunc.smallCollisionCheck(zombieRects[4], playerRect))))
                    {
                        killCount++;
                        playerRect.X += playerRect.Width / 6;
                        chainSawCutSound.Play(Game.soundVolume, 0, 0);
                        zombieDiesSound.Play(Game.soundVolume, 0, 0);
                        chainSawInstance.Pause();
                        checkOne = true;
                        animCounter = 0;
                        animMax = 250;
                        currentFrame = 0;
                        sourceRect.X = 0;
                    }
                    // This exit is checked only while walking, so a cut in progress always
                    // finishes first.
                    if(playerRect.X > Game.viewPortRect.Width)
                    {
                        gibs.clear();
                        Game.gameState = Game1.GameState.Live;
                    }
                }
            }
        }

        /// <summary>
        /// Movement runs only while no cut (checkOne) or kiss (checkTwo) is playing. The player
        /// walks right after an even number of cuts and left after an odd number, turning to face
        /// the next zombie by index.
        /// </summary>
        private void sceneEightUpdate(int mili)
        {
            updateTimer += mili;
            while (updateTimer > updateMax)
            {
                updateTimer -= updateMax;
                if (!checkOne && !checkTwo)
                {
                    // The chainsaw loop stops after the tenth cut. The last cut paused it and
                    // nothing resumes it afterwards.
                    if (killCount < 10)
                        playchainSaw();
                    if(killCount % 2 == 0)
                    {
                        playerRect.X++;
                        faceOne = SpriteEffects.FlipHorizontally;
                    }
                    else
                    {
                        playerRect.X--;
                        faceOne = SpriteEffects.None;
                    }
                    // Even-indexed zombies walk left and odd ones walk right, so each closes in on
                    // the player from its own side.
                    zombieRects[0].X--;
                    zombieRects[1].X++;
                    zombieRects[2].X--;
                    zombieRects[3].X++;
                    zombieRects[4].X--;
                    zombieRects[5].X++;                   
                    zombieRects[6].X--;
                    zombieRects[7].X++;
                    zombieRects[8].X--;
                    zombieRects[9].X++;
                    // The damsel walks in from the right edge only after the seventh cut. This
                    // matches when Draw starts showing her and the survival text.
                    if (killCount > 6)
                    {
                        damselRect.X--;
                    }

                       // As in scene 7, only zombie killCount can be cut next. Kills here do not
                       // push the player forward.
                       if(    (killCount == 0 && Game.gridFunc.smallCollisionCheck(zombieRects[0], playerRect)) ||
                            (killCount == 1 && Game.gridFunc.smallCollisionCheck(zombieRects[1], playerRect)) ||
                            (killCount == 2 && Game.gridFunc.smallCollisionCheck(zombieRects[2], playerRect)) ||
                            (killCount == 3 && Game.gridFunc.smallCollisionCheck(zombieRects[3], playerRect)) ||
                            (killCount == 4 && Game.gridFunc.smallCollisionCheck(zombieRects[4], playerRect)) ||
                            (killCount == 5 && Game.gridFunc.smallCollisionCheck(zombieRects[5], playerRect)) ||
                            (killCount == 6 && Game.gridFunc.smallCollisionCheck(zombieRects[6], playerRect)) ||
                            (killCount == 7 && Game.gridFunc.smallCollisionCheck(zombieRects[7], playerRect)) ||
                            (killCount == 8 && Game.gridFunc.smallCollisionCheck(zombieRects[8], playerRect)) ||
                            (killCount == 9 && Game.gridFunc.smallCollisionCheck(zombieRects[9], playerRect)))
                    {
                        killCount++;
                        chainSawCutSound.Play(Game.soundVolume, 0, 0);
                        zombieDiesSound.Play(Game.soundVolume, 0, 0);
                        chainSawInstance.Pause();
                        checkOne = true;
                        animCounter = 0;
                        animMax = 250;
                        currentFrame = 0;
                        sourceRect.X = 0;
                    }
                    // Touching the damsel sets checkTwo, which stops all movement. animater then
                    // plays one kiss loop and sets GameOver.
                    if(Game.gridFunc.smallCollisionCheck(playerRect, damselRect))
                    {
                        kissSound.Play(Game.soundVolume, 0, 0);
                        checkTwo = true;
                        animCounter = 0;
                        animMax = 250;
                        currentFrame = 0;
                        sourceRect.X = 0;
                    }
                }
            }
        }

        /// <summary>
        /// animater runs before the scene update, so events set when a loop ends are seen on the
        /// same frame. Milliseconds is the millisecond part (0 to 999) of the elapsed TimeSpan, so
        /// a 1.2-second frame counts as 200 ms.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            animater(gameTime.ElapsedGameTime.Milliseconds);
            switch (currentScene)
            {
                case 1:
                    sceneOneUpdate(gameTime.ElapsedGameTime.Milliseconds);
                    break;
                case 2:
                    sceneTwoUpdate(gameTime.ElapsedGameTime.Milliseconds);
                    break;
                case 3:
                    sceneThreeUpdate(gameTime.ElapsedGameTime.Milliseconds);
                    break;
                case 4:
                    sceneFourUpdate(gameTime.ElapsedGameTime.Milliseconds);
                    break;
                case 5:
                    sceneFiveUpdate(gameTime.ElapsedGameTime.Milliseconds);
                    break;
                case 6:
                    sceneSixUpdate(gameTime.ElapsedGameTime.Milliseconds);
                    // Gibs move only in scenes 6 to 8, the ones that spawn them.
                    gibs.update(gameTime);
                    break;
                case 7:
                    sceneSevenUpdate(gameTime.ElapsedGameTime.Milliseconds);
                    gibs.update(gameTime);
                    break;
                case 8:
                    sceneEightUpdate(gameTime.ElapsedGameTime.Milliseconds);
                    gibs.update(gameTime);
                    break;
                // Any scene number outside 1 to 8 hands control back to the live game.
                default:
                    Game.gameState = Game1.GameState.Live;
                    break;
            }
        }

        /// <summary>
        /// During a cut, the kill sheet chosen by killCount replaces both the player and its
        /// victim. Otherwise the player with the chainsaw is drawn.
        /// </summary>
        private void drawSeven()
        {
            if (checkOne)
            {
                switch (killCount)
                {
                    case 1:
                        Game.spriteBatch.Draw(killSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                        break;
                    case 2:
                        Game.spriteBatch.Draw(killing2Sheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                        break;
                    case 3:
                        Game.spriteBatch.Draw(decapSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                        break;
                    case 4:
                        Game.spriteBatch.Draw(decapWArmSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                        break;
                    case 5:
                        Game.spriteBatch.Draw(middleSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                        break;
                }
            }
            else
                Game.spriteBatch.Draw(pSawSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);

            // Zombie i is drawn while killCount <= i, meaning until it has been cut. killCount ==
            // 0 is the same test for index 0.
            if (killCount == 0)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[0], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 1)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[1], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 2)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[2], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 3)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[3], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 4)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[4], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            // Gibs are drawn last, after the actors.
            gibs.Draw();
        }

        /// <summary>
        /// The kiss takes precedence over everything else. Kill sheets repeat every five cuts, and
        /// after the tenth cut the player is drawn without the chainsaw.
        /// </summary>
        private void drawEight()
        {
            if (checkTwo)
            {
                Game.spriteBatch.Draw(kissSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
            }
            else
            {
                if (checkOne)
                {
                    switch (killCount)
                    {
                        case 1:
                            Game.spriteBatch.Draw(killSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 2:
                            Game.spriteBatch.Draw(killing2Sheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 3:
                            Game.spriteBatch.Draw(decapSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 4:
                            Game.spriteBatch.Draw(decapWArmSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 5:
                            Game.spriteBatch.Draw(middleSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 6:
                            Game.spriteBatch.Draw(killSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 7:
                            Game.spriteBatch.Draw(killing2Sheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 8:
                            Game.spriteBatch.Draw(decapSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 9:
                            Game.spriteBatch.Draw(decapWArmSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                        case 10:
                            Game.spriteBatch.Draw(middleSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                            break;
                    }
                }
                else
                    if(killCount < 10)
                    Game.spriteBatch.Draw(pSawSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
                    else
                        Game.spriteBatch.Draw(playerSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                            faceOne, 0.7f);
            }
            // The damsel appears after the seventh cut and is hidden during the kiss, when the
            // kiss sheet at playerRect shows the pair.
            if(killCount>6 && !checkTwo)
                Game.spriteBatch.Draw(damselSheet, damselRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                              faceTwo, 0.6f);

            // Even-indexed zombies use faceTwo (None) and odd ones use faceThree (flipped),
            // matching the directions they move in sceneEightUpdate.
            if (killCount == 0)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[0], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 1)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[1], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceThree, 0.8f);
            if (killCount <= 2)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[2], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 3)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[3], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceThree, 0.8f);
            if (killCount <= 4)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[4], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 5)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[5], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceThree, 0.8f);
            if (killCount <= 6)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[6], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 7)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[7], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceThree, 0.8f);
            if (killCount <= 8)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[8], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceTwo, 0.8f);
            if (killCount <= 9)
                Game.spriteBatch.Draw(zombieSheet, zombieRects[9], sourceRect, Color.White, 0.0f, Vector2.Zero,
                  faceThree, 0.8f);

            gibs.Draw();

            // The survival message is shown once killCount passes 6.
            if (killCount > 6)
            {
                Game.spriteBatch.DrawString(Game.titleFont, survivedString,
                    survivedDP, Color.White, 0.0f, Vector2.Zero, 0.5f,SpriteEffects.None, 0.9f);
            }
        }

        /// <summary>
        /// Fills the viewport black by tinting whiteTexture with Color.Black at depth 0.1, then
        /// draws the current scene. Calls go straight to Game.spriteBatch, so they must come
        /// between the caller's Begin and End. The layer depths (0.1 background, 0.6 damsel, 0.7
        /// player, 0.8 zombies, 0.9 text) order sprites only under a depth-sorting SpriteSortMode.
        /// </summary>
        public void Draw()
        {
            Game.spriteBatch.Draw(Game.whiteTexture, Game.viewPortRect, null, Color.Black, 0.0f, Vector2.Zero,
                        SpriteEffects.None, 0.1f);
            switch (currentScene)
            {
                case 1:
                    // Player and zombie both use faceOne, so the turn in sceneOneUpdate flips
                    // both.
                    Game.spriteBatch.Draw(playerSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                    Game.spriteBatch.Draw(zombieSheet, zombieRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.8f);
                    break;
                case 2:
                    // Before the kiss both walkers are drawn. After it, the kiss sheet alone
                    // stands at playerRect.
                    if(!checkOne)
                    {
                        Game.spriteBatch.Draw(playerSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                        Game.spriteBatch.Draw(damselSheet, damselRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceTwo, 0.6f);
                    }
                    else
                    {
                        Game.spriteBatch.Draw(kissSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                         faceOne, 0.7f);
                    }
                    break;
                case 3:
                    // The player gets the chainsaw sheet after the turn, when sceneThreeUpdate
                    // starts the chainsaw loop.
                    if (checkOne)
                        Game.spriteBatch.Draw(pSawSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                    else
                        Game.spriteBatch.Draw(playerSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                    Game.spriteBatch.Draw(zombieSheet, zombieRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.8f);
                    break;
                case 4:
                    Game.spriteBatch.Draw(playerSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                    Game.spriteBatch.Draw(damselSheet, damselRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.8f);
                    Game.spriteBatch.Draw(zombieSheet, zombieRects[0], sourceRect, Color.White, 0.0f, Vector2.Zero,
                   faceOne, 0.8f);
                    Game.spriteBatch.Draw(zombieSheet, zombieRects[1], sourceRect, Color.White, 0.0f, Vector2.Zero,
                   faceOne, 0.8f);
                    Game.spriteBatch.Draw(zombieSheet, zombieRects[2], sourceRect, Color.White, 0.0f, Vector2.Zero,
                   faceOne, 0.8f);
                    Game.spriteBatch.Draw(zombieSheet, zombieRects[3], sourceRect, Color.White, 0.0f, Vector2.Zero,
                   faceOne, 0.8f);
                    break;
                case 5:
                    // The donut stands in playerRect. It is drawn whole (null source) before the
                    // turn and cut with the shared sourceRect after it. The player sheet is drawn
                    // at zombieRect.
                    if (checkOne)
                        Game.spriteBatch.Draw(Game.live.donuts.plainDonutTexture, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                    else
                        Game.spriteBatch.Draw(Game.live.donuts.plainDonutTexture, playerRect, null, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                    Game.spriteBatch.Draw(playerSheet, zombieRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.8f);
                    break;
                // The walk-off shows the chainsaw player alone, the cut shows the kill sheet, and
                // the approach shows the player and the zombie. The zombie is not drawn once the
                // cut starts.
                case 6:
                    if (checkTwo)
                        Game.spriteBatch.Draw(pSawSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                    else
                    if (checkOne)
                    {
                        Game.spriteBatch.Draw(killSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);
                    }
                    else
                    {
                        Game.spriteBatch.Draw(pSawSheet, playerRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceOne, 0.7f);


                        Game.spriteBatch.Draw(zombieSheet, zombieRect, sourceRect, Color.White, 0.0f, Vector2.Zero,
                        faceTwo, 0.8f);
                    }
                    // Gibs are drawn in every phase of scene 6 so the pieces spawned at the cut
                    // stay visible.
                    gibs.Draw();
                    break;
                case 7:
                    this.drawSeven();
                    break;
                case 8:
                    this.drawEight();
                    break;

            }

        }
    }
}
