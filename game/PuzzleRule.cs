using UnityEngine;

/// <summary>
/// Holds the text of one rule, set per rule object in the Unity editor and passed to
/// AnnounceRuleViolation.
/// </summary>
public class PuzzleRule : MonoBehaviour
{
	// You can parameter this string in Unity for each ruleString
	public string ruleString;
}
