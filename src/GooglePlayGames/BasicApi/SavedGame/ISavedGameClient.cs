/*
 * Declares the saved-game operations, which all report through callbacks. It covers the selection
 * and browsing UIs, opening a file by name with automatic or manual conflict handling, and reading
 * a save's bytes. It also covers committing a metadata update together with new bytes. Each open
 * call takes a DataSource, so the caller decides whether cached data may be used.
 */
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient
    {
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);

        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback resolverCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> callback);

        void ShowAllSavedGamesUI(Action<SelectUIStatus> callback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }
}
