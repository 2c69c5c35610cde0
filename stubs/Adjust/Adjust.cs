// Stand-in for the Adjust SDK (com.adjust.sdk: install attribution and revenue analytics): start and every tracked event are logged; nothing is sent and no attribution ever arrives.
using System;
using System.Globalization;
using UnityEngine;

namespace com.adjust.sdk
{
	/// <summary>
	/// Only Production here; the Adjust SDK also offers Sandbox.
	/// </summary>
	public enum AdjustEnvironment { Production }

	public enum AdjustLogLevel { Verbose }

	public class AdjustConfig
	{
		internal readonly string appToken;
		internal readonly AdjustEnvironment environment;

		public AdjustConfig(string appToken, AdjustEnvironment environment)
		{
			this.appToken = appToken;
			this.environment = environment;
		}

		public void setLogDelegate(Action<string> logDelegate) { }

		/// <summary>
		/// The level is ignored; in the Adjust SDK it sets how much the SDK logs.
		/// </summary>
		public void setLogLevel(AdjustLogLevel logLevel) { }

		public void setAttributionChangedDelegate(Action<AdjustAttribution> attributionChangedDelegate, string sceneName = "Adjust") { }
	}

	public class AdjustEvent
	{
		internal readonly string eventToken;
		internal double? revenue;
		internal string currency;

		public AdjustEvent(string eventToken) { this.eventToken = eventToken; }

		public void setRevenue(double amount, string currency)
		{
			revenue = amount;
			this.currency = currency;
		}
	}

	public class AdjustAttribution
	{
		public string trackerName;
		public string trackerToken;
		public string network;
		public string campaign;
		public string adgroup;
		public string creative;
	}

	public class Adjust : MonoBehaviour
	{
		public static void start(AdjustConfig config)
		{
			Debug.Log("Adjust: start app " + config.appToken + " (" + config.environment + ")");
		}

		public static void trackEvent(AdjustEvent adjustEvent)
		{
			string line = "Adjust: trackEvent " + adjustEvent.eventToken;
			if (adjustEvent.revenue.HasValue)
				line += " revenue " + adjustEvent.revenue.Value.ToString("0.######", CultureInfo.InvariantCulture) + " " + adjustEvent.currency;
			Debug.Log(line);
		}
	}
}
