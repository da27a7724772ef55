/*
 * Each Update sets the movement speed of the player, of every zombie and of the damsel from fixed
 * values, and being inside a tunnel overrides every other case. The player also has a timed slow.
 * donutSlow starts it, and setPlayerSpeed counts elapsed milliseconds toward donutSlowMax before
 * switching back to normal speed.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
namespace BrameVel
{
	public class SpeedSeter
	{
		public float tunnelSpeed;
		public float zombieNormalSpeed;
		public float zombieChaseSpeed;

		public float playerNormalSpeed;
		public float damselNormalSpeed;
		public float donutSpeed;
		bool donutSlowed;
		int donutSlowTimer;
		int donutSlowMax;

		Game1 Game;
		public SpeedSeter(Game1 game)
		{
			Game = game;

			tunnelSpeed = 0.3f;
			donutSpeed = 0.8f;
			playerNormalSpeed = 0.85f;
			zombieNormalSpeed = 0.8f;
			zombieChaseSpeed = 0.9f;
			damselNormalSpeed = 0.8f;
			// Length of the donut slow in milliseconds.
			donutSlowMax = 333;
			donutSlowTimer = 0;
		}

		/// <summary>
		/// Calling this again while already slowed restarts the full 333 ms.
		/// </summary>
		public void donutSlow()
		{
			donutSlowed = true;
			donutSlowTimer = 0;
		}

		private void setPlayerSpeed(int mili)
		{

			// The slow timer advances only outside tunnels, so time spent in a tunnel does not
			// count toward it.
			if (Game.live.tunnels.isInTunnel(Game.live.player.myRect))
			{
				Game.live.player.speed = tunnelSpeed;
			}
			else
			{
				if (donutSlowed)
				{
					donutSlowTimer += mili;
					if (donutSlowTimer >= donutSlowMax)
					{
						donutSlowTimer = 0;
						donutSlowed = false;
					}
					else
					{
						Game.live.player.speed = donutSpeed;
						return;
					}
				}
			
				Game.live.player.speed = playerNormalSpeed;
			}
			
		}
		private void setZombieSpeed(int mili)
		{
			for (int i = 0; i < Game.live.zombies.zombies.Count(); i++)
			{
				if (Game.live.tunnels.isInTunnel(Game.live.zombies.zombies[i].myRect))
				{
					Game.live.zombies.zombies[i].speed = tunnelSpeed;
				}
				else
				{
					// A zombie moves at chase speed while pSighted or lastKnown is set.
					if (Game.live.zombies.zombies[i].pSighted || Game.live.zombies.zombies[i].lastKnown)
					{
						Game.live.zombies.zombies[i].speed = zombieChaseSpeed;
					}
					else
					{
						Game.live.zombies.zombies[i].speed = zombieNormalSpeed;
					}
				}
			}
		}
		private void setDamselSpeed(int mili)
		{
			// Nothing is set until the damsel has spawned.
			if (!Game.live.damsel.spawned)
				return;
			if (Game.live.tunnels.isInTunnel(Game.live.damsel.myRect))
			{
				Game.live.damsel.speed = tunnelSpeed;
			}
			else
			{
				Game.live.damsel.speed = damselNormalSpeed;
			}
		}
		public void Update(GameTime gameTime)
		{
			setPlayerSpeed(gameTime.ElapsedGameTime.Milliseconds);
			setZombieSpeed(gameTime.ElapsedGameTime.Milliseconds);
			setDamselSpeed(gameTime.ElapsedGameTime.Milliseconds);
		}
	}
}
