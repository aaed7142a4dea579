/// <summary>
/// Music track identifiers; GameMusic, at zero, is the only one.
/// </summary>
public enum MusicId
{
	GameMusic
}
