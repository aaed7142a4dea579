/// <summary>
/// Looping sound identifiers, numbered from zero with Default first.
/// </summary>
public enum LoopAudioID
{
	Default,
	EnemyAlert,
	Frenzy,
	WhirlWind,
	StarModeLoop
}
