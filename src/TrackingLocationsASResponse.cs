/*
 * On a 0 result, decodes the base64 trackingLocations string into a WPDTrackingLocations and
 * rebuilds Config.instance.TrackingLocationList from it. Each entry becomes a TrackingLocation
 * holding the location id, a platform-specific tracking id, the common tracking id and the
 * multipleCalling flag. Config.instance.PlatformID decides which tracking id column is read.
 * Platforms other than Android, iOS and MyCard leave the list empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using WebCommon;

public class TrackingLocationsASResponse : AuthServerResponse {

    /// <summary>
	/// 트래킹 위치 (명령결과가 0일 때에만 설정됩니다.)
	/// </summary>
	WPDTrackingLocations m_trackingLocations;

    /// <summary>
    /// 생성자.
    /// </summary>
	public TrackingLocationsASResponse(){
	}

    /// <summary>
    /// 트래킹 위치.
    /// </summary>
    public WPDTrackingLocations TrackingLocations
    {
		get{
			return m_trackingLocations;
		}
	}

    /// <summary>
    /// 응답 본문을 해석 (오버라이드 필수)
    /// </summary>
	protected override void HandleBody ()
	{
		base.HandleBody ();
		
		int r = LitJsonUtil.GetIntProperty(m_joContent, "result");
		if(r==0)
		{
			string trackingLocationsBase64String = LitJsonUtil.GetStringProperty (m_joContent, "trackingLocations");
			
			m_trackingLocations = new WPDTrackingLocations ();
			// The decoded object keeps all columns for the TrackingLocations property, whatever
			// the platform.
			m_trackingLocations.DeserializeFromBase64String (trackingLocationsBase64String);

			//트래킹 위치를 로드한다.
			Config.instance.TrackingLocationList = new List<TrackingLocation> ();
			if (m_trackingLocations != null) {
                // Only the tracking id column changes per platform; locationId, commonTrackingId
                // and multipleCalling are copied the same way in every branch, and each string is
                // trimmed.
                switch (Config.instance.PlatformID)
                {
                    // Android reads aosTrackingId.
                    case EnPlatformID.ANDROID:
                        for (int i = 0; i < m_trackingLocations.trackingLocations.Length; i++)
                        {
                            // For example, an entry whose locationId has surrounding spaces is
                            // stored with those spaces removed, alongside its trimmed
                            // aosTrackingId.
                            Config.instance.TrackingLocationList.Add(new TrackingLocation(m_trackingLocations.trackingLocations[i].locationId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].aosTrackingId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].commonTrackingId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].multipleCalling));
                        }
                        break;
                    // iOS reads iosTrackingId.
                    case EnPlatformID.IOS:
                        for (int i = 0; i < m_trackingLocations.trackingLocations.Length; i++)
                        {
                            Config.instance.TrackingLocationList.Add(new TrackingLocation(m_trackingLocations.trackingLocations[i].locationId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].iosTrackingId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].commonTrackingId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].multipleCalling));
                        }
                        break;
                    // TW_MYCARD reads myCardTrackingId.
                    case EnPlatformID.TW_MYCARD:
                        for (int i = 0; i < m_trackingLocations.trackingLocations.Length; i++)
                        {
                            Config.instance.TrackingLocationList.Add(new TrackingLocation(m_trackingLocations.trackingLocations[i].locationId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].myCardTrackingId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].commonTrackingId.Trim(),
                                                                                          m_trackingLocations.trackingLocations[i].multipleCalling));
                        }
                        break;
                    // Any other platform adds nothing, leaving TrackingLocationList as the new
                    // empty list.
                    default:
                        break;
                }
			}
		}
	}
}
