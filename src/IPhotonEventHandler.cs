/*
 * Photon's EventData type is imported for event handlers keyed by a byte code.
 */
using ExitGames.Client.Photon;

public interface IPhotonEventHandler
{
	byte Code
	{
		get;
	}

	void HandleEvent( EventData eventData );

	void OnHandleEvent( EventData eventData );
}
