// Stand-in for the game server's settings (not the real ones): every value the stand-in server hands out, in one place.
namespace GameServer
{
	public static class Settings
	{
		// The same key as BlackBox.secretKey in the game's code.
		public const string SecretKey = "YOUR_SECRET_KEY";

		// A new player's start values. The item ids are names the game's code already uses.
		public const int StartLevel = 1;
		public const int StartRuby = 10;
		public const int StartCoin = 20;
		public const string StartHook = "NewbiePick";
		public const string StartJoystick = "NewJoy";
		public const string StartBox = "NewBox";
		public const string StartBackground = "NewWorld";
		public const int StartBomb = 0;
		public const int StartTimer = 0;

		// Level table: row L-1 is level L. Levels past the table use its last row; the game caps levels at 99.
		public const int MaxLevel = 99;
		public static readonly long[] LevelClearPoints = { 1000, 3000, 6000, 10000, 15000 };
		public static readonly float[] LevelScoreRate = { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f };
		public static readonly int[] LevelRuby = { 1, 2, 3, 4, 5 };    // rubies given when the level is cleared
		public static readonly int[] LevelCoin = { 10, 20, 30, 40, 50 }; // coins given when the level is cleared

		// Bomb table: one entry per bomb level (count, power, level needed, ruby price, coin cost a game).
		public static readonly int[] BombNum = { 1, 2, 3, 4 };
		public static readonly int[] BombPower = { 1, 2, 3, 4 };
		public static readonly int[] BombLevel = { 1, 3, 5, 7 };
		public static readonly int[] BombRuby = { 0, 5, 10, 20 };
		public static readonly int[] BombCoin = { 5, 10, 15, 20 };

		// Timer table: one entry per timer level (seconds added, level needed, ruby price, coin cost a game).
		public static readonly int[] TimerTime = { 5, 10, 15, 20 };
		public static readonly int[] TimerLevel = { 1, 3, 5, 7 };
		public static readonly int[] TimerRuby = { 0, 5, 10, 20 };
		public static readonly int[] TimerCoin = { 5, 10, 15, 20 };

		// Ruby products (command 3/5). The last entry is the offer-wall row, not a product.
		public static readonly int[] RubyQuantity = { 10, 30, 60, 130, 0 };
		public static readonly string[] RubyPrice = { "0.99", "2.99", "4.99", "9.99", "0" };
		public static readonly int[] RubyBonus = { 0, 3, 8, 20, 0 };
		public const int MaxRuby = 9999; // offer-wall points may not raise the total past this

		// Rubies asked for 10, 100 and 1000 coins (command 4, coinexnum 0/1/2).
		public static readonly int[] CoinExchangeRuby = { 1, 8, 70 };

		// Rubies given to both players when one enters the other's invitation code.
		public const int InvitationRuby = 5;

		// Rubies given for each mission reward (command 11).
		public const int MissionRuby = 3;

		// Rows on the ranking board: the ranking screen shows a player beyond them as "500+".
		public const int BoardSize = 500;

		// News pages: {0} is the server's port, {1} the page number (1-based). No "http://"; the images are served by this server.
		public const string NewsImage = "127.0.0.1:{0}/news{1}.png";
		public const string NewsLink = "127.0.0.1:{0}/news{1}";
	}
}
