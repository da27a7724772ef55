/*
 * Shows a sound options panel in which the gamepad selects either the effects volume or the music
 * volume and nudges it up or down. Each volume is drawn as a bar whose width follows its value.
 * The constructor derives every rectangle and text position from the viewport size and loads the
 * arrow texture, so Game.viewPortRect and Game.Content must be ready first. Update writes straight
 * to Game.soundVolume and MediaPlayer.Volume, and Draw reads them back on each call to size the
 * bars, so no volume is stored here. The mode passed to Update decides whether leaving returns to
 * the main menu or the pause menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
namespace BrameVel
{
	public class SoundOptions
	{
		Game1 Game;
		Vector2 modeTitleDP;
		Vector2 sfxDP;
		Vector2 musicDP;
		Vector2 uiDP;
		string modeTitleString;
		string sfxString;
		string musicString;
		string uiString;

		/// <summary>
		/// The Max rectangles are the full-volume bar extents; sfxBar and musicBar start as copies,
		/// and Draw changes only their Width.
		/// </summary>
		Rectangle sfxBarMax;
		Rectangle musicBarMax;
		Rectangle sfxBar;
		Rectangle musicBar;
		Rectangle outlineBox;
		Rectangle sfxLeftArrow;
		Rectangle sfxRightArrow;
		Rectangle musicLeftArrow;
		Rectangle musicRightArrow;
		enum selected { sfx, music };
		selected curSelected;
	
		Texture2D arrowTexture;
		public SoundOptions(Game1 game)
		{
			Game = game;
			curSelected = selected.sfx;
			outlineBox = new Rectangle(
				 (int)(Game.viewPortRect.Width * 0.25f),
				 (int)(Game.viewPortRect.Height * 0.25f),
				 (int)(Game.viewPortRect.Width * 0.5f),
				 (int)(Game.viewPortRect.Height * 0.5f));

			// Effects bar is 20% of viewport width starting at 40%; e.g. on 1280x720 it is 256x43
			// at (512, 324).
			sfxBarMax = new Rectangle(
				(int)(Game.viewPortRect.Width * 0.4f), (int)(Game.viewPortRect.Height * 0.45f),
				(int)(Game.viewPortRect.Width * 0.2f), (int)(Game.viewPortRect.Height * 0.06f));

			sfxBar = sfxBarMax;
			musicBarMax = new Rectangle(
				sfxBarMax.X,
				(int)(Game.viewPortRect.Height * 0.57f),
				sfxBarMax.Width, sfxBarMax.Height);

			musicBar = musicBarMax;
			sfxString = "SFX Volume";
			musicString = "Music Volume";
			modeTitleString = "Sound & Music Options";

			modeTitleDP = new Vector2(
				Game.viewPortRect.Width * 0.35f,
				Game.viewPortRect.Height * 0.30f);

			// Labels sit 3.5% of viewport height above their bars.
			sfxDP = new Vector2(
				Game.viewPortRect.Width * 0.45f,
				sfxBar.Y - Game.viewPortRect.Height * 0.035f);

			musicDP = new Vector2(
				Game.viewPortRect.Width * 0.45f,
				musicBar.Y - Game.viewPortRect.Height * 0.035f);

			// Arrow boxes are one eighth of the bar width, and subtracting that width puts the
			// left arrow just left of the bar; on a 256-wide bar that is 32 wide at X 480.
			sfxLeftArrow = new Rectangle(
				sfxBar.X, sfxBar.Y,
				sfxBarMax.Width/8, sfxBarMax.Height);
			sfxLeftArrow.X -= sfxLeftArrow.Width;

			// The right arrow starts at the bar's full-volume right edge, so it does not move as
			// the bar shrinks.
			sfxRightArrow = new Rectangle(
				sfxBarMax.X + sfxBarMax.Width, sfxLeftArrow.Y,
				sfxLeftArrow.Width, sfxLeftArrow.Height);

			// Music arrows reuse the effects arrows' X and size and change only Y.
			musicLeftArrow = new Rectangle(
				sfxLeftArrow.X, musicBarMax.Y,
				sfxLeftArrow.Width, sfxLeftArrow.Height);

			musicRightArrow = new Rectangle(
				musicBarMax.X + musicBarMax.Width, musicLeftArrow.Y, 
				musicLeftArrow.Width, musicLeftArrow.Height);

			arrowTexture = Game.Content.Load<Texture2D>("misc//arrowLeft");

			uiString = "press START to accept";
			uiDP = new Vector2(
				Game.viewPortRect.Width * 0.42f,
				Game.viewPortRect.Height * 0.68f);


		}
		public void Update(int mode)
		{
			// Start, B or Y closes the panel, each only on a released-to-pressed edge.
			if(Game.gamePadState.Buttons.Start == ButtonState.Pressed 
				&& Game.previousGamePadState.Buttons.Start == ButtonState.Released
				|| Game.gamePadState.Buttons.B == ButtonState.Pressed
				&& Game.previousGamePadState.Buttons.B == ButtonState.Released
				|| Game.gamePadState.Buttons.Y == ButtonState.Pressed 
				&& Game.previousGamePadState.Buttons.Y == ButtonState.Released)
			{
				// Mode 0 returns to the main menu; any other value returns to the pause menu and
				// clears its soundOpen flag.
				if(mode == 0)
					Game.gameState = Game1.GameState.MainMenu;
				else
				{
					Game.gameState = Game1.GameState.PauseMenu;
					Game.paused.soundOpen = false;
				}
					
			}
			// Tilting beyond 0.51 or pressing the D-pad up or down picks the row, and the choice
			// stays until the other direction is pushed.
			if (Game.gamePadState.ThumbSticks.Left.Y > 0.51f
					|| Game.gamePadState.DPad.Up == ButtonState.Pressed)
			{
				curSelected = selected.sfx;
			}
			else if (Game.gamePadState.ThumbSticks.Left.Y < -0.51f
					|| Game.gamePadState.DPad.Down == ButtonState.Pressed)
			{
				curSelected = selected.music;
			}
			switch(curSelected)
			{
				case selected.music:
					if (Game.gamePadState.ThumbSticks.Left.X > 0.51f
					|| Game.gamePadState.DPad.Right == ButtonState.Pressed)
					{
						// Volume moves 0.01 on every Update call while the input is held, not only
						// on a fresh press, so 100 held calls take it from 0 to full.
						MediaPlayer.Volume += 0.01f;
					}
					else if (Game.gamePadState.ThumbSticks.Left.X < -0.51f
						|| Game.gamePadState.DPad.Left == ButtonState.Pressed)
					{
						MediaPlayer.Volume -= 0.01f;
					}
					// Clamping keeps the value in 0 to 1 after a step past either end.
					MediaPlayer.Volume = MathHelper.Clamp(MediaPlayer.Volume, 0f, 1f);
					break;
				case selected.sfx:
					if(Game.gamePadState.ThumbSticks.Left.X > 0.51f
					|| Game.gamePadState.DPad.Right == ButtonState.Pressed)
					{
						Game.soundVolume += 0.01f;
					}
					else if (Game.gamePadState.ThumbSticks.Left.X < -0.51f
						|| Game.gamePadState.DPad.Left == ButtonState.Pressed)
					{
						Game.soundVolume -= 0.01f;
					}
					Game.soundVolume = MathHelper.Clamp((float)Game.soundVolume, 0f, 1f);
					break;
			}
		}

		public void Draw()
		{
			// Bar width is volume times full width; e.g. volume 0.5 on a 256-pixel bar gives 128,
			// truncated by the int cast.
			musicBar.Width = (int)(MediaPlayer.Volume * musicBarMax.Width);
			sfxBar.Width = (int)(Game.soundVolume * sfxBarMax.Width);
			Game.spriteBatch.Draw(
				Game.whiteTexture,
				outlineBox,
				null,
				Color.Black,
				0f,
				Vector2.Zero,
				SpriteEffects.None,
				.91f
				);
			// Drawn over the same rectangle as the black fill, at a depth just above it.
			Game.spriteBatch.Draw(
				Game.boxTexture,
				outlineBox,
				null,
				Color.White,
				0f,
				Vector2.Zero,
				SpriteEffects.None,
				.92f
				);
			Game.spriteBatch.Draw(
				Game.whiteTexture,
				sfxBar,
				null,
				Color.Red,
				0f,
				Vector2.Zero,
				SpriteEffects.None,
				.93f
				);
			
			Game.spriteBatch.Draw(
				Game.whiteTexture,
				musicBar,
				null,
				Color.Yellow,
				0f,
				Vector2.Zero,
				SpriteEffects.None,
				.93f
				);
		
			Game.spriteBatch.DrawString(
				Game.titleFont,
				modeTitleString,
				modeTitleDP,
				Color.White,
				0f,
				Vector2.Zero,
				.3f,
				SpriteEffects.None,
				.95f
				);
			Game.spriteBatch.DrawString(
				Game.titleFont,
				musicString,
				musicDP,
				Color.White,
				0f,
				Vector2.Zero,
				.18f,
				SpriteEffects.None,
				.95f
				);
			Game.spriteBatch.DrawString(
				Game.titleFont,
				sfxString,
				sfxDP,
				Color.White,
				0f,
				Vector2.Zero,
				.18f,
				SpriteEffects.None,
				.95f
				);
			Game.spriteBatch.DrawString(
				Game.titleFont,
				uiString,
				uiDP,
				Color.White,
				0f,
				Vector2.Zero,
				.18f,
				SpriteEffects.None,
				.95f
				);
			// Only the selected row shows arrows; the right arrow is the same texture flipped
			// horizontally.
			switch (curSelected)
			{
				case selected.sfx:
					Game.spriteBatch.Draw(
						arrowTexture,
						sfxLeftArrow,
						null,
						Color.White,
						0f,
						Vector2.Zero,
						SpriteEffects.None,
						.95f
					);
					Game.spriteBatch.Draw(
						arrowTexture,
						sfxRightArrow,
						null,
						Color.White,
						0f,
						Vector2.Zero,
						SpriteEffects.FlipHorizontally,
						.95f
					);
					break;
				case selected.music:
					Game.spriteBatch.Draw(
						arrowTexture,
						musicLeftArrow,
						null,
						Color.White,
						0f,
						Vector2.Zero,
						SpriteEffects.None,
						.95f
						);
					Game.spriteBatch.Draw(
						arrowTexture,
						musicRightArrow,
						null,
						Color.White,
						0f,
						Vector2.Zero,
						SpriteEffects.FlipHorizontally,
						.95f
						);
					break;
			}
		}

	}
	
}
