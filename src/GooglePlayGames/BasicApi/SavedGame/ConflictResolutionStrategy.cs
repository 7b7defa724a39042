/*
 * Automatic conflict choices: keep the longest playtime, the original, or the unmerged version.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime = 0,
        UseOriginal = 1,
        UseUnmerged = 2
    }
}
