namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Non-failures are positive and failures negative, so 0 is not a named status.
    /// </summary>
    public enum SelectUIStatus
    {
        // *** Transient States
        /// <summary>
        /// Indicates the user selected the saved game.
        /// </summary>
        SavedGameSelected = 1,

        UserClosedUI = 2,
        // *** Transient States

        // *** Terminal failure states
        InternalError = -1,

        TimeoutError = -2,

        AuthenticationError = -3,

        BadInputError = -4,
        // *** Terminal failure states
    }
}
