// Stand-in for the Fyber ads SDK (SponsorPay: rewarded videos and interstitials): logs each call; offer and interstitial requests answer "available", StartBrandEngage reports CLOSE_FINISHED, each answer arriving on the next frame like the SDK's native callbacks.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SponsorPay
{
	// Holds the one plugin, and hands its answers to the scripts' handlers in Update (the next frame).
	public class SponsorPayPluginMonoBehaviour : MonoBehaviour
	{
		static SponsorPayPlugin s_Plugin;
		static SponsorPayPluginMonoBehaviour s_Receiver;

		[NonSerialized] List<Action> m_Pending = new List<Action>();

		public static SponsorPayPlugin PluginInstance
		{
			get
			{
				if (s_Plugin == null)
					s_Plugin = new SponsorPayPlugin();
				return s_Plugin;
			}
		}

		// Answers pending when the receiver is destroyed (engine reset) are lost with it.
		internal static void Post(Action answer)
		{
			if (s_Receiver == null)
			{
				GameObject go = new GameObject("SponsorPayPluginMonoBehaviour");
				DontDestroyOnLoad(go);
				s_Receiver = go.AddComponent<SponsorPayPluginMonoBehaviour>();
			}
			s_Receiver.m_Pending.Add(answer);
		}

		void Update()
		{
			if (m_Pending.Count == 0)
				return;
			Action[] answers = m_Pending.ToArray();
			m_Pending.Clear();
			foreach (Action answer in answers)
				answer();
		}
	}

	public class SponsorPayPlugin
	{
		const string CLOSE_FINISHED = "CLOSE_FINISHED";

		readonly SPUser m_User = new SPUser();
		bool m_InterstitialReady;

		public event Action<string> OnNativeExceptionReceived;
		public event Action<bool> OnBrandEngageRequestResponseReceived;
		public event Action<string> OnBrandEngageRequestErrorReceived;
		public event Action<string> OnBrandEngageResultReceived;
		public event Action<bool> OnInterstitialRequestResponseReceived;
		public event Action<string> OnInterstitialRequestErrorReceived;
		public event Action<string> OnInterstitialStatusCloseReceived;
		public event Action<string> OnInterstitialStatusErrorReceived;

		public SPUser SPUser { get { return m_User; } }

		internal static void Log(string message) { Debug.Log("Fyber: " + message); }

		public void EnableLogging(bool enable) { Log("EnableLogging " + enable); }

		public void Start(string appId, string userId, string securityToken)
		{
			Log("Start app " + appId + " user '" + userId + "'");
		}

		public void RequestBrandEngageOffers(string currencyName, bool queryVCS)
		{
			Log("RequestBrandEngageOffers");
			SponsorPayPluginMonoBehaviour.Post(() => Raise(OnBrandEngageRequestResponseReceived, true));
		}

		public void ShowBrandEngageRewardNotification(bool show) { Log("ShowBrandEngageRewardNotification " + show); }

		public void StartBrandEngage()
		{
			Log("StartBrandEngage: the video plays to the end");
			SponsorPayPluginMonoBehaviour.Post(() => Raise(OnBrandEngageResultReceived, CLOSE_FINISHED));
		}

		public void VideoDownloadPause(bool pause) { Log("VideoDownloadPause " + pause); }

		public void RequestInterstitialAds()
		{
			Log("RequestInterstitialAds");
			SponsorPayPluginMonoBehaviour.Post(() =>
			{
				m_InterstitialReady = true;
				Raise(OnInterstitialRequestResponseReceived, true);
			});
		}

		// An interstitial shows once per request, then closes as the user closing it.
		public void ShowInterstitialAd()
		{
			Log("ShowInterstitialAd");
			bool ready = m_InterstitialReady;
			m_InterstitialReady = false;
			if (ready)
				SponsorPayPluginMonoBehaviour.Post(() => Raise(OnInterstitialStatusCloseReceived, "ReasonUserClosedAd"));
			else
				SponsorPayPluginMonoBehaviour.Post(() => Raise(OnInterstitialStatusErrorReceived, "no interstitial ad requested"));
		}

		// Handlers of scripts whose object was destroyed are skipped.
		static void Raise<T>(Action<T> handlers, T value)
		{
			if (handlers == null)
				return;
			foreach (Action<T> handler in handlers.GetInvocationList())
			{
				if (handler.Target is UnityEngine.Object owner && owner == null)
					continue;
				handler(value);
			}
		}
	}

	public class SPUser
	{
		public void SetIap(bool iap) { SponsorPayPlugin.Log("SPUser iap " + iap); }

		public void SetIapAmount(float amount)
		{
			SponsorPayPlugin.Log("SPUser iap amount " + amount.ToString(CultureInfo.InvariantCulture));
		}
	}
}
