/*
 * Fills a dictionary with six settings-screen words when the object wakes: Russian text if the
 * system language is Russian, English for any other language; Instanse points at the Localizator
 * that woke last.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Words of the settings screen in the system language: Russian, else English.
/// </summary>
public class Localizator : MonoBehaviour {
	public static Localizator Instanse;
	/// <summary>
	/// Both branches write the same six keys, so any of them can be looked up whichever language
	/// was chosen.
	/// </summary>
	public Dictionary<string, string> vivod = new Dictionary<string, string>();

	void Awake () {
		Instanse = this;
		if(Application.systemLanguage == SystemLanguage.Russian){
			vivod["Tilt"] = "Наклон";
			vivod["Arrows"] = "Стрелки";
			vivod["Rudder"] = "Руль";
			vivod["Sim"] = "Симулятор";
			vivod["Arc"] = "Аркада";
			vivod["Drift"] = "Дрифт";
		}else{
			vivod["Tilt"] = "Tilt";
			vivod["Arrows"] = "Arrows";
			vivod["Rudder"] = "Rudder";
			vivod["Sim"] = "Simulator";
			vivod["Arc"] = "Arcade";
			vivod["Drift"] = "Drift";
		}
	}
}
