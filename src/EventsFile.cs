/*
 * Parses events.xml once into a flat list of all events and eight keyed buckets, all static and
 * shared by every caller. EventDot triggers Load if needed, then draws tokens either from the
 * whole list without repeats until all are used, or at random from one bucket.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

public class EventsFile : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if (!initialized) {
			Load ();
		}
	}
	// Update is called once per frame
	void Update ()
	{
	}
	private static XDocument doc = null;
	public static string filename = "events.xml";
	private static List<EventToken> allEvents = new List<EventToken>();
	private static Dictionary<string, List<EventToken>> sortedEvents = new Dictionary<string, List<EventToken>>();
	/// <summary>
	/// Guards the whole body of Load: a second pass would throw on the duplicate dictionary keys
	/// and append every event again.
	/// </summary>
	static private bool initialized = false;
	private static List<int> usedIndexes = new List<int>();
	public static void Load ()
	{
		if (!initialized) {
			sortedEvents.Add ("john", new List<EventToken> ());
			sortedEvents.Add ("mdesk", new List<EventToken> ());
			sortedEvents.Add ("bob", new List<EventToken> ());
			sortedEvents.Add ("cooler", new List<EventToken> ());
			sortedEvents.Add ("mary", new List<EventToken> ());
			sortedEvents.Add ("jane", new List<EventToken> ());
			sortedEvents.Add ("kitchen", new List<EventToken> ());
			sortedEvents.Add ("scanner", new List<EventToken> ());
			initialized = true;
			print (Application.dataPath);
			doc = XDocument.Load (filename);
			XElement root = doc.Root;
			IEnumerable<XElement> xmlEvents = root.Elements ("event");
			foreach (XElement xmlEvent in xmlEvents) {
				EventToken et = new EventToken (xmlEvent.Element ("eventdes").Value);
				XElement type = xmlEvent.Element ("type");
				
				IEnumerable<XElement> opinions = xmlEvent.Elements ("option");
				foreach (XElement opinion in opinions) {
					et.opinions.Add (opinion.Attribute ("text").Value);
					// text, boss and coworker are required, so a missing attribute or a
					// non-integer value throws, while response, minutes and hours default to empty
					// or zero.
					et.boss.Add (int.Parse (opinion.Attribute ("boss").Value));
					et.coworker.Add (int.Parse (opinion.Attribute ("coworker").Value));
					XAttribute response = opinion.Attribute ("response");
					XAttribute min  = opinion.Attribute ("minutes");
					XAttribute hours = opinion.Attribute ("hours");
					if (min != null) {
						et.min.Add (int.Parse (min.Value));
					} else {
						et.min.Add (0);
					}
					if (response != null) {
						et.response.Add (response.Value);
					} else {
						et.response.Add (string.Empty);
					}

					if (hours != null) {
						et.hour.Add (int.Parse (hours.Value));
					} else {
						et.hour.Add (0);
					}

				}
				if (type != null) {
					// The type value must be one of the eight preset keys, since the indexer
					// throws for any other; an event without a type goes only into allEvents.
					sortedEvents [type.Attribute ("type").Value].Add (et);
				}

				print (et);
				allEvents.Add (et);
			}
		}
	}

	public static bool GetInitialize ()
	{
		return initialized;
	}

	public static EventToken GetRandomToken ()
	{
		if (allEvents.Count() > 0) {
			if (usedIndexes.Count == allEvents.Count) {
				usedIndexes.Clear ();
			}
			int randIndex = UnityEngine.Random.Range (0, allEvents.Count());
			int scanIndex = 0;
			// A used random index falls back to scanning upward from zero for the first unused
			// one; e.g. with 4 events, used {2, 0} and a draw of 2, it tries 0 and returns 1.
			while (usedIndexes.IndexOf (randIndex) != -1) {
				randIndex = scanIndex;
				scanIndex++;
			}
			usedIndexes.Add (randIndex);
			return allEvents [randIndex];
		}

		return null;
	}

	public static EventToken GetTokenFromDictionary (string key)
	{
		print (sortedEvents.Keys);
		print (sortedEvents [key].Count);
		// Picks with repeats; an empty bucket gives null, and an unknown key throws.
		if (sortedEvents[key].Count>0) {
			int randIndex = UnityEngine.Random.Range (0, sortedEvents [key].Count);
			print (sortedEvents [key].Count);
			print (randIndex);
			return sortedEvents [key] [randIndex];
		}
		return null;
	}
}
