/// <summary>
/// Character groups; Default is zero, so unset fields read as Default.
/// </summary>
public enum CharacterGroup
{
	Default,
	BuyOnly,
	Mystery
}
