/// <summary>
/// Numbers are explicit, with gaps at 8–9 and 26–29. They differ from GameStateID (Play is 14 here
/// but 4 there), so casting between the two is wrong.
/// </summary>
public enum ValvorioEvent
{
	Default = 0,
	Back = 1,
	Forward = 2,
	StateChange = 3,
	Foo = 4,
	Bar = 5,
	Baz = 6,
	InitiateStateChange = 7,
	PreGame = 10,
	Options = 11,
	Leaderboards = 12,
	CharacterSelect = 13,
	Play = 14,
	Pause = 15,
	PostGame = 16,
	WeaponSelect = 17,
	UpgradeShop = 18,
	SuperWeaponSelect = 19,
	FreeGift = 20,
	WinPrize = 21,
	EarnCoin = 22,
	CharacterTrial = 23,
	AchievementsOverlay = 24,
	Logout = 25,
	PlayerDeath = 30
}
