/*
 * Caches preference writes in a static Hashtable and copies them to Unity's PlayerPrefs only when
 * Flush runs. Reads check the cache first and fall back to PlayerPrefs. After Flush the cache is
 * empty, so later reads go to PlayerPrefs until the next Set call.
 */
using System.Collections;
using UnityEngine;

//
//  Wrapper to PlayerPrefs that maps values in memory and only writes them to PlayerPrefs on Flush
//
namespace MelraLia
{
	public static class HashPrefs
	{
		private static Hashtable playerPrefsHashtable = new Hashtable ();

		public static bool HasKey (string key)
		{
			// True if the key is either cached or already stored in PlayerPrefs.
			return playerPrefsHashtable.ContainsKey (key) || PlayerPrefs.HasKey (key);
		}

		public static void DeleteKey (string key)
		{
			// Removing the key from both places keeps a later Flush from writing it back.
			playerPrefsHashtable.Remove (key);
			PlayerPrefs.DeleteKey (key);
		}

		public static void DeleteAll ()
		{
			playerPrefsHashtable.Clear ();
			PlayerPrefs.DeleteAll ();
		}

		public static void SetString (string key, string value)
		{
			// Set calls touch only the cache; nothing reaches PlayerPrefs until Flush.
			if (!playerPrefsHashtable.ContainsKey (key)) {
				playerPrefsHashtable.Add (key, value);
			} else {
				playerPrefsHashtable [key] = value;
			}
		}

		public static void SetInt (string key, int value)
		{
			if (!playerPrefsHashtable.ContainsKey (key)) {
				playerPrefsHashtable.Add (key, value);
			} else {
				playerPrefsHashtable [key] = value;
			}
		}

		public static void SetFloat (string key, float value)
		{
			if (!playerPrefsHashtable.ContainsKey (key)) {
				playerPrefsHashtable.Add (key, value);
			} else {
				playerPrefsHashtable [key] = value;
			}
		}

		public static string GetString (string key, string defaultValue = null)
		{
			if (playerPrefsHashtable.ContainsKey (key)) {
				return playerPrefsHashtable [key].ToString ();
			} else {
				return PlayerPrefs.GetString (key, defaultValue);
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			if (playerPrefsHashtable.ContainsKey (key)) {
				// Unboxing needs the cached type to match, so reading a key stored by SetFloat
				// through GetInt throws InvalidCastException.
				return (int)playerPrefsHashtable [key];
			} else {
				return PlayerPrefs.GetInt (key, defaultValue);
			}
		}
		public static float GetFloat (string key, float defaultValue = 0F)
		{
			if (playerPrefsHashtable.ContainsKey (key)) {
				return (float)playerPrefsHashtable [key];
			} else {
				return PlayerPrefs.GetFloat (key, defaultValue);
			}
		}

		/// <summary>
		/// Writes the cached values to PlayerPrefs and clears the cache.
		/// </summary>
		public static void Flush ()
		{
			IDictionaryEnumerator enumerator = playerPrefsHashtable.GetEnumerator ();

			while (enumerator.MoveNext ()) {
				// Dispatches on the boxed value's exact type; values of any other type are not
				// written.
				if (enumerator.Value.GetType () == typeof(int)) {
					PlayerPrefs.SetInt (enumerator.Key.ToString (), (int)enumerator.Value);
				} else if (enumerator.Value.GetType () == typeof(string)) {
					PlayerPrefs.SetString (enumerator.Key.ToString (), (string)enumerator.Value);
				} else if (enumerator.Value.GetType () == typeof(float)) {
					PlayerPrefs.SetFloat (enumerator.Key.ToString (), (float)enumerator.Value);
				}
			}
			// Clearing after the writes sends later reads to PlayerPrefs for the flushed keys.
			playerPrefsHashtable.Clear ();
		}
	}
}
