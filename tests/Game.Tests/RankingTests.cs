/*
 * Seeds the test server with other players' best scores through the same command 8 request a round
 * sends, then boots the game, opens the Ranking scene and checks its board pages. Results are read
 * in two ways: from the "texts" dump and from each Board_Script found by its board_num. A page
 * turn is judged by where the newly shown board sits, compared with where the first shown page
 * sat. Each test ends by asserting that Engine.errors is empty.
 */
using System.Net.Http;
using UnityEngine;
using Xunit;

public class RankingTests
{
	/// <summary>
	/// One client is shared by every Post call in the class, and each call asks it for a fresh id.
	/// </summary>
	static readonly HttpClient web = new HttpClient();

	// Another player's best score, sent to the server as the end of a round sends it (command 8 with its hash).
	static void Post(Play p, int n, long score)
	{
		// Command 0 answers with a comma-separated line, and its first field is used as the appid,
		// so each posted score belongs to a different player.
		string id = web.GetStringAsync(p.server.Url + "?command=0&appid=none").Result.Split(',')[0];
		// The hashed string joins the query's own values in order, followed by BlackBox.secretKey:
		// appid, score, name pN, nccode 1 and nhistory 0 as "10", and command 8. For example, id X
		// with score 1999 and n 1 hashes "X1999p1108" plus the key.
		string hash = MD5functions.Md5SumAction(id + score + "p" + n + "10" + "8" + BlackBox.secretKey);
		web.GetStringAsync(p.server.Url + "?command=8&appid=" + id + "&nscore=" + score + "&nname=p" + n + "&nccode=1&nhistory=0&hash=" + hash).Wait();
	}

	static Board_Script Board(int page)
	{
		// Returns null when no board has that number, which the first test uses to show that there
		// is no third page.
		foreach (Board_Script b in Object.FindObjectsOfType(typeof(Board_Script))) if (b.board_num == page) return b;
		return null;
	}

	[Fact]
	public void PagesOfTheBoardSwipeDotAndXToTheShop()
	{
		using (Play p = new Play())
		{
			// Scores 1999 down to 1899 fill page 1 with ranks 1 to 100 and leave exactly one row,
			// p101 at 1899, on page 2.
			for (int i = 1; i <= 101; i++) Post(p, i, 2000 - i);
			p.Boot();
			p.Do("wait 3", "load Ranking", "wait 1");
			string s = p.Do("texts");
			Assert.Contains("myrank_text: 500+", s);
			Assert.Contains("myTopScore_text: 100", s);
			Assert.Contains("rankingrange_text: 0-100", s);
			Assert.StartsWith("1.\n2.\n", Board(1).rank_text.text);
			Assert.StartsWith("1999\n1998\n", Board(1).score_text.text);
			Assert.StartsWith("p1\np2\n", Board(1).name_text.text);
			Assert.StartsWith("101.\n", Board(2).rank_text.text);
			Assert.Equal("1899\n", Board(2).score_text.text);
			Assert.Equal("p101\n", Board(2).name_text.text);
			Assert.Null(Board(3));
			// This is the x of the page on show; after each swipe or dot tap, the newly shown page
			// must sit at this same x.
			float shown = Board(1).transform.position.x;

			// Dragging left by 100 turns to the next page, whose range line reads 100-200.
			Assert.Contains("rankingrange_text: 100-200", p.Do("drag touchpanel -100 0", "wait 2", "texts"));
			Assert.Equal(shown, Board(2).transform.position.x, 0);
			// Touching the nav dot brings the board back to page 1.
			Assert.Contains("rankingrange_text: 0-100", p.Do("touch Nav_Circle_Button", "wait 2", "texts"));
			Assert.Equal(shown, Board(1).transform.position.x, 0);

			// Xbutton leaves the board for the shop scene.
			Assert.Equal("4_StoreScene", p.Do("touch Xbutton", "scene").Trim());
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void MyTopScoreIsMyOwnRowEvenWhenIAmLast()
	{
		using (Play p = new Play())
		{
			// One other player at 900 is above the local 500, so the local player's rank is 2, the
			// last row.
			Post(p, 1, 900);
			p.Boot();
			p.Do("wait 3");
			// This is a lost score of 500 with the second field that the game accepts, (500 + 158)
			// * 3 = 1974; the second Boot resends it as this player's score.
			PlayerPrefs.SetString("Lo_SSatError", "500," + (500 + 158) * 3);
			p.Boot();
			p.Do("wait 3", "load Ranking", "wait 1");
			string s = p.Do("texts");
			Assert.Contains("myrank_text: 2", s);
			Assert.Contains("myTopScore_text: 500", s);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void TheBoardOpensOnMyPageTurnsWholePagesAndScrollsByTheDrag()
	{
		using (Play p = new Play())
		{
			// With 101 scores above 500, the local 500 ranks 102nd, so the board should open on
			// page 2 (100-200).
			for (int i = 1; i <= 101; i++) Post(p, i, 2000 - i);
			p.Boot();
			p.Do("wait 3");
			PlayerPrefs.SetString("Lo_SSatError", "500," + (500 + 158) * 3);
			p.Boot();
			p.Do("wait 3", "load Ranking", "wait 3");
			Ranking_Logic rl = Object.FindObjectOfType<Ranking_Logic>();
			// The builder puts page 1's board at x 240; the page shown is the one there.
			Assert.Contains("rankingrange_text: 100-200", p.Do("texts"));
			Assert.Equal(240, Board(2).transform.position.x, 0);
			// A page turned again while the board still slides ends on that page.
			p.Do("drag touchpanel 100 0", "drag touchpanel -100 0", "wait 3");
			Assert.Equal(240, Board(2).transform.position.x, 0);
			// A vertical drag of 60 scrolls the moving board instead of turning a page, and the
			// board ends between 40 and 60.
			p.Do("drag touchpanel 0 60", "wait 1");
			Assert.InRange(rl.theMovingBoard.position.y, 40, 60);
			Assert.Empty(Engine.errors);
		}
	}
}
