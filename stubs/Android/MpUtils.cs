// Stands in for Fortumo's Android mp.MpUtils: every payment status is not billed.
using UnityEngine;

namespace AndroidSide
{
	public class MpUtils
	{
		public static void enablePaymentBroadcast(Activity activity, string permission)
		{
			Debug.Log("Fortumo: payment broadcast enabled for " + permission);
		}

		public static void fetchPaymentData(Activity activity, string serviceId, string inAppSecret)
		{
			Debug.Log("Fortumo: no payment data for " + serviceId);
		}

		public static int getNonConsumablePaymentStatus(Activity activity, string serviceId, string appSecret, string productName)
		{
			return (int)mp.MessageStatus.NotBilled;
		}

		public static int getLocalNonConsumablePaymentStatus(Activity activity, string serviceId, string productName)
		{
			return (int)mp.MessageStatus.NotBilled;
		}

		/// <summary>
		/// Always true in this stub, whereas Fortumo's answer depends on the phone's mobile
		/// operator.
		/// </summary>
		public static bool isSupportedOperator(Activity activity, string serviceId, string appSecret)
		{
			return true;
		}

		public static void setResourcePath(Activity activity, string path)
		{
		}
	}
}
