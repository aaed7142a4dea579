/// <summary>
/// Game and menu state identifiers: 0 to 15 in order, then 17, 20, 21 and 666 set explicitly.
/// </summary>
public enum GameStateID
{
	PreGame,
	Options,
	CharacterSelect,
	Leaderboards,
	Play,
	Pause,
	PostGame,
	EndGameWait,
	WeaponSelect,
	UpgradeShop,
	FreeGift,
	WinPrize,
	EarnCoins,
	CharacterTrial,
	RateGameState,
	InterstitialAdState,
	SuperWeaponSelect = 17,
	AnyMenuState = 20,
	AnyGameState = 21,
	DevOptions = 666
}
