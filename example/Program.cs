// Plays the Unity host's part for BabyAge: loads the scene, turns typed lines into input and clicks, prints the screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	// Builds what the scene holds, wires it into BabyAge, sets the starting states and calls Start as Unity does.
	public static BabyAge LoadScene (){
		// Stub GameObjects start active, so every panel and both gender objects begin shown until
		// the SetActive calls below.
		var baby = new BabyAge {
			dayInputField = new InputField (),
			monthInputField = new InputField (),
			yearInputField = new InputField (),
			babyNameInputField = new InputField (),
			nameText = new Text (),
			ageText = new Text (),
			daysText = new Text (),
			panelOverlay = new GameObject (),
			panelSplash = new GameObject (),
			genderButton = new [] { new GameObject (), new GameObject () },
			genderIcon = new [] { new GameObject (), new GameObject () },
		};
		// The overlay and the girl pair start hidden, leaving the boy pair as the starting choice.
		baby.panelOverlay.SetActive (false);
		baby.genderButton [1].SetActive (false);
		baby.genderIcon [1].SetActive (false);
		// Start is not public, so it is looked up by reflection. It runs last so that it sees the
		// starting states already set.
		typeof (BabyAge).GetMethod ("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (baby, null);
		return baby;
	}

	static void Main (){
		var baby = LoadScene ();
		// The first word of a typed line picks either a field to set or a handler to call.
		var fields = new Dictionary<string, InputField> { ["day"] = baby.dayInputField, ["month"] = baby.monthInputField, ["year"] = baby.yearInputField, ["name"] = baby.babyNameInputField };
		var clicks = new Dictionary<string, Action> { ["gender"] = baby.SetGender, ["save"] = baby.SetBornDate, ["edit"] = baby.Edit, ["quit"] = baby.Quit };
		Console.WriteLine ("Commands: day N, month N, year N, name TEXT (a field alone empties it), gender, save, edit, quit");
		Print (baby);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// A limit of 2 keeps the rest of the line whole, so "name Ada Lovelace" sets the name
			// to "Ada Lovelace".
			var words = line.Trim ().Split (' ', 2);
			try {
				if (fields.TryGetValue (words [0], out var field)) {
					field.text = words.Length > 1 ? words [1] : "";
				} else if (clicks.TryGetValue (words [0], out var click)) {
					click ();
				} else if (words [0] != "") {
					Console.WriteLine ("Unknown command: " + line);
				}
			} catch (Exception e) {
				// A failing handler, such as a save with unparsable fields, is reported, and the
				// session goes on.
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
			Print (baby);
		}
		// End of input ends the session through the same Quit that the quit command runs.
		baby.Quit ();
	}

	static void Print (BabyAge baby){
		Console.WriteLine ("splash: " + Shown (baby.panelSplash) + ", overlay: " + Shown (baby.panelOverlay));
		Console.WriteLine ("  name: " + baby.nameText.text + " | age: " + baby.ageText.text + " | days: " + baby.daysText.text);
		Console.WriteLine ("  gender button: " + Shown (baby.genderButton) + ", icon: " + Shown (baby.genderIcon));
		Console.WriteLine ("  fields: name " + baby.babyNameInputField.text + ", day " + baby.dayInputField.text + ", month " + baby.monthInputField.text + ", year " + baby.yearInputField.text);
	}

	static string Shown (GameObject panel) => panel.activeSelf ? "shown" : "hidden";

	/// <summary>
	/// Both active prints "boy girl", and neither prints nothing.
	/// </summary>
	static string Shown (GameObject[] pair) => (pair [0].activeSelf ? "boy " : "") + (pair [1].activeSelf ? "girl" : "");
}
