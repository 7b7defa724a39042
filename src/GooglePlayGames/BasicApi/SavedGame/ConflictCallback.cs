/*
 * Callback that receives both conflicting saved-game versions, as metadata and bytes, plus a
 * resolver for choosing one.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);
}
