namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Values 0 to 4 match QuestAcceptStatus. Only 5 and 6 differ.
    /// </summary>
    public enum QuestClaimMilestoneStatus
    {
        Success = 0,
        BadInput = 1,
        InternalError = 2,
        NotAuthorized = 3,
        Timeout = 4,

        /// <summary>
        /// Indicates the milestone requested to be claimed has already been claimed.
        /// </summary>
        MilestoneAlreadyClaimed = 5,
        MilestoneClaimFailed = 6
    }
}
