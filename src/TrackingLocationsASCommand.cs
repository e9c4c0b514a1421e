/*
 * Requests tracking locations from the auth server using only the base request body.
 * TrackingLocationsASResponse parses the reply and loads it into Config.
 */
using UnityEngine;
using LitJson;


/// <summary>
/// Tracking Location AS명령어
/// </summary>
public class TrackingLocationsASCommand : AuthServerCommand
{
    /// <summary>
	/// 생성자.
	/// </summary>
	public TrackingLocationsASCommand()
		: base("TrackingLocations") {
	}

    protected override AuthServerResponse CreateResponse()
    {
        return new TrackingLocationsASResponse();
    }

    protected override JsonData MakeRequestContent()
    {
        return base.MakeRequestContent();
    }
}
