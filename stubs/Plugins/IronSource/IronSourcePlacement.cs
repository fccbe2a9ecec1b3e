// Stands in for the IronSource ads SDK (not in the tree): IronSourcePlacement, the placement a rewarded video paid out for.
public class IronSourcePlacement
{
	readonly string placementName;
	readonly string rewardName;
	readonly int rewardAmount;

	public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
	{
		this.placementName = placementName;
		this.rewardName = rewardName;
		this.rewardAmount = rewardAmount;
	}

	public string getPlacementName() { return placementName; }
	public string getRewardName() { return rewardName; }
	public int getRewardAmount() { return rewardAmount; }

	public override string ToString() { return placementName + " : " + rewardName + " : " + rewardAmount; }
}
