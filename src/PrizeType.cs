/// <summary>
/// Three prize kinds (character, weapon and token) numbered zero to two.
/// </summary>
public enum PrizeType
{
	CharacterPrize,
	WeaponPrize,
	TokenPrize
}
