/*
 * Boolean settings stored as PlayerPrefs integers, with every setter saving at once. Effects and
 * MusicEnabled store 0 for on and 1 for off, so an absent key, which reads as 0, counts as
 * enabled; OpenFeintEnabled and Buttons store 1 for on, so an absent key reads false.
 */
using UnityEngine;

public static class UserPrefs 
{
	const string effects = "Effects";
	const string music = "Music";
	const string comments = "Comments";
	const string buttons = "Buttons";

	/// <summary>
	///  Gets or sets the effects.
	/// </summary>
	public static bool Effects
	{
		set 
		{
			if (value)
			{
				PlayerPrefs.SetInt(effects, 0);
			}
			else
			{
				PlayerPrefs.SetInt(effects, 1);
			}
			PlayerPrefs.Save();
		}
		get 
		{
			// On a fresh install there is no key, GetInt returns 0, and effects therefore start
			// enabled.
			return PlayerPrefs.GetInt(effects) == 0;
		}
	}
	
	public static bool MusicEnabled
	{
		set 
		{
			if (value)
			{
				PlayerPrefs.SetInt(music, 0);
			}
			else
			{
				PlayerPrefs.SetInt(music, 1);
			}
			PlayerPrefs.Save();
		}
		get 
		{
			return PlayerPrefs.GetInt(music) == 0;
		}
	}
	
	public static bool OpenFeintEnabled
	{
		set 
		{
			if (value)
			{
				PlayerPrefs.SetInt("openFeint", 1);
			}
			else
			{
				PlayerPrefs.SetInt("openFeint", 0);	
			}
			PlayerPrefs.Save();
		}
		get 
		{
			return PlayerPrefs.GetInt("openFeint") == 1;
		}
	}
	
	public static bool Buttons
	{
		get
		{
			return PlayerPrefs.GetInt(buttons) == 1;
		}
		set
		{
			if (value)
			{
				PlayerPrefs.SetInt(buttons, 1);
			}
			else
			{
				PlayerPrefs.SetInt(buttons, 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	
}
