namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Values 0 to 4 match QuestClaimMilestoneStatus. Only 5 and 6 are specific to accepting.
    /// </summary>
    public enum QuestAcceptStatus
    {
        Success = 0,
        BadInput = 1,
        InternalError = 2,
        NotAuthorized = 3,
        Timeout = 4,

        /// <summary>
        /// Indicates the quest requested for accept is no longer available.
        /// </summary>
        QuestNoLongerAvailable = 5,
        /// <summary>
        /// Indicates the quest requested for accept has not started yet.
        /// </summary>
        QuestNotStarted = 6
    }
}
