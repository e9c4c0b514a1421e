// Stand-in for the Tapjoy ad service's client (TapjoyUnity.Tapjoy, TJPlacement). The service can't
// be had here: it never connects, has no offers, and no currency is earned.
namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();

		public delegate void OnConnectFailureHandler();

		// Neither is raised: nothing here connects to the service.
		public static event OnConnectSuccessHandler OnConnectSuccess;
		public static event OnConnectFailureHandler OnConnectFailure;

		static int s_userLevel;
		static string s_userId;
		static readonly string[] s_cohortVariables = new string[5];

		public static void SetUserLevel(int userLevel)
		{
			s_userLevel = userLevel;
		}

		public static void SetUserID(string userId)
		{
			s_userId = userId;
		}

		// Slots 1 to 5.
		public static void SetUserCohortVariable(int variableIndex, string value)
		{
			if (variableIndex >= 1 && variableIndex <= s_cohortVariables.Length)
				s_cohortVariables[variableIndex - 1] = value;
		}
	}

	public class TJPlacement
	{
		readonly string m_name;

		TJPlacement(string name)
		{
			m_name = name;
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		// Asks the service for an offer; there is none, so the content is never ready.
		public void RequestContent()
		{
		}

		public bool IsContentReady()
		{
			return false;
		}

		// Shows nothing: no content is ready.
		public void ShowContent()
		{
		}
	}
}
