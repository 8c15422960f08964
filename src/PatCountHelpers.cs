using UnityEngine;

public static class PatCountHelpers
{
	/// <summary>
	/// One to five pats.
	/// </summary>
	public static int NumberOfPatsRequestedByDog()
	{
		return Random.Range(1, 6);
	}

	/// <summary>
	/// Two to seven pats; overlapping the requested count, so the dog may pee before it is reached
	/// or the requested count may come first.
	/// </summary>
	public static int NumberOfPatsBeforeDogPees()
	{
		return Random.Range(2, 8);
	}
}
