// Stand-in for the crash-reporting plug-in's start-up script: it keeps the user it is given and
// whether reporting is on; no report is sent anywhere.
using UnityEngine;

public class UnityRayGunInit : MonoBehaviour
{
	private bool m_bUseRaygun;
	private string m_sUser;

	public void UseRaygun(bool bUse)
	{
		m_bUseRaygun = bUse;
	}

	public void SetRaygunClientUser(int nDisplayNo, int nCharacterAccountId)
	{
		m_sUser = nDisplayNo + "_" + nCharacterAccountId;
	}

	public void RegisterLogCallBack()
	{
		if (m_bUseRaygun)
		{
			Debug.Log("[Raygun] crash reports for " + m_sUser + " are not sent");
		}
	}
}
