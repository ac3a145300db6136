// Stand-in for the game's server, which cannot be had here: it answers the game's requests on
// /user (GET, or POST with the same fields as a form) from the request and the player's state,
// kept in memory by userID. Start: dotnet run --project stubs/GameServer [port] [seed]
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class GameServer
{
	// The strips of VirtualReel, and the rows that each payline crosses (0 bottom, 1 middle, 2 top).
	static int[][] strips = {
		new int[] { 1, 4, 1, 2, 1, 6, 1, 3, 1, 2, 1, 5, 1, 2, 1, 6, 1, 4, 1, 3, 1, 5 },
		new int[] { 1, 2, 1, 4, 1, 3, 1, 2, 1, 6, 1, 3, 1, 4, 1, 2, 1, 5, 1, 3, 1, 5 },
		new int[] { 1, 2, 1, 4, 1, 0, 1, 2, 1, 6, 1, 3, 1, 4, 1, 2, 1, 5, 1, 3, 1, 5 }
	};
	static int[][] paylines = { new[] { 1, 1, 1 }, new[] { 2, 2, 2 }, new[] { 0, 0, 0 }, new[] { 2, 1, 0 }, new[] { 0, 1, 2 } };
	// Times the bet for three of a symbol on a payline; 1 is the blank and 0 the bonus symbol.
	static int[] pays = { 200, 0, 5, 10, 20, 50, 100 };
	const int expPerLevel = 1000;

	class Player
	{
		public int coins = 5000, level = 1, exp, freeSpins;
		public bool seen, dailyBonusTaken;
	}

	Dictionary<string, Player> players = new Dictionary<string, Player> ();
	Random random;

	public static void Main (string[] args)
	{
		Start (args.Length > 0 ? int.Parse (args [0]) : 8000, args.Length > 1 ? int.Parse (args [1]) : null).WaitForShutdown ();
	}

	public static WebApplication Start (int port, int? seed)
	{
		GameServer server = new GameServer { random = seed.HasValue ? new Random (seed.Value) : new Random () };
		WebApplicationBuilder builder = WebApplication.CreateBuilder ();
		builder.Logging.ClearProviders ();
		WebApplication app = builder.Build ();
		app.Urls.Add ("http://127.0.0.1:" + port);
		app.MapMethods ("/user", new[] { "GET", "POST" }, async (HttpContext c) => {
			// The form is read before the lock because await cannot occur inside a lock body.
			IFormCollection form = c.Request.HasFormContentType ? await c.Request.ReadFormAsync () : null;
			// Requests can run at once, and the player table and Random are shared, so each answer
			// runs under one lock.
			lock (server)
				return server.Answer (key => form != null ? form [key] : c.Request.Query [key]);
		});
		app.Start ();
		Console.WriteLine ("Game server stand-in listening on " + app.Urls.First ());
		return app;
	}

	string Answer (Func<string, string> field)
	{
		// A missing userID gives the player kept under "".
		string id = field ("userID") ?? "";
		if (!players.TryGetValue (id, out Player p))
			players [id] = p = new Player ();
		int bet = Number (field ("selectBet")), lines = Number (field ("selectLine"));
		switch (field ("p")) {
		case "1":
			// first_login is 1 only on the first p=1 request for an id.
			string first = p.seen ? "0" : "1";
			p.seen = true;
			// A bool joins as "True" or "False".
			return "totalCoins=" + p.coins + ">lvl=" + p.level + ">exp=" + Percent (p) + ">first_login=" + first + ">bonusFlag=" + !p.dailyBonusTaken;
		case "2":
			return Spin (p, bet, lines, Number (field ("machine")));
		case "3":
			if (field ("statusPurchase") == "1")
				p.coins += Number (field ("typePurchase"));
			return "totalCoins=" + p.coins;
		case "4":
			if (!p.dailyBonusTaken)
				p.coins += 1000;
			p.dailyBonusTaken = true;
			return "totalCoins=" + p.coins + ">bonusFlag=False";
		case "5":
			// Random.Next excludes 11, so the bonus is 2 to 10 times bet*lines. Bet 10 on 5 lines
			// gives 100 to 500.
			int second = bet * lines * random.Next (2, 11);
			p.coins += second;
			return "secondBonus=" + second + ">totalCoins=" + p.coins;
		case "6":
			if (field ("start") == "0")
				return "cards=[" + string.Join (", ", Enumerable.Range (1, 10).OrderBy (i => random.Next ())) + "]";
			if (field ("start") == "1") {
				p.coins += Number (field ("win_card"));
				return "totalCoins=" + p.coins;
			}
			return "bonusFlag=" + !p.dailyBonusTaken;
		}
		return "error=unknown request";
	}

	string Spin (Player p, int bet, int lines, int machine)
	{
		bool free = p.freeSpins > 0;
		// A free spin skips both the coin check and the charge.
		if (!free && bet * lines > p.coins)
			return "error=not enough coins>totalCoins=" + p.coins;
		if (!free)
			p.coins -= bet * lines;
		int[] stops = strips.Select (s => random.Next (s.Length)).ToArray ();
		// Each reel shows three consecutive symbols of its strip: bottom, middle, top.
		int[][] shown = strips.Select ((s, r) => new[] { 0, 1, 2 }.Select (k => s [(stops [r] + k) % s.Length]).ToArray ()).ToArray ();
		List<string> won = new List<string> ();
		int win = 0;
		// Lines beyond the five paylines are never paid.
		for (int l = 0; l < Math.Min (lines, paylines.Length); l++) {
			int symbol = shown [0] [paylines [l] [0]];
			// The blank never pays. Three bonus symbols on a line pay 200 times the bet.
			if (symbol != 1 && shown [1] [paylines [l] [1]] == symbol && shown [2] [paylines [l] [2]] == symbol) {
				won.Add (l + ": " + bet * pays [symbol]);
				win += bet * pays [symbol];
			}
		}
		bool bonus = shown.Any (r => r.Contains (0));
		if (free)
			p.freeSpins--;
		else if (bonus && (machine == 1 || machine == 4))
			p.freeSpins = 5;
		p.exp += bet * lines;
		int lvlup = 0;
		// Exp 950 plus a 250 stake gives 1200. Level 1 becomes 2 with lvlup 1000, and exp drops to
		// 200.
		for (; p.exp >= expPerLevel; p.exp -= expPerLevel)
			lvlup += ++p.level * 500;
		p.coins += win + lvlup;
		return "reel=" + string.Join (",", stops) + ">win_combo=[" + string.Join (", ", shown.SelectMany (r => r)) + "]>win_line={" + string.Join (", ", won)
			+ "}>coins=" + win + ">totalCoins=" + p.coins + ">free_spin=" + p.freeSpins + ">bonus=" + (bonus ? 1 : 0)
			+ ">exp=" + Percent (p) + ">lvl=" + p.level + ">lvlup=" + lvlup + ">111explvl=" + Percent (p);
	}

	/// <summary>
	/// Exp 200 reads as 20.
	/// </summary>
	static int Percent (Player p) { return p.exp * 100 / expPerLevel; }

	static int Number (string s) { return int.TryParse (s, out int n) ? n : 0; }
}
