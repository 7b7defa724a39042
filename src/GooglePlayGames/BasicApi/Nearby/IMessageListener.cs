/*
 * Callbacks for a remote endpoint disconnecting and for incoming message bytes, flagged reliable
 * or not.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public interface IMessageListener
    {
        void OnRemoteEndpointDisconnected(string remoteEndpointId);

        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);
    }
}
