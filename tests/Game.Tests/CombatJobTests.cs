using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using Xunit;

public class CombatJobTests
{
	// From the title menu to the Home Base, up to its elevator, and through the character select (slot: Hobo 2.6, Soldier 3.4) to floor 1.
	private static string ToFloor(string slot)
	{
		// Only the Hobo slot is clicked once. Any other slot gets a second click two frames after
		// the first.
		string pick = slot == "2.6" ? "click CharacterSelectSlot (2.6)\n" : "click CharacterSelectSlot (" + slot + ")\nframes 2\nclick CharacterSelectSlot (" + slot + ")\n";
		return "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 78\nrelease MoveUpK\npress InteractK\nframes 10\n" + pick + "frames 199\n";
	}

	private static string Repeat(string s, int n) => string.Concat(Enumerable.Repeat(s, n));

	// The agents printed by the Nth agents command: name -> (health, the rest of the line).
	private static Dictionary<string, (float health, string state)> Agents(GameRun run, int n)
	{
		// Piece 0 is everything before the first agents command, so listing n (counted from 0) is
		// piece n+1. Each piece runs on to the next agents command.
		string part = run.Output.Split("> agents\n")[n + 1];
		Dictionary<string, (float, string)> agents = new Dictionary<string, (float, string)>();
		// The lazy name stops at the first " at ". Group 3 keeps its leading space, as in " rel
		// Hateful goal Battle".
		foreach (Match m in Regex.Matches(part, @"^Agent (.+?) at \S+ \S+ health (\S+)(.*)$", RegexOptions.Multiline))
		{
			// InvariantCulture reads the dot decimal whatever the host's locale. A later line for
			// the same name overwrites an earlier one.
			agents[m.Groups[1].Value] = (float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), m.Groups[3].Value);
		}
		return agents;
	}

	// The NPCs whose health went down between two agents listings, with their state in the second.
	private static List<string> Hurt(GameRun run, int before, int after)
	{
		var a = Agents(run, before);
		var b = Agents(run, after);
		// Player1 is left out, and so is any agent absent from the earlier listing. Each entry is
		// the name with its number, then the state from the later listing.
		return b.Where(e => e.Key != "Player1" && a.ContainsKey(e.Key) && e.Value.health < a[e.Key].health).Select(e => e.Key + e.Value.state).ToList();
	}

	// On floor 1 the Soldier walks west, down under the shop's south-east corner, west and up through its door (seed 63: the shop
	// west of the start, its door at 25.28 12.80) to an NPC (the shopkeeper) and punches it: it loses health and turns hostile; then it fights
	// back with its shotgun: it battles the player, whose health goes down under its shots; shot down with the machine gun, it flees and runs off.
	[Fact]
	public void PunchedNpcTurnsHostileAndHurtsThePlayer()
	{
		GameRun run = GameRun.Start(ToFloor("3.4") + "agents\n" + StoryJobTests.Walk("Left 100 Down 40 Left 48 Up 62") + "mouse 960 1000\npress AttackK\n" + Repeat("frames 3\npos BulletShotgun*\n", 20)
			+ "agents\nframes 30\nagents\nmouse 700 800\npress SelectNextK\nframes 13\n" + Repeat("press AttackK\nframes 10\n", 5) + "frames 60\nagents\nframes 60\nagents\nquit\n");
		// Exactly one hurt NPC may be hateful; any other count fails here.
		string hurt = Assert.Single(Hurt(run, 0, 1), h => h.Contains("rel Hateful"));
		// Cuts up to and including the first ')', keeping "Name (N)" without the state.
		string keeper = hurt.Substring(0, hurt.IndexOf(')') + 1);
		Assert.Contains("ADDRELHATE: " + keeper + " (Agent) - Player1 (Agent)", run.Output);
		Assert.Contains("goal Battle", hurt);
		Assert.NotEmpty(run.Positions("BulletShotgun(Clone)"));
		// Health must fall strictly: listing 0 above 1, and 1 above 2.
		Assert.True(Agents(run, 0)["Player1"].health > Agents(run, 1)["Player1"].health && Agents(run, 1)["Player1"].health > Agents(run, 2)["Player1"].health, run.Output);
		// Pieces 4 and 5 are listings 3 and 4, 60 frames apart. The keeper must be listed with
		// goal Flee in both.
		Vector2[] fleeing = new[] { 4, 5 }.Select(n => Regex.Match(run.Output.Split("> agents\n")[n], "^Agent " + Regex.Escape(keeper) + @" at (\S+) (\S+) .* goal Flee$", RegexOptions.Multiline))
			.Select(m => new Vector2(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture))).ToArray();
		Assert.True(Vector2.Distance(fleeing[0], fleeing[1]) > 1f, run.Output);
	}

	// The Soldier walks west, down under the shop's south-east corner (seed 63: the shop west of the start, its door at 25.28 12.80 in
	// its south wall), west and up into its door, picks his machine gun and fires north at an NPC (the shopkeeper): a bullet flies off with its
	// light and hits, and what it hits turns hostile.
	[Fact]
	public void SoldierShootsNpcWithMachineGun()
	{
		GameRun run = GameRun.Start(ToFloor("3.4") + "agents\n" + StoryJobTests.Walk("Left 100 Down 40 Left 48 Up 28") + "mouse 960 1000\nframes 5\npress SelectNextK\nframes 10\npress AttackK\nframes 3\npos BulletNormal*\nframes 12\n" + Repeat("press AttackK\nframes 15\n", 2) + "frames 30\nagents\nquit\n");
		List<string> hurt = Hurt(run, 0, 1);
		Assert.NotEmpty(hurt);
		Assert.All(hurt, h => Assert.Contains("rel Hateful", h));
		// The first bullet position, 3 frames after the shot, must lie more than 0.56 north of the
		// door's y of 12.80.
		Assert.True(run.Positions("BulletNormal(Clone)")[0].Y > 13.36f, run.Output);
		Assert.DoesNotContain("Bullet has no LightTemp", run.Output);
	}

	// The punched shopkeeper hunts the Soldier, who ran out of the shop's door and round to the west of its west wall (x 12.48 to
	// 13.12, from y 12.48 up; the shop west of the start, its door reached from below): it paths out of the door and round the wall's corner to him.
	[Fact]
	public void NpcInBattleGoesRoundAWallToThePlayer()
	{
		GameRun run = GameRun.Start(ToFloor("3.4") + "frames 135\n" + StoryJobTests.Walk("Left 100 Down 40 Left 200 Up 60") + "mouse 960 1000\npress AttackK\nhold MoveDownK\nhold MoveLeftK\nframes 30\nrelease MoveLeftK\nframes 20\n"
			+ "release MoveDownK\n" + StoryJobTests.Walk("Left 60 Up 120") + "frames 250\nagents\nquit\n");
		// With no such line the match is empty, and the parse below throws instead of failing the
		// assert.
		string line = Regex.Match(run.Output, @"^Agent Shopkeeper \(\d+\) at .* rel Hateful goal Battle$", RegexOptions.Multiline).Value;
		Match at = Regex.Match(line, @" at (\S+) (\S+) ");
		// x must be west of the wall's west face at 12.48, and y must be above 13.12.
		Assert.True(float.Parse(at.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) < 12.48f && float.Parse(at.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) > 13.12f, run.Output);
	}

	// The Hobo punches the shopkeeper (the Soldier's walk of PunchedNpcTurnsHostileAndHurtsThePlayer, west and up through the shop's
	// door); beaten to death, the player sees "You died" with the keys to go on; going on opens the character select and starts floor 1 again, alive.
	[Fact]
	public void DeadPlayerSeesYouDiedAndStartsAgain()
	{
		// 3000 frames for the shopkeeper to kill the Hobo. Screen 0 is "You died", screen 1 the
		// character select after Submit.
		GameRun run = GameRun.Start(ToFloor("2.6") + "frames 200\n" + StoryJobTests.Walk("Left 100 Down 40 Left 48 Up 62") + "mouse 960 1000\npress AttackK\nframes 3000\nagents\nscreen\npress UISubmit\nframes 30\nscreen\nclick CharacterSelectSlot (2.6)\nframes 200\nagents\nquit\n");
		Assert.Contains("dead", Agents(run, 0)["Player1"].state);
		Assert.Equal("E_YouDied", run.Shown("QuestNotificationTextHolder", "QuestNotificationText", 0));
		Assert.Contains("CharacterSelectSlot (2.6) [button]", run.Screens[1]);
		// The restarted floor gives the Hobo full health again.
		Assert.Equal(100f, Agents(run, 1)["Player1"].health);
	}

	// Two players: at the elevator player 1 picks the Soldier and player 2 (a gamepad) accepts with Interact; on floor 1 player 1
	// steps above player 2 and shoots him down against the floor's south wall, dead, and he comes back as a ghost; player 1 walks east and north
	// into the shop's door (seed 2's floor has it north-east of the start), borrows the shopkeeper's money, steps back down to the ghost, that
	// followed him to below the shop's door (106 frames down end 0.2 below it), and pays the ghost's Revive: player 2 lives again.
	[Fact]
	public void SecondPlayersGhostIsRevivedForMoney()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick ControllerSelect2\nclick StartButton2\nframes 100\nhold MoveUpK\nframes 78\nrelease MoveUpK\n"
			+ "press InteractK\nframes 10\nclick CharacterSelectSlot (3.4)\nframes 2\nclick CharacterSelectSlot (3.4)\nframes 5\npress InteractJ\nframes 249\nmouse 960 100\nframes 5\npress SelectNextK\nframes 10\n"
			+ StoryJobTests.Walk("Up 18 Right 16") + Repeat("press AttackK\nframes 10\n", 34) + "frames 200\nagents\n" + StoryJobTests.Walk("Right 136 Up 150")
			+ Repeat("hold MoveUpK\nframes 4\nrelease MoveUpK\npress InteractK\nframes 1\n", 30) + "frames 10\nclick ObjectButton2\nframes 30\nhold MoveDownK\nframes 106\nrelease MoveDownK\npress InteractK\nframes 10\nscreen\nclick ObjectButton1\nframes 30\nagents\nscreen\nquit\n", seed: 2);
		// In listing 0, Player2 is at 0 health and shown as a ghost.
		Assert.Equal((0f, " ghost rel Aligned goal InitialGoal"), Agents(run, 0)["Player2"]);
		Assert.Equal("E_Revive - $60", run.Shown("ObjectButton1", "Text", 0));
		Assert.Equal((100f, " rel Aligned goal InitialGoal"), Agents(run, 1)["Player2"]);
		// 40 is the money left after the $60 Revive.
		Assert.Equal("40", run.Shown("MoneySlot", "MoneyText", 1));
	}

	// The Soldier (seed 63: at 35.20 14.08 by the east wall) waits out two explosions on the floor, picks his grenade (second weapon) and
	// throws it to the left: it flies off and explodes there; the next two throws explode too, and 2 of his 5 grenades are left. On seed 7's
	// floor he steps right and up, and one thrown up at Hobo (43) hits him and explodes beside him.
	[Fact]
	public void SoldierThrowsGrenadeThatExplodes()
	{
		GameRun run = GameRun.Start(ToFloor("3.4") + "frames 300\nmouse 700 631\nframes 5\npress SelectNextK\nframes 10\npress SelectNextK\nframes 10\npos Player1\npos Explosion(Clone)\npress AttackK\nframes 90\npos Explosion(Clone)\n"
			+ Repeat("press AttackK\nframes 90\n", 2) + "screen\nquit\n");
		// No explosion exists before the first throw, so that pos prints the not-found line and
		// adds no position.
		Assert.Contains("Player: no active object named Explosion(Clone)", run.Output);
		Vector2 player = run.Positions("Player1")[0];
		// Only the pos after the first throw found an explosion, so there is exactly one position.
		Vector2 explosion = Assert.Single(run.Positions("Explosion(Clone)"));
		// The explosion must be more than 1 unit left of the player and within 2 units of the
		// player's height.
		Assert.True(explosion.X < player.X - 1f && System.Math.Abs(explosion.Y - player.Y) < 2f, player + " -> " + explosion);
		// Counting starts at the first press AttackK, so the two explosions waited out before it
		// are skipped; one per throw makes 3.
		Assert.Equal(3, Regex.Matches(run.Output.Substring(run.Output.IndexOf("> press AttackK")), "^SpawnExplosion", RegexOptions.Multiline).Count);
		// 5 grenades less 3 throws leaves 2.
		Assert.Equal("2", run.Shown("WeaponSlot", "CountText"));
		Assert.DoesNotContain("Exception", run.Output);
		run = GameRun.Start(ToFloor("3.4") + "mouse 920 870\nframes 5\npress SelectNextK\nframes 10\npress SelectNextK\nframes 10\n" + StoryJobTests.Walk("Right 40 Up 40") + "pos Hobo*\npress AttackK\nframes 90\npos Explosion(Clone)\nquit\n", seed: 7);
		Assert.Contains("ADDRELHATE: Hobo (43) (Agent) - Player1 (Agent)", run.Output);
		// The grenade must explode within 2 units of the Hobo it was thrown at.
		Assert.True(Vector2.Distance(run.Positions("Hobo (43)")[0], Assert.Single(run.Positions("Explosion(Clone)"))) < 2f, run.Output);
	}
}
