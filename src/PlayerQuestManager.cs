using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the event messages that other scripts report, such as "zombie1killed", and logs each
/// quest's progress.
/// </summary>
public class PlayerQuestManager : MonoBehaviour {

	private Dictionary<string, int> eventCount = new Dictionary<string, int>();

	public void ReadEventMessage(string message)
	{
		int count;
		eventCount.TryGetValue(message, out count);
		eventCount[message] = count + 1;
		Debug.Log("Quest " + message + ": " + eventCount[message]);
	}
}
