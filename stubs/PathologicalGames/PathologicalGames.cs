// Stand-in for the PathologicalGames namespace (PoolManager, not rebuilt): the game's scripts only import
// it (`using PathologicalGames;`) and use none of its types, so one empty placeholder type makes the
// namespace exist.
namespace PathologicalGames
{
    /// <summary>Placeholder so that the namespace exists; not part of PoolManager.</summary>
    public static class PathologicalGamesPlaceholder
    {
    }
}
