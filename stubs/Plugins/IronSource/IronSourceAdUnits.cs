// Stands in for the IronSource ads SDK (not in the tree): IronSourceAdUnits, the names of the ad units init takes.
public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
	public const string OFFERWALL = "offerwall";
}
