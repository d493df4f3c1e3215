using UnityEngine;

/// <summary>
/// Class for storing the data on a Daily Reward
/// </summary>
public class DailyReward
{
	/// <summary>
	/// Weight is set for every reward but the pick in Spin is uniform, so changing it alone does
	/// not change the odds.
	/// </summary>
	public DailyType type;
	public int value;
	public float Weight;

	public DailyReward(DailyType type, int value, float weight)
	{
		this.type = type;
		this.value = value;
		this.Weight = weight;
	}
}
