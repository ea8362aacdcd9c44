using System;

/// <summary>
/// A player's record on the save server, written and read with JsonUtility.
/// </summary>
[Serializable]
public class UserProfile
{
	public string name;
	/// <summary>
	/// The level to play next, as text.
	/// </summary>
	public string current_level;
	/// <summary>
	/// "coins,ref,one,nine,h,v".
	/// </summary>
	public string inventory;
	/// <summary>
	/// One star digit per level.
	/// </summary>
	public string level_score;
}
