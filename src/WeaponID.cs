/// <summary>
/// Numbering starts at 1, so 0 names no weapon. Shotgun is 30.
/// </summary>
public enum WeaponID
{
	BatBaseball = 1,
	BatAluminum,
	BatNerf,
	BatCricket,
	GolfClub,
	HockeyStick,
	BastardSword,
	Katana,
	LightBlade,
	FireAxe,
	MorningStar,
	Hammer,
	HammerNuke,
	Crowbar,
	PipeWrench,
	Hoe,
	FloorLamp,
	Broom,
	VacuumCleaner,
	FloorMachine,
	Ruler,
	BigPen,
	Guitar,
	Bolt,
	BattleAxe,
	Claymore,
	Scimitar,
	SwordPixel,
	Woldo,
	Shotgun
}
