/*
 * Photon's client library supplies the OperationRequest a game state sends, along with its
 * reliability, channel and encryption options.
 */
using ExitGames.Client.Photon;

public interface IGameState
{
	void OnUpdate();

	void SendOperation( OperationRequest request, bool sendReliable, byte channelId, bool encrypt );
}
