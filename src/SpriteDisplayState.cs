/// <summary>
/// Enabled is 0, so an unset field reads as Enabled.
/// </summary>
public enum SpriteDisplayState
{
	Enabled,
	Disabled
}
