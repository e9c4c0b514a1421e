/*
 * Photon's OperationResponse type is imported for response handlers keyed by a byte code.
 */
using ExitGames.Client.Photon;

public interface IPhotonOperationHandler
{
	byte Code
	{
		get;
	}

	void HandleResponse( OperationResponse response );

	void OnHandleResponse( OperationResponse response );
}
