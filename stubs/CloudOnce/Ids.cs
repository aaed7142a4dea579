// Stand-in for the IDs that CloudOnce generates for the game (not rebuilt): the achievements and the
// leaderboard the game's scripts name (Achievements.RoomCount ..., Leaderboards.LeaderBoard, reached
// through `using Trollpants.CloudOnce;`), and the types they are. Unlocks and submits go to the Cloud
// stand-in, which keeps them in memory (see Cloud.cs).
namespace Trollpants.CloudOnce
{
    public static class Achievements
    {
        public static readonly UnifiedAchievement RoomCount = new UnifiedAchievement("RoomCount");
        public static readonly UnifiedAchievement DestroyEnemies = new UnifiedAchievement("DestroyEnemies");
        public static readonly UnifiedAchievement UpgradePowerUp = new UnifiedAchievement("UpgradePowerUp");
        public static readonly UnifiedAchievement UnlockWeapon = new UnifiedAchievement("UnlockWeapon");
        public static readonly UnifiedAchievement UnlockCharacter = new UnifiedAchievement("UnlockCharacter");
    }

    public static class Leaderboards
    {
        public static readonly UnifiedLeaderboard LeaderBoard = new UnifiedLeaderboard("LeaderBoard");
    }

    /// <summary>One achievement; its id is the name the game uses.</summary>
    public sealed class UnifiedAchievement
    {
        readonly string id;

        internal UnifiedAchievement(string id) { this.id = id; }

        public void Unlock() { Cloud.Unlock(id); }

        public override string ToString() { return id; }
    }

    /// <summary>One leaderboard; its id is the name the game uses.</summary>
    public sealed class UnifiedLeaderboard
    {
        readonly string id;

        internal UnifiedLeaderboard(string id) { this.id = id; }

        public void SubmitScore(long score) { Cloud.Submit(id, score); }

        public override string ToString() { return id; }
    }
}
