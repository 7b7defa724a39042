/*
 * Saved-game request results: 1 for success, negative values for timeout, internal, authentication
 * or bad-input errors.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        TimeoutError = -1,

        InternalError = -2,

        AuthenticationError = -3,

        BadInputError = -4
    }
}
