/*
 * Quest lifecycle states numbered 1 to 6, from upcoming through accepted to completed, expired or
 * failed.
 */
namespace GooglePlayGames.BasicApi.Quests
{
    public enum QuestState
    {
        Upcoming = 1,
        Open = 2,
        Accepted = 3,
        Completed = 4,
        Expired = 5,
        Failed = 6,
    }
}
