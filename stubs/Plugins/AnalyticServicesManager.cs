// Stand-in for the analytics service: events are kept in order (and logged), never sent.
using System.Collections.Generic;
using UnityEngine;

public class AnalyticServicesManager
{
	public static readonly AnalyticServicesManager Instance = new AnalyticServicesManager();
	public readonly List<string> Events = new List<string>();

	public void GameEvent(string eventName, float? value = null, string area = null)
	{
		Events.Add(value.HasValue ? eventName + ":" + value.Value : eventName);
		Debug.Log("Analytics " + Events[Events.Count - 1]);
	}

	public void BusinessEvent(string eventName, string currency, int amount)
	{
		Events.Add(eventName + ":" + currency + ":" + amount);
		Debug.Log("Analytics " + Events[Events.Count - 1]);
	}
}
