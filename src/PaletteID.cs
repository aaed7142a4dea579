/// <summary>
/// Palette identifiers numbered zero to five, with Default first.
/// </summary>
public enum PaletteID
{
	Default,
	Monochrome,
	Disabled,
	Orange,
	SmashyRed,
	DarkGrey
}
