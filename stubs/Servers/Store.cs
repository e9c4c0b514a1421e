// Stand-in for the app store's billing behind the native layer's Charge: it answers unpaid; only a test's own MarkPaid call lets one purchase complete.
using System.Collections.Generic;
using LitJson;

namespace Servers
{
	public class Store
	{
		/// <summary>The reply code of a purchase that did not complete (ChargeNAResponse's cancel).</summary>
		const int kResult_Canceled = 101;

		readonly List<string> m_paid = new List<string>();

		/// <summary>Lets the next purchase of the product complete. For tests only.</summary>
		public void MarkPaid(string sInAppProductKey)
		{
			lock (m_paid)
				m_paid.Add(sInAppProductKey);
		}

		internal void Charge(JsonData request, JsonData reply)
		{
			string sInAppProductKey = WebStandIn.Text(request, "inAppProductKey");
			bool bPaid;
			lock (m_paid)
				bPaid = m_paid.Remove(sInAppProductKey);

			if (bPaid)
			{
				reply["result"] = 0;
				reply["logId"] = request["logId"];
			}
			else
			{
				reply["result"] = kResult_Canceled;
				reply["errMsg"] = "Not paid.";
			}
		}
	}
}
