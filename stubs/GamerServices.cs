// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices, which MonoGame does not have. Sign-in,
// trial and the marketplace are not rebuilt: Guide.ShowSignIn signs a local offline profile in at
// once, the game is unpaid (IsTrialMode answers true) and the marketplace sells nothing.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class GamerPrivileges
    {
        /// <summary>
        /// An offline profile has no purchase rights.
        /// </summary>
        public bool AllowPurchaseContent { get; private set; }
    }

    public class SignedInGamer
    {
        public SignedInGamer(string gamertag)
        {
            Gamertag = gamertag;
            Privileges = new GamerPrivileges();
        }

        public string Gamertag { get; private set; }
        public GamerPrivileges Privileges { get; private set; }
    }

    /// <summary>
    /// One profile slot per pad; a null slot has nobody signed in. Setting a slot to null signs
    /// that profile out.
    /// </summary>
    public class SignedInGamerCollection
    {
        private SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
            set { gamers[(int)index] = value; }
        }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public static class Guide
    {
        /// <summary>
        /// The game is unpaid, so trial mode stays on; only a test turns this off.
        /// </summary>
        public static bool SimulateTrialMode = true;

        /// <summary>
        /// There is no overlay to show.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// Signs the user's login name into the first free slot, at once.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
            {
                if (Gamer.SignedInGamers[player] == null)
                {
                    Gamer.SignedInGamers[player] = new SignedInGamer(Environment.UserName);
                    return;
                }
            }
        }

        /// <summary>
        /// Opens nothing and buys nothing.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}
