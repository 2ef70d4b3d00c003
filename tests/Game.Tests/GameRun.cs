using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

// Runs the built Player as its own process on a command script, with a fresh GAME_DATA folder, and keeps what it printed.
public class GameRun
{
	public string Output;
	public List<string> Screens = new List<string>();
	public string DataDir;
	public int ExitCode;

	private static List<string> made = new List<string>();

	static GameRun()
	{
		// The data folders made by the tests are deleted once the test process exits.
		AppDomain.CurrentDomain.ProcessExit += (s, e) => made.ForEach(dir => Directory.Delete(dir, true));
	}

	// A fresh data folder, deleted when the tests end.
	public static string NewDataDir()
	{
		string dir = Directory.CreateTempSubdirectory("game-test-").FullName;
		// Test classes may run in parallel, so additions to the shared list are locked.
		lock (made)
		{
			made.Add(dir);
		}
		return dir;
	}

	// The Player's Random starts from SEED (63 gives the floor 1 that the tests walk: the shop north of the start); null leaves it to the clock.
	// LOCALE, if given, is its locale (LC_ALL).
	public static GameRun Start(string script, int frameBudget = 6000, string dataDir = null, int? seed = 63, string locale = null)
	{
		// A unique name per run, so parallel runs don't overwrite each other's scripts.
		string scriptFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		File.WriteAllText(scriptFile, script);
		GameRun run = Run(scriptFile, frameBudget, dataDir, seed, null, locale);
		// Deleted only after Run has waited for the Player to exit.
		File.Delete(scriptFile);
		return run;
	}

	// Runs the Player on commands that PLAY sends as it goes: the function it is given sends some lines and returns what the
	// Player printed for them, so that the next lines can answer what the game showed.
	public static GameRun Play(Action<Func<string, string>> play, int frameBudget = 30000, string dataDir = null, int? seed = 63)
	{
		return Run(null, frameBudget, dataDir, seed, play, null);
	}

	private static GameRun Run(string scriptFile, int frameBudget, string dataDir, int? seed, Action<Func<string, string>> play, string locale)
	{
		GameRun run = new GameRun();
		run.DataDir = dataDir ?? NewDataDir();
		ProcessStartInfo psi = new ProcessStartInfo("dotnet");
		psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
		if (scriptFile != null)
		{
			psi.ArgumentList.Add("--script");
			psi.ArgumentList.Add(scriptFile);
		}
		psi.ArgumentList.Add("--frames");
		psi.ArgumentList.Add(frameBudget.ToString());
		if (seed != null)
		{
			psi.ArgumentList.Add("--seed");
			psi.ArgumentList.Add(seed.ToString());
		}
		psi.Environment["GAME_DATA"] = run.DataDir;
		if (locale != null)
		{
			psi.Environment["LC_ALL"] = locale;
		}
		psi.RedirectStandardOutput = true;
		psi.RedirectStandardError = true;
		psi.RedirectStandardInput = true;
		using (Process p = Process.Start(psi))
		{
			// Stderr is drained while stdout is read, so neither pipe fills up and stalls the
			// Player.
			var err = p.StandardError.ReadToEndAsync();
			if (play != null)
			{
				StringBuilder printed = new StringBuilder();
				int sent = 0;
				play(lines =>
				{
					int from = printed.Length;
					// Each batch ends with a pos for an object named ~N that no scene has. Its
					// not-found line marks the batch's end, e.g. "Player: no active object named
					// ~3" for the third batch.
					string end = "Player: no active object named ~" + ++sent;
					p.StandardInput.Write(lines + (lines.EndsWith("\n") ? "" : "\n") + "pos ~" + sent + "\n");
					p.StandardInput.Flush();
					string line;
					// Also stops if the Player closes its output.
					while ((line = p.StandardOutput.ReadLine()) != null && line != end)
					{
						printed.Append(line).Append('\n');
					}
					return printed.ToString(from, printed.Length - from);
				});
				p.StandardInput.WriteLine("quit");
				run.Output = printed.ToString();
			}
			p.StandardInput.Close();
			// For scripted runs Output is still null here, so it becomes just the text that was
			// read.
			run.Output += p.StandardOutput.ReadToEnd();
			// The Player is killed if it has not exited within 120 s.
			if (!p.WaitForExit(120000))
			{
				p.Kill(true);
				throw new TimeoutException("Player did not stop:\n" + run.Output);
			}
			// Stderr goes after all of stdout, so it never splits a listing.
			run.Output += err.Result;
			run.ExitCode = p.ExitCode;
		}
		// [1..] skips the text before the first screen. Each screen ends before the next echoed
		// command ("\n> "), keeping its last newline.
		foreach (string part in run.Output.Split("> screen\n")[1..])
		{
			int end = part.IndexOf("\n> ");
			run.Screens.Add(end < 0 ? part : part.Substring(0, end + 1));
		}
		return run;
	}

	public string Screen => Screens[Screens.Count - 1];

	public string DataFile(string relative) => Path.Combine(DataDir, relative);

	// The positions printed by the pos commands for NAME, in order.
	public List<Vector2> Positions(string name)
	{
		List<Vector2> list = new List<Vector2>();
		foreach (Match m in Regex.Matches(Output, "^" + Regex.Escape(name) + " at (\\S+) (\\S+)$", RegexOptions.Multiline))
		{
			list.Add(new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)));
		}
		return list;
	}

	// The text shown by the child CHILD of the first object NAME on the last screen (or screen number N), or null.
	public string Shown(string name, string child, int n = -1)
	{
		// n < 0 means the last screen.
		string[] lines = (n < 0 ? Screen : Screens[n]).Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string t = lines[i].TrimStart();
			// The name alone, or followed by a space or a colon, so "Clock" does not match
			// "ClockText".
			if (t == name || t.StartsWith(name + " ") || t.StartsWith(name + ":"))
			{
				int depth = lines[i].Length - t.Length;
				// Only lines indented deeper than the object, that is its children, are searched.
				for (int j = i + 1; j < lines.Length && lines[j].Length - lines[j].TrimStart().Length > depth; j++)
				{
					if (lines[j].TrimStart().StartsWith(child + ": \""))
					{
						// +3 skips the ': "' after the child's name, and the closing quote is
						// trimmed.
						return lines[j].TrimStart().Substring(child.Length + 3).TrimEnd('"');
					}
				}
				// Only the first object with that name is searched, even if a later one has the
				// child.
				return null;
			}
		}
		return null;
	}
}
