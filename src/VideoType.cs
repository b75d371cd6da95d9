/// <summary>
/// Selects what a finished rewarded video gives: a revival or the incentive bonus.
/// </summary>
public enum VideoType
{
	REVIVAL_OFFER,
	INCENTIVE_BONUS
}
