// Stand-in for the Unity engine: only the members that src/BabyAge.cs calls, each doing its real work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header){
		}
	}

	public class GameObject {
		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value){
			activeSelf = value;
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds){
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour {
		// Runs the routine beside its caller; a yielded WaitForSeconds pauses it.
		public void StartCoroutine (IEnumerator routine){
			Task.Run (() => {
				while (routine.MoveNext ()) {
					if (routine.Current is WaitForSeconds wait) {
						Thread.Sleep (TimeSpan.FromSeconds (wait.seconds));
					}
				}
			});
		}
	}

	public static class Application {
		public static void Quit (){
			Environment.Exit (0);
		}
	}

	// Kept by key, read from a file in the working directory at first use and written by Save.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists (file) ? File.ReadAllLines (file).Select (line => line.Split ('\t', 2)).ToDictionary (pair => pair [0], pair => pair [1]) : new ();

		public static bool HasKey (string key) => Prefs.ContainsKey (key);
		public static int GetInt (string key) => HasKey (key) ? int.Parse (Prefs [key]) : 0;
		public static string GetString (string key) => Prefs.GetValueOrDefault (key, "");
		public static void SetInt (string key, int value) => Prefs [key] = value.ToString ();
		public static void SetString (string key, string value) => Prefs [key] = value;
		public static void DeleteAll () => Prefs.Clear ();
		public static void Save () => File.WriteAllLines (file, Prefs.Select (pair => pair.Key + "\t" + pair.Value));
	}
}

namespace UnityEngine.UI {
	public class InputField {
		public string text = "";
	}

	public class Text {
		public string text = "";
	}
}
