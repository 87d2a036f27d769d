// Stands in for Fortumo's Android mp.unity3d.MpBridge: payments are recorded and never billed, no history, no price data.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidSide
{
	public class MpBridge
	{
		public static readonly List<string> requests = new List<string>();
		public static int responseBillingStatus;
		public static long responseDateTicks, responseMessageId;
		public static string responseCreditAmount, responseCreditName, responsePaymentCode, responsePriceAmount, responsePriceCurrency, responseProductName, responseServiceId, responseUserId;

		public static void MakePayment(bool consumable, double creditsMultiplier, string displayString, int iconAndroidResourceId, string priceAmount, string priceCurrency, string productName, string serviceId, string appSecret, string nulls)
		{
			requests.Add(productName);
			Debug.Log("Fortumo: payment for " + productName + " (" + priceAmount + " " + priceCurrency + ") not billed");
		}

		public static void QueryPaymentResponse(long messageId)
		{
			responseBillingStatus = (int)mp.MessageStatus.NotBilled;
			responseMessageId = messageId;
			responseDateTicks = 0;
			responseCreditAmount = responseCreditName = responsePaymentCode = responsePriceAmount = responsePriceCurrency = responseProductName = responseServiceId = responseUserId = string.Empty;
			GameObject.Find("MpInstance").SendMessage("NotifyResponseReady", "");
		}

		public static string getPurchaseHistoryIds(string serviceId, string appSecret, int timeout)
		{
			return string.Empty;
		}

		public static string getFetchedPriceDataJoined(string serviceId, string appSecret)
		{
			return string.Empty;
		}

		public static void setLoggingEnabled(string enabled)
		{
		}
	}
}
