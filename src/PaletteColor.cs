/// <summary>
/// Color roles within a palette, numbered zero to eight in order.
/// </summary>
public enum PaletteColor
{
	Background,
	Primary,
	Secondary,
	Effect,
	TransparentBG,
	Text,
	Panel,
	PanelHighlight,
	BackgroundDimmed
}
