/*
 * Keeps a name and score list for each difficulty in persistent storage as one string with one
 * "name:score," per entry, stored under local_leaderboard joined to the difficulty name. save
 * appends an entry. getEntries parses the string back and sorts it, highest score first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public static class LocalLeaderboard
{
	static string leaderboardID = "local_leaderboard"; 

	static string getCurrentDifficultyLeaderboard()
	{
		return leaderboardID + "_" + Difficulty.getDifficultyName();
	}

	static string getDifficultyLeaderboard(int difficulty)
	{
		return leaderboardID + "_" + Difficulty.getDifficultyName(difficulty);
	}

	public static void save(string name, int score, int difficulty)
	{
		save(name, (float)score, difficulty);
	}

	public static void save(string name, float score, int difficulty)
	{
		name = cleanseName(name);
		
		string storedData = load(difficulty);
		
		// Appends "name:score," to the stored string, so no old entries are ever removed or
		// replaced.
		// The score is written with a point whatever the locale, as a decimal comma would split the
		// entry.
		storedData += name + ":" + score.ToString(CultureInfo.InvariantCulture) + ",";
		
		PersistentStorage.saveData(getDifficultyLeaderboard(difficulty), storedData);
	}

	/// <summary>
	/// Removes the two separator characters so a name cannot break the stored format.
	/// </summary>
	static string cleanseName(string name)
	{
		name = name.Replace(",", string.Empty);
		name = name.Replace(":", string.Empty);
		return name;
	}

	public static string load(int difficulty)
	{
		return PersistentStorage.loadData(getDifficultyLeaderboard(difficulty), string.Empty);
	}

	public static string load()
	{
		return PersistentStorage.loadData(getCurrentDifficultyLeaderboard(), string.Empty);
	}


	public static LocalLeaderboardEntry[] getEntries(int difficulty)
	{
		string data = load(difficulty);
		
		// With no stored data the result is null, not an empty array, so callers must check for
		// null.
		if ( data == string.Empty )
		{
			return null;
		}

		string[] components = data.Split(',');

		List<LocalLeaderboardEntry> entries = new List<LocalLeaderboardEntry>();

		// The trailing comma leaves an empty last element, which the loop stops before.
		// "Ann:30,Bob:50," splits into three parts and, after sorting, yields Bob 50 and then Ann
		// 30.
		for ( int i = 0; i < components.Length - 1; i++ )
		{
			string[] component = components[i].Split(':');

			if ( component.Length != 2 )
			{
				continue;
			}

			float score = 0.0f;

			// A score that fails to parse is kept as 0.
			float.TryParse(component[1], NumberStyles.Float, CultureInfo.InvariantCulture, out score );

			LocalLeaderboardEntry entry = new LocalLeaderboardEntry(component[0], score);
			entries.Add(entry);
		}

		entries.Sort();

		return entries.ToArray();
	}

	public static LocalLeaderboardEntry[] getEntries()
	{
		return getEntries(Difficulty.getCurrentDifficulty());
	}
}
