/*
 * Keeps a ten-entry high-score table of scores with matching initials that XmlSerializer can read
 * and write, and draws it as a full-screen ranked list. InsertHighScore puts a new score in the
 * first empty (zero) slot or over the lowest one, then sortHighScores reorders both arrays
 * together into descending order. The rank and padded score strings are built once by setCheck and
 * cached. When update leaves the screen on a Start, Back, A or B press, it clears that cache so
 * the next visit rebuilds the strings from the current scores. setUpPositions sizes the headers
 * from the viewport, while draw recomputes its row anchors on every call.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;
using System.Xml;
using CustomGameData;
namespace BrameVel
{
	[XmlRoot("scoreboard")]
	public class Scoreboard
	{
		/// <summary>
		/// top10 and top10Initials are parallel arrays: index i of each is one entry, and every
		/// method that moves a score moves its initials with it.
		/// </summary>
		[XmlArray("top10"), XmlArrayItem("int")]
		public int[] top10;
		[XmlArray("top10Initials"), XmlArrayItem("string")]
		public string[] top10Initials;
		/// <summary>
		/// Written as an XML attribute; the constructor sets it to "1" and loadDefaultScores sets
		/// it to "0".
		/// </summary>
		[XmlAttribute("loadDefaultTop10")]
		public string loadDefaultTop10;
		[XmlIgnore]
		Vector2 numberPosition = new Vector2();
		[XmlIgnore]
		Vector2 rankPosition = new Vector2();
		[XmlIgnore]
		Vector2 scorePosition = new Vector2();
		[XmlIgnore]
		Vector2 top10Position = new Vector2();
		[XmlIgnore]
		Vector2 namePosition = new Vector2();	
		[XmlIgnore]
		Vector2 initialsPosition = new Vector2();
		[XmlIgnore]
		Vector2 noSavePosition = new Vector2();


		/// <summary>
		/// Row spacing as a fraction of viewport width, added to each row's Y after the first.
		/// </summary>
		float numberMod;

		int highScore;


		/// <summary>
		/// True while displayScores and displayRanks hold strings built from the table; update
		/// clears it on leaving.
		/// </summary>
		bool set;
		string[] displayScores;
		string[] displayRanks;
		string buffer;
		/// <summary>
		/// Starts with ten zero scores, which InsertHighScore treats as empty slots, each with
		/// initials "AAA".
		/// </summary>
		public Scoreboard()
		{
			numberMod = 0.035f;

			top10 = new int[10];
			top10Initials = new string[10];
			for (int i = 0; i < 10; i++) top10[i] = 0;
			for (int i = 0; i < 10; i++) top10Initials[i] = "AAA";
			loadDefaultTop10 = "1";

			displayRanks = new string[10];
			displayScores = new string[10];
			set = false;
		}
		public void InsertHighScore(int newScore, string initials)
		{
			bool scoreInserted = false;
			// A zero score marks an unused slot, so the first zero found is filled.
			for (int i = 0; i < 10; i++)
			{
				if (top10[i] == 0)
				{
					top10[i] = newScore;
					top10Initials[i] = initials;
					scoreInserted = true;
					break;
				}
			}
			if (!scoreInserted)
			{
				
				// Table is full: the smallest score is overwritten, and Array.IndexOf picks its
				// first occurrence when several tie.
				int minIndex = Array.IndexOf(top10, top10.Min());
				top10[minIndex] = newScore;
				top10Initials[minIndex] = initials;
				scoreInserted = true;
				
			}
			sortHighScores();
		}

		/// <summary>
		/// Bubble sorts ascending, swapping initials alongside each score, and repeats passes until
		/// a pass makes no swap; the loop after it then reverses both arrays into descending order.
		/// </summary>
		public void sortHighScores()
		{
			bool Swapped;
			do
			{
				Swapped = false;
				for (int i = 0; i < top10.Length - 1; i++)
				{
					if (top10[i] > top10[i + 1])
					{
						int temp = top10[i];
						string tempInitial = top10Initials[i];

						top10[i] = top10[i + 1];
						top10Initials[i] = top10Initials[i + 1];

						top10[i + 1] = temp;
						top10Initials[i + 1] = tempInitial;
						Swapped = true;
					}
				}
			} while (Swapped);
			// Swaps index i with Length-1-i over the first half, so with ten entries 0-4 trade
			// with 9-5; e.g. ascending 0,0,23,...,5000 becomes 5000,...,23,0,0.
			for (int i = 0; i < top10.Length/2; i++)
			{
				int temp = top10[i];
				string tempInitial = top10Initials[i];

				top10[i] = top10[top10.Length - i - 1];
				top10Initials[i] = top10Initials[top10Initials.Length - i - 1];

				top10[top10.Length - i - 1] = temp;
				top10Initials[top10Initials.Length - i - 1] = tempInitial;
			}
		}

		public void setUpPositions(Game1 Game)
		{
			rankPosition = new Vector2(
				.23f * Game.viewPortRect.Width,
				.13f * Game.viewPortRect.Height
				);
			top10Position = new Vector2(
				.435f * Game.viewPortRect.Width,
				.25f * Game.viewPortRect.Height
				);
			numberPosition = new Vector2(
				.259f * Game.viewPortRect.Width,
				.25f * Game.viewPortRect.Height
				);
			scorePosition = new Vector2(
				.45f * Game.viewPortRect.Width,
				.13f * Game.viewPortRect.Height
				);
			namePosition = new Vector2(
				.7f * Game.viewPortRect.Width,
				.13f * Game.viewPortRect.Height
				);		
			initialsPosition = new Vector2(
				.72f * Game.viewPortRect.Width,
				.25f * Game.viewPortRect.Height
				);
			noSavePosition = new Vector2(
				.15f * Game.viewPortRect.Width,
				.05f * Game.viewPortRect.Height
				);
		}

		/// <summary>
		/// Returns the largest entry, starting from 0, so a table of zeros or of negative scores
		/// yields 0; the result is also kept in highScore.
		/// </summary>
		public int GetHighScore()
		{
			highScore = 0;
			for(int i = 0; i < 10; i++)
			{
				if (top10[i] >= highScore)
					highScore = top10[i];
			}
			return highScore;
		}
		private void setDisplayScores()
		{
			for(int i = 0; i < 10; i++)
			{
				displayScores[i] = top10[i].ToString();
				buffer = "";
				// Left-pads each score with spaces to 13 characters so the numbers right-align in
				// their column; e.g. 5000 gets 9 spaces, and a string of 13 or more characters
				// gets none.
				for(int j = 0; j < 13 - displayScores[i].Length; j++)
				{
					buffer += " ";
				}
				displayScores[i] = buffer + displayScores[i];
			}
		}
		private void setDisplayRanks()
		{
			for (int i = 0; i < 10; i++)
			{
				// Ranks are 1-based: index 0 shows "1" and index 9 shows "10".
				displayRanks[i] = ((i + 1)).ToString();
			}
		}


		/// <summary>
		/// Builds the cached strings only while set is false, so calling this from both update and
		/// draw costs one build per visit.
		/// </summary>
		private void setCheck()
		{
			if(!set)
			{
				setDisplayScores();
				setDisplayRanks();
				set = true;
			}
		}
		public void update(GameTime gameTime, Game1 Game)
		{
			setCheck();
			// Each button counts only on the frame it goes from released to pressed, so holding it
			// down does not retrigger the exit.
			if ((Game.gamePadState.Buttons.Start == ButtonState.Pressed &&
				Game.previousGamePadState.Buttons.Start == ButtonState.Released)

				|| (Game.gamePadState.Buttons.Back == ButtonState.Pressed &&
				Game.previousGamePadState.Buttons.Back == ButtonState.Released)


				 || (Game.gamePadState.Buttons.A == ButtonState.Pressed &&
				Game.previousGamePadState.Buttons.A == ButtonState.Released)

				 || (Game.gamePadState.Buttons.B == ButtonState.Pressed &&
				Game.previousGamePadState.Buttons.B == ButtonState.Released))
			{
				Game.buttonPress.Play(
					(float)Game.soundVolume, 0f, 0f);
				// Clearing set makes the next visit rebuild the display strings, picking up any
				// scores inserted in between.
				set = false;
				Game.gameState = Game1.GameState.MainMenu;
			}
		}
		public void draw(Game1 Game)
		{
			setCheck();
			// Warns in the top margin when Game.device reports it is not connected.
			if(!Game.device.IsConnected)
			{
				Game.spriteBatch.DrawString(
					Game.defaultFont,
					"Storage Device Removed. Scores Not Being Saved.",
					noSavePosition,
					Color.White,
					0f,
					Vector2.Zero,
					1.5f,
					SpriteEffects.None,
					.9f
					);
			}
			Game.spriteBatch.Draw(
				Game.whiteTexture,
				Game.viewPortRect,
				null,
				Color.Black,
				0f,
				Vector2.Zero,
				SpriteEffects.None,
				.1f
				);
			Game.spriteBatch.Draw(
				Game.scoreBackGround,
				Game.viewPortRect,
				null,
				Color.White,
				0f,
				Vector2.Zero,
				SpriteEffects.None,
				.9f
				);
			Game.spriteBatch.DrawString(
				Game.defaultFont,
				"RANK",
				rankPosition,
				Color.White,
				0f,
				Vector2.Zero,
				2.3f,
				SpriteEffects.None,
				.9f
				);
			Game.spriteBatch.DrawString(
				Game.defaultFont,
				"SCORE",
				scorePosition,
				Color.White,
				0f,
				Vector2.Zero,
				2.3f,
				SpriteEffects.None,
				.9f
				);
			Game.spriteBatch.DrawString(
				Game.defaultFont,
				"NAME",
				namePosition,
				Color.White,
				0f,
				Vector2.Zero,
				2.3f,
				SpriteEffects.None,
				.9f
				);
			// Row anchors are reset on every draw because the loop below moves them in place;
			// top10Position here uses 0.36 of width, not the 0.435 from setUpPositions.
			numberPosition = new Vector2(
				.259f * Game.viewPortRect.Width,
				.25f * Game.viewPortRect.Height
				);
			top10Position = new Vector2(
				.36f * Game.viewPortRect.Width,
				.25f * Game.viewPortRect.Height
				);
			initialsPosition = new Vector2(
				.72f * Game.viewPortRect.Width,
				.25f * Game.viewPortRect.Height
				);
			for (int i = 0; i < 10; i++)
			{
				if (i > 0)
				{
					// Each row after the first moves down numberMod (0.035) times the viewport
					// width; on a 1280-wide viewport that is 44.8 pixels per row.
					numberPosition.Y += numberMod * Game.viewPortRect.Width;
					top10Position.Y += numberMod * Game.viewPortRect.Width;
					initialsPosition.Y += numberMod * Game.viewPortRect.Width;
				}
				// On the tenth row the rank moves left from 0.259 to 0.253 of width, because its
				// label "10" has two digits.
				if (i + 1 == 10)
				{
					numberPosition.X = 0.253f * Game.viewPortRect.Width;
				}

				Game.spriteBatch.DrawString(
				Game.defaultFont,
				displayRanks[i],
				numberPosition,
				Color.White,
				0f,
				Vector2.Zero,
				1.5f,
				SpriteEffects.None,
				.9f
				);
				
				Game.spriteBatch.DrawString(
				Game.defaultFont,
				displayScores[i],
				top10Position,
				Color.White,
				0f,
				Vector2.Zero,
				1.5f,
				SpriteEffects.None,
				.9f
				);

				Game.spriteBatch.DrawString(
				Game.defaultFont,
				top10Initials[i],
				initialsPosition,
				Color.White,
				0f,
				Vector2.Zero,
				1.5f,
				SpriteEffects.None,
				.9f
				);
			}
		}
		/// <summary>
		/// Overwrites all ten entries with a fixed list that is already in descending order, so no
		/// sort follows, then sets loadDefaultTop10 to "0".
		/// </summary>
		public void loadDefaultScores()
		{
			for(int i = 0; i < 10; i++)
			{
				switch (i)
				{
					case 0:
						top10Initials[i] = "K Q";
						break;
					case 1:
						top10Initials[i] = "X V";
						break;
					case 2:
						top10Initials[i] = "QZW";
						break;
					case 3:
						top10Initials[i] = "ZKV";
						break;
					case 4:
						top10Initials[i] = "W X";
						break;
					case 5:
						top10Initials[i] = "DOG";
						break;
					case 6:
						top10Initials[i] = "VQZ";
						break;
					case 7:
						top10Initials[i] = "TLC";
						break;
					case 8:
						top10Initials[i] = "XKW";
						break;
					case 9:
						top10Initials[i] = "MOO";
						break;
					default:
						top10Initials[i] = "AAA";
						break;
				}
			}

			for (int i = 0; i < 10; i++)
			{
				switch (i)
				{
					case 0:
						top10[i] = 5000;
						break;
					case 1:
						top10[i] = 4000;
						break;
					case 2:
						top10[i] = 3679;
						break;
					case 3:
						top10[i] = 2500;
						break;
					case 4:
						top10[i] = 2010;
						break;
					case 5:
						top10[i] = 888;
						break;
					case 6:
						top10[i] = 420;
						break;
					case 7:
						top10[i] = 300;
						break;
					case 8:
						top10[i] = 200;
						break;
					case 9:
						top10[i] = 23;
						break;
					default:
						top10[i] = 0;
						break;
				}
			}
			loadDefaultTop10 = "0";
		}
	}
}
