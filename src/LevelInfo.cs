/*
 * Level record whose saved progress lives in PlayerPrefs under keys made of openFeintID plus a
 * suffix, so an ID of L1 gives L1Time and L1Points. The read-only properties return 0 or false for
 * keys that were never written. Clear zeroes every key and Pass updates them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LevelInfo
{
    public string name;
    public string openFeintID;    
    
	public float Time {
		get {
			return PlayerPrefs.GetFloat(openFeintID + "Time");
		}
	}
    
    public bool Passed {
		get {
			return PlayerPrefs.GetInt(openFeintID + "Passed") == 1;
		}
	}
    
    public int Points {
		get {
			return PlayerPrefs.GetInt(openFeintID + "Points");
		}
	}

    public int BonusCount {
		get {
			return PlayerPrefs.GetInt(openFeintID + "BonusCount");
		}
	}

    public int TakedBonusCount
    {
		get {
			return PlayerPrefs.GetInt(openFeintID + "TakedBonusCount");
		}
	}

    /// <summary>
    /// A null or empty name marks the entry as fake.
    /// </summary>
    public bool IsFake()
    {
        return string.IsNullOrEmpty(name);
    }
    
    public void Clear() {
		PlayerPrefs.SetFloat(openFeintID + "Time", 0);        
        PlayerPrefs.SetInt(openFeintID + "Passed", 0);
        PlayerPrefs.SetInt(openFeintID + "Points", 0);
        PlayerPrefs.SetInt(openFeintID + "BonusCount", 0);
        PlayerPrefs.SetInt(openFeintID + "TakedBonusCount", 0);
	}
    
    public void Pass(float time, int points, int bonusCount, int takedBonusCount) {
	    // Time and points are replaced on a first pass or a faster time, so a slower run with more
	    // points keeps the old points.
	    if (!Passed || time < Time) {
            PlayerPrefs.SetFloat(openFeintID + "Time", time);
            PlayerPrefs.SetInt(openFeintID + "Passed", 1);
            PlayerPrefs.SetInt(openFeintID + "Points", points);
        }

	    // The bonus counts are replaced when the new collected count ties or beats the stored one,
	    // whatever the time.
	    if (takedBonusCount >= TakedBonusCount) {
            PlayerPrefs.SetInt(openFeintID + "BonusCount", bonusCount);
            PlayerPrefs.SetInt(openFeintID + "TakedBonusCount", takedBonusCount);
        }
        
        PlayerPrefs.Save();
    }
}
