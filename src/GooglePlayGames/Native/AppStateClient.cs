/*
 * Declares slot-based state updates and loads, each reporting through an OnStateLoadedListener.
 */
namespace GooglePlayGames.Native
{
    internal interface AppStateClient
    {
        void UpdateState(int slot, byte[] data, BasicApi.OnStateLoadedListener listener);

        void LoadState(int slot, BasicApi.OnStateLoadedListener listener);
    }
}
