// Stand-in for the game's HTTP server (not the real one): keeps players in memory and answers the commands the game sends.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

namespace GameServer
{
	public class Server
	{
		class Player
		{
			public string Id, Code, Hook, Joystick, Box, Background, Name = "";
			public int Level, Ruby, Bomb, Timer, Country, Mission, InvitedRuby;
			public long Best;
			public int ScoreOrder;   // 0 = no score stored yet; otherwise when the best score was reached (earlier wins a tie)
			public bool UsedCode;
		}

		// Purchase signatures that count as paid, once each (command 5); a test adds the ones its billing stand-in issued.
		public static HashSet<string> Signatures = new HashSet<string>();

		// Commands that answer 500 with no body; only a test adds any, to fail one request while the others go through.
		public HashSet<string> Down = new HashSet<string>();

		readonly int port, news;
		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		int scores;
		HttpListener listener;
		Thread thread;

		public Server(int port, int news)
		{
			this.port = port;
			this.news = news;
		}

		public string Url { get { return "http://127.0.0.1:" + port + "/"; } }

		public static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int p = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return p;
		}

		public void Start()
		{
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null || !listener.IsListening) return;
			listener.Close();
			thread.Join();
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; } // the listener was closed by Stop
				string raw = ctx.Request.RawUrl;
				int q = raw.IndexOf('?');
				string path = q < 0 ? raw : raw.Substring(0, q);
				NameValueCollection query = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1));
				byte[] body;
				if (IsNewsImage(path))
				{
					body = Png();
					ctx.Response.ContentType = "image/png";
				}
				else if (Down.Contains(query["command"] ?? ""))
				{
					body = new byte[0];
					ctx.Response.StatusCode = 500;
				}
				else
				{
					body = Encoding.UTF8.GetBytes(Answer(query));
					ctx.Response.ContentType = "text/plain; charset=utf-8";
				}
				ctx.Response.ContentLength64 = body.Length;
				try { ctx.Response.OutputStream.Write(body, 0, body.Length); ctx.Response.Close(); }
				catch (HttpListenerException) { } // the client went away
			}
		}

		string Answer(NameValueCollection q)
		{
			try
			{
				string cmd = q["command"];
				if (cmd == "0") return Login(q["appid"]);
				if (cmd == "3") return Join(",", Settings.RubyQuantity) + "\n" + Join(",", Settings.RubyPrice) + "\n" + Join(",", Settings.RubyBonus);
				Player p = Find(q[cmd == "12" ? "callid" : "appid"]);
				if (cmd == "14" && p == null) return "0"; // the first launch asks before it has an appid
				if (p == null) return "Error";
				switch (cmd)
				{
					case "1":
						return Ranking(p);
					case "4":
					{
						int price = Settings.CoinExchangeRuby[Num(q, "coinexnum", 0, Settings.CoinExchangeRuby.Length - 1)];
						if (p.Ruby < price) return "NotenoughRuby";
						p.Ruby -= price;
						return p.Ruby.ToString();
					}
					case "5":
					{
						int n = Num(q, "productnum", 1, Settings.RubyQuantity.Length - 1);
						if (!HashOk(q, q["appid"] + q["productnum"] + "5")) return "Error";
						bool paid;
						lock (Signatures) paid = Signatures.Remove(q["sign"] ?? ""); // each signature pays once
						if (!paid) return "PurchaseFail";
						p.Ruby += Settings.RubyQuantity[n - 1] + Settings.RubyBonus[n - 1];
						return p.Ruby.ToString();
					}
					case "55":
						return "OK";
					case "8":
					{
						if (!HashOk(q, q["appid"] + q["nscore"] + q["nname"] + q["nccode"] + q["nhistory"] + "8")) return "Error";
						long score = long.Parse(q["nscore"], NumberStyles.None, CultureInfo.InvariantCulture);
						p.Country = Num(q, "nccode", 0, int.MaxValue);
						p.Name = Clean(q["nname"]);
						if (p.ScoreOrder == 0 || score > p.Best)
						{
							p.Best = score;
							p.ScoreOrder = ++scores;
						}
						return Ranking(p);
					}
					case "9":
					{
						int level = Num(q, "nlevel", 1, Settings.MaxLevel);
						int next = Math.Min(level + 1, Settings.MaxLevel);
						p.Level = next;
						p.Ruby += At(Settings.LevelRuby, level);
						return At(Settings.LevelClearPoints, next) + "," + F(At(Settings.LevelScoreRate, next)) + "," + p.Ruby + ","
							+ At(Settings.LevelCoin, level) + "," + next;
					}
					case "10":
					{
						if (!HashOk(q, q["appid"] + q["tabpoint"] + "10")) return "Error";
						int points = Num(q, "tabpoint", 0, int.MaxValue);
						if ((long)p.Ruby + points > Settings.MaxRuby) return "TooMuchRuby";
						p.Ruby += points;
						return p.Ruby.ToString();
					}
					case "11":
						p.Ruby += Settings.MissionRuby;
						p.Mission++;
						return p.Ruby + "," + (p.Mission + 1);   // the mission the player is now on, counted from 1 as in the profile (12)
					case "12":
					case "122":
						return p.Country + "," + p.Name + "," + p.Level + "," + p.Joystick + "," + p.Hook + "," + p.Best + ","
							+ (p.Mission + 1) + "," + p.Bomb + "," + p.Timer + ",0,0,0,0";
					case "13":
					{
						string code = (q["invid"] ?? "").Trim();
						Player friend = players.Values.FirstOrDefault(x => x.Code == code);
						if (friend == null || friend == p || p.UsedCode) return "0," + p.Ruby;
						p.UsedCode = true;
						p.Ruby += Settings.InvitationRuby;
						friend.Ruby += Settings.InvitationRuby;
						friend.InvitedRuby += Settings.InvitationRuby;
						return Settings.InvitationRuby + "," + p.Ruby;
					}
					case "14":
					{
						if (p.InvitedRuby == 0) return "0";
						int got = p.InvitedRuby;
						p.InvitedRuby = 0;
						return got + "," + p.Ruby;
					}
					case "15":
						return p.Code;
					case "77":
					{
						int cost = Num(q, "cost", 0, int.MaxValue);
						int bomb = Num(q, "bombid", 0, Settings.BombNum.Length - 1);
						int timer = Num(q, "timeid", 0, Settings.TimerTime.Length - 1);
						if (p.Ruby < cost) return "NotenoughRuby";
						p.Ruby -= cost;
						p.Hook = Clean(q["crainid"] ?? p.Hook);
						p.Joystick = Clean(q["joystickid"] ?? p.Joystick);
						p.Background = Clean(q["backid"] ?? p.Background);
						p.Bomb = bomb;
						p.Timer = timer;
						return p.Ruby.ToString();
					}
				}
				return "Error";
			}
			catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentNullException)
			{
				return "Error"; // a missing or malformed number
			}
		}

		string Login(string appid)
		{
			Player p = Find(appid);
			if (p == null)
			{
				p = new Player
				{
					Id = Guid.NewGuid().ToString("N"), Code = (100001 + players.Count).ToString(), Level = Settings.StartLevel,
					Ruby = Settings.StartRuby, Hook = Settings.StartHook, Joystick = Settings.StartJoystick, Box = Settings.StartBox,
					Background = Settings.StartBackground, Bomb = Settings.StartBomb, Timer = Settings.StartTimer
				};
				players[p.Id] = p;
			}
			int b = p.Bomb, t = p.Timer, l = p.Level;
			string items = p.Box + "/" + b + "/" + t + "/" + Join(";", Settings.BombNum) + "/" + Join(";", Settings.BombPower) + "/"
				+ Join(";", Settings.BombLevel) + "/" + Join(";", Settings.BombRuby) + "/" + Join(";", Settings.BombCoin) + "/"
				+ Join(";", Settings.TimerTime) + "/" + Join(";", Settings.TimerLevel) + "/" + Join(";", Settings.TimerRuby) + "/"
				+ Join(";", Settings.TimerCoin);
			List<string> f = new List<string> { p.Id, l.ToString(), p.Ruby.ToString(), p.Hook, p.Joystick, items, p.Background,
				At(Settings.LevelRuby, l).ToString(), At(Settings.LevelCoin, l).ToString(), At(Settings.LevelClearPoints, l).ToString(),
				F(At(Settings.LevelScoreRate, l)), Settings.StartCoin.ToString(), Settings.BombCoin[b].ToString(),
				Settings.TimerCoin[t].ToString(), Settings.BombNum[b].ToString(), Settings.TimerTime[t].ToString(), news.ToString() };
			for (int i = 1; i <= news; i++) f.Add(string.Format(Settings.NewsImage, port, i));
			for (int i = 1; i <= news; i++) f.Add(string.Format(Settings.NewsLink, port, i));
			return string.Join(",", f);
		}

		// Six lines: countries, scores, names, ids each end with ',' (N rows give N+1 fields); an empty board starts with an
		// empty line, which the game reads as "no records". The lowest score is 0 while the board has room, so any score gets on.
		string Ranking(Player me)
		{
			List<Player> board = players.Values.Where(x => x.ScoreOrder > 0).OrderByDescending(x => x.Best)
				.ThenBy(x => x.ScoreOrder).Take(Settings.BoardSize).ToList();
			Func<Func<Player, string>, string> row = field => string.Concat(board.Select(x => field(x) + ","));
			int rank = board.IndexOf(me) + 1;
			long low = board.Count < Settings.BoardSize ? 0 : board[board.Count - 1].Best;
			return row(x => x.Country.ToString()) + "\n" + row(x => x.Best.ToString()) + "\n" + row(x => x.Name) + "\n"
				+ (rank > 0 ? rank.ToString() : "out") + "\n" + low + "\n" + row(x => x.Id);
		}

		Player Find(string appid)
		{
			Player p;
			return appid != null && players.TryGetValue(appid, out p) ? p : null;
		}

		static int Num(NameValueCollection q, string key, int min, int max)
		{
			int v = int.Parse(q[key], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
			if (v < min || v > max) throw new FormatException();
			return v;
		}

		static bool HashOk(NameValueCollection q, string plain)
		{
			string md5 = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(plain + Settings.SecretKey)));
			return q["hash"] == md5;
		}

		static T At<T>(T[] table, int level) { return table[Math.Min(level, table.Length) - 1]; }

		static string F(float v) { return v.ToString(CultureInfo.InvariantCulture); }

		static string Join<T>(string sep, T[] values) { return string.Join(sep, values); }

		// Names and item ids go into comma and line lists, so those characters are dropped.
		static string Clean(string s) { return (s ?? "").Replace(",", "").Replace("\n", "").Replace("\r", ""); }

		bool IsNewsImage(string path)
		{
			int n;
			return path.StartsWith("/news") && path.EndsWith(".png") && int.TryParse(path.Substring(5, path.Length - 9), out n)
				&& n >= 1 && n <= news;
		}

		// A 1x1 white PNG: signature, IHDR, zlib-compressed IDAT, IEND, each chunk with its CRC-32.
		static byte[] Png()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 2, 0, 0, 0 }); // 1x1, 8-bit RGB
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
				z.Write(new byte[] { 0, 255, 255, 255 }); // filter byte, then one pixel
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			BigEndian(s, (uint)data.Length);
			s.Write(typed);
			BigEndian(s, Crc32(typed));
		}

		static void BigEndian(Stream s, uint v)
		{
			s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
		}

		static uint Crc32(byte[] bytes)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in bytes)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
	}
}
