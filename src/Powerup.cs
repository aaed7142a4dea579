/// <summary>
/// Powerup kinds numbered zero to nine in declaration order.
/// </summary>
public enum Powerup
{
	Freeze,
	Speed,
	StarMode,
	SuperSize,
	PowerupsDensity,
	FrenzyDuration,
	SuperHoe,
	SuperHammer,
	SuperLightning,
	Shotgun
}
