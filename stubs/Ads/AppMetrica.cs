// Stand-in for the AppMetrica analytics SDK (an analytics service): it keeps the events it was sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class YandexAppMetricaConfig
{
	public string ApiKey;
}

public class AppMetrica
{
	static AppMetrica instance;
	public static AppMetrica Instance { get { return instance ?? (instance = new AppMetrica()); } }
	public readonly List<string> events = new List<string>();
	public event Action<YandexAppMetricaConfig> OnActivation;

	public void ActivateWithAPIKey(string apiKey)
	{
		YandexAppMetricaConfig config = new YandexAppMetricaConfig { ApiKey = apiKey };
		Engine.Later(() => { if (OnActivation != null) OnActivation(config); });
	}

	public void ReportEvent(string message) { events.Add(message); }
}
