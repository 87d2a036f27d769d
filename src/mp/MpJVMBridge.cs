/*
 * Exposes an Android payment library to Unity by calling static Java methods on mp.MpUtils and
 * mp.unity3d.MpBridge through AndroidJavaClass. MpUtils is the entry point: each of its methods
 * forwards only on Android and otherwise returns a fixed result. Asynchronous results arrive
 * through NotifyResponseReady on a lazily created singleton MpJVMBridge component, which stores
 * them in lastPaymentResponse. Coroutines poll that field each frame and hand the response to
 * callbacks. Broadcast message ids are read one at a time from a comma-separated string in
 * PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
namespace mp {

	public class MpJVMBridge : MonoBehaviour {
		/// <summary>
		/// Name of the GameObject that GetInstance creates when no object holds this component.
		/// </summary>
		private const string SINGLETON_GAME_OBJECT_NAME = "MpInstance";
		public const string WALLET_PLAYER_PREFS_KEY = "mp.unity.prefs";
		/// <summary>
		/// Passed through to the Java getPurchaseHistoryIds call.
		/// </summary>
		private const int QUERY_PURCHASE_HISTORY_TIMEOUT = 15; // seconds
		
		/// <summary>
		/// Filled by NotifyResponseReady and polled by QueryPaymentResponseCoroutine; null means no
		/// response yet.
		/// </summary>
		public PaymentResponse lastPaymentResponse;
		
		private static MpJVMBridge _instance;
		public static MpJVMBridge instance {
			get {
				return GetInstance();
			}
		}
		

		public static void EnablePaymentBroadcast(string permission) {
			AndroidJavaClass mpUtilsClass = new AndroidJavaClass("mp.MpUtils");
			mpUtilsClass.CallStatic("enablePaymentBroadcast", GetCurrentActivity(), permission);
		}
		
		public static void FetchPaymentData(string serviceId, string inAppSecret) {
			AndroidJavaClass mpUtilsClass = new AndroidJavaClass("mp.MpUtils");
			mpUtilsClass.CallStatic("fetchPaymentData", GetCurrentActivity(), serviceId, inAppSecret);
		}
		
		public static MessageStatus GetNonConsumablePaymentStatus(string serviceId, string appSecret, string productName) {
			AndroidJavaClass mpUtilsClass = new AndroidJavaClass("mp.MpUtils");
			return (MessageStatus) mpUtilsClass.CallStatic<int>("getNonConsumablePaymentStatus", GetCurrentActivity(), serviceId, appSecret, productName);
		}
		
		public static MessageStatus GetLocalNonConsumablePaymentStatus(string serviceId, string productName) {
			AndroidJavaClass mpUtilsClass = new AndroidJavaClass("mp.MpUtils");
			return (MessageStatus) mpUtilsClass.CallStatic<int>("getLocalNonConsumablePaymentStatus", GetCurrentActivity(), serviceId, productName);
		}
		
		public void QueryPaymentResponse(long messageId, Action<PaymentResponse> callback) {
			StartCoroutine(QueryPaymentResponseCoroutine(messageId, callback));
		}
		
		public void QueryPurchaseHistory(string serviceId, string appSecret, Action<List<PaymentResponse>> callback) {
			StartCoroutine(QueryPurchaseHistoryCoroutine(serviceId, appSecret, QUERY_PURCHASE_HISTORY_TIMEOUT, callback));
		}
		
		/// <summary>
		/// The Java side returns entries joined with semicolons, and a null or empty result becomes
		/// an empty array.
		/// </summary>
		public static string[] GetFetchedPriceData(string serviceId, string appSecret) {
			AndroidJavaClass mpBridgeClass = new AndroidJavaClass("mp.unity3d.MpBridge");
			string joinedArr = mpBridgeClass.CallStatic<string>("getFetchedPriceDataJoined", serviceId, appSecret);
			return string.IsNullOrEmpty(joinedArr) ? new string[0] : joinedArr.Split(';');
		}

		public static bool IsSupportedOperator(string serviceId, string appSecret) {
			AndroidJavaClass mpUtilsClass = new AndroidJavaClass("mp.MpUtils");
			return mpUtilsClass.CallStatic<bool>("isSupportedOperator", GetCurrentActivity(), serviceId, appSecret);
		}

		public static void SetLoggingEnabled(bool loggingEnabled) {
			AndroidJavaClass mpUtilsClass = new AndroidJavaClass("mp.unity3d.MpBridge");
			// The flag reaches Java as the string 1 or 0.
			mpUtilsClass.CallStatic("setLoggingEnabled", loggingEnabled ? "1" : "0");
		}
		
		public static void SetResourcePath(string path) {
			AndroidJavaClass mpUtilsClass = new AndroidJavaClass("mp.MpUtils");
			mpUtilsClass.CallStatic("setResourcePath", GetCurrentActivity(), path);
		}
		
		public void MakePayment(PaymentRequest request) {
			GetInstance();
			
			// One character per request field, in the same order as the arguments below: n where
			// the field was null, a space otherwise. Each null is replaced by a default in the
			// call, so this mask keeps which values were really set. Example: with only
			// productName and serviceId set, it is six n, two spaces, then n.
			string nulls = new string(new char[] {
				request.consumable == null ? 'n' : ' ',
				request.creditsMultiplier == null ? 'n' : ' ',
				request.displayString == null ? 'n' : ' ',
				request.iconAndroidResourceId == null ? 'n' : ' ',
				request.priceAmount == null ? 'n' : ' ',
				request.priceCurrency == null ? 'n' : ' ',
				request.productName == null ? 'n' : ' ',
				request.serviceId == null ? 'n' : ' ',
				request.appSecret == null ? 'n' : ' '
			});
			
			AndroidJavaClass bridge = new AndroidJavaClass("mp.unity3d.MpBridge");
			// A null consumable counts as false and a null creditsMultiplier as 1.0. Strings
			// default to empty, and the icon id defaults to 0.
			bridge.CallStatic("MakePayment",
				request.consumable == true,
				request.creditsMultiplier ?? 1.0,
				request.displayString ?? string.Empty,
				request.iconAndroidResourceId ?? 0,
				request.priceAmount ?? string.Empty,
				request.priceCurrency ?? string.Empty,
				request.productName ?? string.Empty,
				request.serviceId ?? string.Empty,
				request.appSecret ?? string.Empty,
				nulls);
		}
		
		/// <summary>
		/// Returns the first positive id and saves only the entries after it, dropping anything
		/// before it. Example: 0,17,23 returns 17 and leaves 23. A list with no positive number
		/// returns -1 and leaves the preference unchanged.
		/// </summary>
		public static long PullBroadcastMessageId() {
			string ids = PlayerPrefs.GetString(WALLET_PLAYER_PREFS_KEY);
			string[] split = ids.Split(',');
			for (int i = 0; i < split.Length; ++i) {
				long id = -1;
				if (long.TryParse(split[i], out id) && id > 0) {
					PlayerPrefs.SetString(WALLET_PLAYER_PREFS_KEY, i < split.Length - 1 ? string.Join(",", split, i + 1, split.Length - (i + 1)) : string.Empty);
					return id;
				}
			}
			return -1;
		}
		
		private IEnumerator QueryPaymentResponseCoroutine(long messageId, Action<PaymentResponse> callback) {
			GetInstance();
			
			// Cleared before the Java call so that an older response is not taken as the answer.
			lastPaymentResponse = null;
			
			AndroidJavaClass bridge = new AndroidJavaClass("mp.unity3d.MpBridge");
			bridge.CallStatic("QueryPaymentResponse", messageId);
			
			// Without a callback the Java query still runs, but nothing waits for its result.
			if (callback == null)
				yield break;
			
			// Polls once per frame, with no timeout, until NotifyResponseReady fills the field.
			while (lastPaymentResponse == null)
				yield return 1;
			
			callback(lastPaymentResponse);
			// Cleared again so the next query starts from null.
			lastPaymentResponse = null;
		}
		
		private IEnumerator QueryPurchaseHistoryCoroutine(string serviceId, string appSecret, int timeout, Action<List<PaymentResponse>> callback) {
			GetInstance();
			
			AndroidJavaClass bridge = new AndroidJavaClass("mp.unity3d.MpBridge");
			// Ids come back comma-separated, and an empty string means no purchases, giving an
			// empty list.
			string idStrings = bridge.CallStatic<string>("getPurchaseHistoryIds", serviceId, appSecret, timeout);
			if (idStrings == string.Empty) {
				callback(new List<PaymentResponse>());
				yield break;
			}
			
			string[] splitIdStrings = idStrings.Split(',');
			List<PaymentResponse> responses = new List<PaymentResponse>(splitIdStrings.Length);
			
			foreach (string idString in splitIdStrings) {
				// long.Parse throws on a non-numeric id, which ends the coroutine without calling
				// the callback.
				long id = long.Parse(idString);
				
				// Each id is queried and awaited in turn, so only one query waits on
				// lastPaymentResponse at a time and responses keep the order of the ids.
				yield return StartCoroutine(QueryPaymentResponseCoroutine(id, (PaymentResponse response) => {
					responses.Add(response);
				}));
			}
			
			callback(responses);
		}
		
		/// <summary>
		/// Ignores its argument and builds the response from static fields of the Java MpBridge
		/// class. Setting lastPaymentResponse releases the waiting coroutine.
		/// </summary>
		public void NotifyResponseReady(string dontCareArg) {
			AndroidJavaClass bridge = new AndroidJavaClass("mp.unity3d.MpBridge");
			PaymentResponse response = new PaymentResponse();
			response.billingStatus = (MessageStatus) bridge.GetStatic<int>("responseBillingStatus");
			response.creditAmount = bridge.GetStatic<string>("responseCreditAmount");
			response.creditName = bridge.GetStatic<string>("responseCreditName");
			// The Java value is read as .NET ticks, that is 100-nanosecond units counted from year
			// 1.
			response.date = new DateTime(bridge.GetStatic<long>("responseDateTicks"));
			response.messageId = bridge.GetStatic<long>("responseMessageId");
			response.paymentCode = bridge.GetStatic<string>("responsePaymentCode");
			response.priceAmount = bridge.GetStatic<string>("responsePriceAmount");
			response.priceCurrency = bridge.GetStatic<string>("responsePriceCurrency");
			response.productName = bridge.GetStatic<string>("responseProductName");
			response.serviceId = bridge.GetStatic<string>("responseServiceId");
			response.userId = bridge.GetStatic<string>("responseUserId");
			this.lastPaymentResponse = response;
		}
		
		/// <summary>
		/// Uses a component already in the scene if there is one, and creates the MpInstance object
		/// only when none is found.
		/// </summary>
		private static MpJVMBridge GetInstance() {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(MpJVMBridge)) as MpJVMBridge;
				if (_instance == null) {
					GameObject instanceGameObject = new GameObject(MpJVMBridge.SINGLETON_GAME_OBJECT_NAME);
					_instance = instanceGameObject.AddComponent<MpJVMBridge>();
				}
			}
			
			return _instance;
		}
		
		private static AndroidJavaObject GetCurrentActivity() {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// The current Android activity, passed as the first argument to most of the MpUtils
			// Java calls.
			return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	/// <summary>
	/// Nullable fields let MakePayment tell an unset field from a set one.
	/// </summary>
	public class PaymentRequest {
		public Nullable<bool> consumable;
		public Nullable<double> creditsMultiplier;
		public string displayString;
		public Nullable<int> iconAndroidResourceId;
		public string productName;
		public string priceAmount;
		public string priceCurrency;
		public string serviceId;
		public string appSecret;
		
		/// <summary>
		/// Lists only non-null fields, and appSecret shows only as secret_is_used, so its value
		/// never appears in the text.
		/// </summary>
		public override string ToString() {
			return string.Format(
				"PaymentRequest[{0}{1}{2}{3}{4}{5}{6}{7}{8}]",
				consumable == true ? " consumable" : string.Empty,
				creditsMultiplier != null ? " creditsMultiplier:" + creditsMultiplier : string.Empty,
				displayString != null ? " displayString:" + displayString : string.Empty,
				iconAndroidResourceId != null ? " iconAndroidResourceId:" + iconAndroidResourceId : string.Empty,
				productName != null ? " productName:" + productName : string.Empty,
				priceAmount != null ? " priceAmount:" + priceAmount : string.Empty,
				priceCurrency != null ? " priceCurrency:" + priceCurrency : string.Empty,
				serviceId != null ? " serviceId:" + serviceId : string.Empty,
				appSecret != null ? " secret_is_used" : string.Empty);
		}
	}
	
	public class PaymentResponse {
		public MessageStatus billingStatus;
		public string creditAmount;
		public string creditName;
		public DateTime date;
		public long messageId;
		public string paymentCode;
		public string priceAmount;
		public string priceCurrency;
		public string productName;
		public string serviceId;
		public string userId;
		
		/// <summary>
		/// int.Parse throws when creditAmount is null or not an integer.
		/// </summary>
		public int creditAmountAsInt { get { return int.Parse(creditAmount); } }
		
		public override string ToString() {
			return string.Format("PaymentResponse[billingStatus:{0} creditAmount:{1} creditName:{2} date:{3} messageId:{4} paymentCode:{5} priceAmount:{6} priceCurrency:{7} productName:{8} serviceId:{9} userId:{10}]", billingStatus, creditAmount, creditName, date, messageId, paymentCode, priceAmount, priceCurrency, productName, serviceId, userId);
		}
	}
	
	/// <summary>
	/// Off Android, status checks return Billed and IsSupportedOperator returns true. Price data
	/// comes back empty, PullBroadcastMessageId returns -1, and payment setup calls do nothing.
	/// </summary>
	public class MpUtils {
		public static void EnablePaymentBroadcast(string permission) {
			if (Application.platform == RuntimePlatform.Android)
				mp.MpJVMBridge.EnablePaymentBroadcast(permission);
		}

		public static void FetchPaymentData(string serviceId, string inAppSecret) {
			if (Application.platform == RuntimePlatform.Android)
				mp.MpJVMBridge.FetchPaymentData(serviceId, inAppSecret);
		}
		
		public static MessageStatus GetNonConsumablePaymentStatus(string serviceId, string appSecret, string productName) {
			if (Application.platform == RuntimePlatform.Android)
				return mp.MpJVMBridge.GetNonConsumablePaymentStatus(serviceId, appSecret, productName);
			else
				return MessageStatus.Billed;
		}
		
		public static MessageStatus GetLocalNonConsumablePaymentStatus(string serviceId, string appSecret, string productName) {
			if (Application.platform == RuntimePlatform.Android)
				return mp.MpJVMBridge.GetLocalNonConsumablePaymentStatus(serviceId, productName);
			else
				return MessageStatus.Billed;
		}
		
		/// <summary>
		/// Off Android the callback runs at once with null, and only if one was given.
		/// </summary>
		public static void QueryPaymentResponse(long messageId, Action<PaymentResponse> callback) {
			if (Application.platform == RuntimePlatform.Android)
				MpJVMBridge.instance.QueryPaymentResponse(messageId, callback);
			else if (callback != null)
				callback(null);
		}
		
		/// <summary>
		/// Off Android the callback gets an empty list at once.
		/// </summary>
		public static void QueryPurchaseHistory(string serviceId, string appSecret, Action<List<PaymentResponse>> callback) {
			if (Application.platform == RuntimePlatform.Android)
				MpJVMBridge.instance.QueryPurchaseHistory(serviceId, appSecret, callback);
			else
				callback(new List<PaymentResponse>());
		}
		
		public static string[] GetFetchedPriceData(string serviceId, string appSecret) {
			if (Application.platform == RuntimePlatform.Android)
				return MpJVMBridge.GetFetchedPriceData(serviceId, appSecret);
			else
				return new string[0];
		}
		
		public static bool IsSupportedOperator(string serviceId, string appSecret) {
			if (Application.platform == RuntimePlatform.Android)
				return MpJVMBridge.IsSupportedOperator(serviceId, appSecret);
			else
				return true;
		}

		public static void SetLoggingEnabled(bool loggingEnabled) {
			if (Application.platform == RuntimePlatform.Android)
				MpJVMBridge.SetLoggingEnabled(loggingEnabled);
		}

		public static void MakePayment(PaymentRequest request) {
			if (Application.platform == RuntimePlatform.Android)
				MpJVMBridge.instance.MakePayment(request);
		}

		public static long PullBroadcastMessageId() {
			if (Application.platform == RuntimePlatform.Android)
				return MpJVMBridge.PullBroadcastMessageId();
			else
				return -1;
		}
	}
}
