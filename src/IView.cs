/// <summary>
/// View contract exposing its controller, leveled logging, and a disconnect notice with a message.
/// </summary>
public interface IView
{
	IViewController Controller { get; }

	void LogDebug( string message );

	void LogError( string message );

	void LogError( System.Exception exception );

	void LogInfo( string message );

	void Disconnected( string message );
}
