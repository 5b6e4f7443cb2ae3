/*
 * Holds one event's description and its options as parallel lists: index i of each list belongs to
 * option i, and EventsFile adds to all six per option so their lengths match.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventToken {
	//ugly JSON style object
	public string textDesc;
	public List<string> opinions;
	public List<string> response;
	public List<int> boss;
	public List<int> coworker;
	public List<int> min;
	public List<int> hour;

	public EventToken(string textDesc){
		this.textDesc = textDesc;
		this.opinions = new List<string> ();
		this.response = new List<string> ();
		this.boss = new List<int> ();
		this.coworker = new List<int> ();
		this.min = new List<int> ();
		this.hour = new List<int> ();

	}

	public override string ToString(){
		string toString = string.Empty;
		toString += textDesc + "\n";
		// Bounded by boss alone, so this relies on the lists matching in length.
		for(int i = 0; i < boss.Count(); i++){
			toString += "Opinion: " + opinions [i] + "| Boss: " + boss[i] + "| Coworker: " + coworker[i] + "\n";
		}
		return toString;
	}
}
