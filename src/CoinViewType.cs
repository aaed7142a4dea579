/// <summary>
/// Two coin view kinds: FreeGift is zero and EarnCoins is one.
/// </summary>
public enum CoinViewType
{
	FreeGift,
	EarnCoins
}
