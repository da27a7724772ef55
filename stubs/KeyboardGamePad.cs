// Stand-in for the Xbox pad, which these machines do not have. It attaches an SDL virtual game
// controller, which MonoGame then reports as the PlayerIndex.One pad, and sets its buttons from
// the keyboard: Enter Start, Z A, X B, Y Y, Backspace Back, the arrows the D-pad. F9 unplugs it
// and plugs it back in.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BrameVel
{
    public class KeyboardGamePad : GameComponent
    {
        // The SDL library MonoGame has loaded; it must be the same one, so the game sees the pad.
        private const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)]
        private static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);

        [DllImport(Sdl)]
        private static extern int SDL_JoystickDetachVirtual(int deviceIndex);

        [DllImport(Sdl)]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(Sdl)]
        private static extern void SDL_JoystickClose(IntPtr joystick);

        [DllImport(Sdl)]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(Sdl)]
        private static extern void SDL_JoystickUpdate();

        // SDL's game controller buttons, in SDL's order.
        private static readonly Buttons[] sdlButtons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight
        };

        private static readonly Dictionary<Keys, Buttons> keyButtons = new Dictionary<Keys, Buttons>
        {
            { Keys.Enter, Buttons.Start }, { Keys.Z, Buttons.A }, { Keys.X, Buttons.B }, { Keys.Y, Buttons.Y },
            { Keys.Back, Buttons.Back }, { Keys.Up, Buttons.DPadUp }, { Keys.Down, Buttons.DPadDown },
            { Keys.Left, Buttons.DPadLeft }, { Keys.Right, Buttons.DPadRight }
        };

        private int deviceIndex;
        private IntPtr joystick;
        private HashSet<Buttons> held = new HashSet<Buttons>();
        private KeyboardState previousKeys;

        /// <summary>
        /// The game must exist first: its constructor starts SDL.
        /// </summary>
        public KeyboardGamePad(Game game) : base(game)
        {
            TogglePlug();
        }

        /// <summary>
        /// Holds a button down, or lets it go, besides the keyboard.
        /// </summary>
        public void Hold(Buttons button, bool down)
        {
            if (down)
                held.Add(button);
            else
                held.Remove(button);
        }

        public void TogglePlug()
        {
            if (joystick == IntPtr.Zero)
            {
                // 1 is SDL_JOYSTICK_TYPE_GAMECONTROLLER: six axes, fifteen buttons, no hats.
                deviceIndex = SDL_JoystickAttachVirtual(1, 6, sdlButtons.Length, 0);
                joystick = SDL_JoystickOpen(deviceIndex);
            }
            else
            {
                SDL_JoystickClose(joystick);
                SDL_JoystickDetachVirtual(deviceIndex);
                joystick = IntPtr.Zero;
            }
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            if (keys.IsKeyDown(Keys.F9) && previousKeys.IsKeyUp(Keys.F9))
                TogglePlug();
            previousKeys = keys;

            if (joystick == IntPtr.Zero)
                return;

            for (int i = 0; i < sdlButtons.Length; i++)
            {
                bool down = held.Contains(sdlButtons[i]);
                foreach (KeyValuePair<Keys, Buttons> keyButton in keyButtons)
                {
                    if (keyButton.Value == sdlButtons[i] && keys.IsKeyDown(keyButton.Key))
                        down = true;
                }
                SDL_JoystickSetVirtualButton(joystick, i, (byte)(down ? 1 : 0));
            }
            // Takes the new buttons in now, whether or not the game's loop pumps SDL's events.
            SDL_JoystickUpdate();
        }
    }
}
