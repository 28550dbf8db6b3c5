/*
 * A stored leaderboard name and score, ordered so that sorting puts higher scores first.
 */
using UnityEngine;
using System;

public class LocalLeaderboardEntry : IEquatable<LocalLeaderboardEntry>, IComparable<LocalLeaderboardEntry>
{

	string name = string.Empty;
	float score;

	public LocalLeaderboardEntry(string name, float score) 
	{

		this.name = name;
		this.score = score;	
	}

	public string getName()
	{
		return name;
	}

	public float getScore()
	{
		return score;
	}

	public override bool Equals(object obj)
	{
		if ( obj == null ) 
		{
			return false;
		}

		LocalLeaderboardEntry entryObj = obj as LocalLeaderboardEntry;
		
		if ( entryObj == null ) 
		{
			return false;
		}

		return Equals(entryObj);

	}

	public bool Equals(LocalLeaderboardEntry other)
	{
		if (other == null)
		{
			return false;
		}

		// Equality compares the score only, so two entries with different names and the same score
		// are equal.
		return score.Equals(other.score);
		
	}

	public int CompareTo(LocalLeaderboardEntry comparePart)
	{
		if ( comparePart == null )
		{
			return 1;
		}

		// The comparison is reversed to sort in descending order, and any entry sorts after null.
		return comparePart.score.CompareTo(score);
	}

}
