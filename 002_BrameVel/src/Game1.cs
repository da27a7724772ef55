/*
 * Game1 is the XNA game object, and it drives a screen-based state machine. The constructor
 * requests a 1280x720 back buffer. LoadContent loads the shared fonts, textures and button sound,
 * then builds one object per screen. Every screen except Scoreboard receives this Game1 so it can
 * reach the shared public fields. Each frame, Update shifts the gamepad state, runs music, the
 * controller menu and the sign-in check, then updates the one screen selected by gameState. Draw
 * renders that same screen inside a single open SpriteBatch, so a screen's draw method only queues
 * sprites into the batch Begin opened here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace BrameVel
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;
        /// <summary>
        /// Fixed seed 66, so the same random sequence repeats every run.
        /// </summary>
        public System.Random rand = new Random(66);
        public bool trialMode;
        public float soundVolume = 0.75f;

        /// <summary>
        /// Selects which screen object Update and Draw call. NewGameStoryText has no case in either
        /// switch: Update does nothing for it, and Draw shows the error screen.
        /// </summary>
        public enum GameState
        {
            Init,
            MainMenu,
            NewGameStoryText,
            Live,
            PauseMenu,
            ScoreScreen,
            GameOver,
            EndLevelCutScene,
            cutScene,
            soundOptions,
        };

        /// <summary>
        /// Starts as Init, the enum's first value, so the intro screen runs first.
        /// </summary>
        public GameState gameState;

        /// <summary>
        /// Update copies the last reading into previousGamePadState before taking a new one.
        /// Keeping both lets a fresh press be told apart from a held button.
        /// </summary>
        public GamePadState gamePadState, previousGamePadState;
        /// <summary>
        /// Defaults to PlayerIndex.One. It picks both the gamepad that is read and the profile that
        /// profileCheck looks up.
        /// </summary>
        public PlayerIndex controllingPlayer;

        /// <summary>
        /// Refreshed every frame by profileCheck once the game has left Init.
        /// </summary>
        public SignedInGamer gamer;

        /// <summary>
        /// Set once in LoadContent from player one's gamertag, and left null if no profile is
        /// signed in.
        /// </summary>
        public String playerName;
        /// <summary>
        /// SaveLoad's selector callback assigns this. PromptStorageDevice and profileCheck clear it
        /// to null.
        /// </summary>
        public StorageDevice device;
        public SaveLoad saveLoad;
        public int drawXmod;

        /// <summary>
        /// Covers the whole viewport. The error screen is stretched to it.
        /// </summary>
        public Rectangle viewPortRect;

        public SpriteFont defaultFont;
        public SpriteFont titleFont;

        public Texture2D gameErrorScreen;
        public Texture2D scoreBackGround;
        public Texture2D boxTexture;
        public Texture2D whiteTexture;
        public Texture2D whiteTransparentTexture;

        public SoundEffect buttonPress;

        //Music
        public Song barnBeat, cautiousPath, destination, heartOfTheSea, ironMan, jungleRun, midnightRide;

        public Intro intro;
        public MainMenu mainMenu;
        public Live live;
        public Paused paused;
        public gridFunctions gridFunc;
        public Scoreboard scoreScreen;
        public GameOver gameOver;
        public EndLevelCutScene endLevelCutScene;
        public CutScenes cutScenes;
        public MusicPlayer musicPlayer;
        public SoundOptions soundOptions;
        public ControllerMenu controllerMenu;

      

        /// <summary>
        /// The back buffer size set here takes effect when the graphics device is created. The
        /// gamer services component is what makes Gamer.SignedInGamers and Guide usable.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";

            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Read in LoadContent rather than the constructor because GraphicsDevice exists only
            // from this point.
            viewPortRect = new Rectangle(GraphicsDevice.Viewport.X, GraphicsDevice.Viewport.Y,
                             GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            drawXmod = 10;

            defaultFont = Content.Load<SpriteFont>("fonts\\default");
            titleFont = Content.Load<SpriteFont>("fonts\\TitleFont");
            gameErrorScreen = Content.Load<Texture2D>("misc\\gameStateErrorScreen");
            boxTexture = Content.Load<Texture2D>("misc\\boxTexture");
            whiteTexture = Content.Load<Texture2D>("misc\\white");
            scoreBackGround = Content.Load<Texture2D>("misc//scoreBackGround");
            buttonPress = Content.Load<SoundEffect>("sounds//buttonPress");

            // The local gamer hides the field of the same name, so only playerName is filled in
            // here.
            PlayerIndex playerIndex = 0;
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
            if (gamer != null)
            {
                playerName = gamer.Gamertag;
            }

            // Screens are created after the assets above have loaded.
            intro = new Intro(this);
            mainMenu = new MainMenu(this);
            live = new Live(this);
            paused = new Paused(this);
            saveLoad = new SaveLoad(this);
            gridFunc = new gridFunctions(this);
            // Scoreboard takes no Game1 here; it gets one on each update and draw call instead.
            // SaveLoad can replace this instance with one read from the scores file.
            scoreScreen = new Scoreboard();
            gameOver = new GameOver(this);
            endLevelCutScene = new EndLevelCutScene(this);
            cutScenes = new CutScenes(this);
            musicPlayer = new MusicPlayer(this);
            soundOptions = new SoundOptions(this);
            controllerMenu = new ControllerMenu(this);
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Skipped during Init, and on the main menu while firstRun is set. Otherwise, if the
        /// controlling player has no signed-in profile, it clears the main menu's flags and the
        /// storage device and returns to MainMenu. Example: a sign-out during Live makes gamer null
        /// on the next frame, so the state becomes MainMenu with firstRun true. Further checks then
        /// stay off until the main menu clears firstRun.
        /// </summary>
        private void profileCheck()
        {
            if (gameState != GameState.MainMenu || !this.mainMenu.firstRun)
            {
                if (gameState != GameState.Init)
                {
                    this.gamer = Gamer.SignedInGamers[this.controllingPlayer];
                    if (this.gamer == null)
                    {
                        this.mainMenu.firstRun = true;
                        this.mainMenu.secondRun = false;
                        this.mainMenu.deviceCheck = false;
                        this.mainMenu.deviceSelect = false;
                        device = null;
                        this.mainMenu.showStorageContainerNullMessage = false;
                        this.mainMenu.showProfilePurchaseMessage = false;
                        this.gameState = GameState.MainMenu;
                    }
                }
            }
        }

        /// <summary>
        /// The controller menu updates first, and only afterwards is controlDetect set from the
        /// pad's connection (Finish if connected, Start if not). As a result, each update sees the
        /// value from the previous frame.
        /// </summary>
        private void controllerCheck(GameTime gameTime)
        {
            this.controllerMenu.update(gameTime);

            if (GamePad.GetState(controllingPlayer).IsConnected)
            {
                this.controllerMenu.controlDetect = ControllerMenu.ControlDetect.Finish;
            }

            else
            {
                this.controllerMenu.controlDetect = ControllerMenu.ControlDetect.Start;
            }

        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // The shift happens before the new read so that both values come from consecutive
            // frames.
            previousGamePadState = gamePadState;
            gamePadState = GamePad.GetState(controllingPlayer);

            // Music and controller checks run whatever the current state is.
            this.musicPlayer.Update(gameTime);
            controllerCheck(gameTime);

            // Runs before the switch, so a sign-out sends the game to the main menu in this same
            // frame.
            profileCheck();

            switch (gameState)
            {
                case GameState.Init:
                    intro.update(gameTime);
                    break;

                case GameState.MainMenu:
                    mainMenu.update(gameTime);
                    break;

                case GameState.Live:
                    live.update(gameTime);
                    break;

                case GameState.PauseMenu:
                    paused.update(gameTime);
                    break;

                case GameState.ScoreScreen:
                    scoreScreen.update(gameTime, this);
                    break;

                case GameState.GameOver:
                    gameOver.update(gameTime);
                    break;

                case GameState.EndLevelCutScene:
                    endLevelCutScene.update(gameTime);
                    break;

                case GameState.cutScene:
                    cutScenes.Update(gameTime);
                    break;

                case GameState.soundOptions:

                    // This call passes 0 rather than gameTime.
                    soundOptions.Update(0);
                    break;

            }


            // Also updates the registered components, including the gamer services component.
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DarkRed);

            // With FrontToBack, sprites with a lower layer depth are drawn first and sit behind
            // those with a higher one.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

            // Any state without its own case, such as NewGameStoryText, falls through to the error
            // screen.
            switch (gameState)
            {
                case GameState.Init:
                    intro.draw();
                    break;
                case GameState.MainMenu:
                    mainMenu.draw();
                    break;
                case GameState.Live:
                    live.draw();
                    break;
                case GameState.PauseMenu:
                    paused.draw();
                    break;
                case GameState.ScoreScreen:
                    scoreScreen.draw(this);
                    break;
                case GameState.GameOver:
                    gameOver.draw();
                    break;
                case GameState.EndLevelCutScene:
                    endLevelCutScene.draw();
                    break;
                case GameState.cutScene:
                    cutScenes.Draw();
                    break;
                case GameState.soundOptions:

                    soundOptions.Draw();

                    break;
                default:
                    // A layer depth of 0.95 makes it sort after lower depths under FrontToBack, so
                    // it sits on top.
                    spriteBatch.Draw(gameErrorScreen, viewPortRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.95f);
                    break;
            }

            // All sprites queued by the screen are sorted and submitted here.
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
