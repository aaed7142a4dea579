/// <summary>
/// Character identifiers numbered 1 to 24; zero matches no named value.
/// </summary>
public enum CharacterID
{
	Steve = 1,
	Budo,
	Ninja,
	Robocopier,
	Secu,
	SalaryMan,
	Secretary,
	Skeleton,
	Sumo,
	SuperHeroine,
	Teddy,
	Stickman,
	Wizard,
	Voxel,
	Nerd,
	Knight,
	Alien,
	Delivery,
	Janitor,
	SalesGuy,
	Accountant,
	OfficeDino,
	Gorilla,
	Briefcase
}
