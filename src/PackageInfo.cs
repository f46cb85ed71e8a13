/*
 * Serialized description of a level pack whose purchase, progress and download counts live in
 * PlayerPrefs. The purchase and ad-removal flags are stored as the device identifier plus a fixed
 * suffix, and they count as set only when that exact string is read back on the same device.
 * Progress keys are prefixed with androidID, and every setter saves PlayerPrefs at once.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Linq;
using UnityEngine;


[System.Serializable]
public class PackageInfo
{
    public string androidID;

    public string iosID;

    public string logiaID;
	
	public string name;

    public LevelInfo[] levels;

    public int demoLevelCount;

    public int openLevelCount;

    public bool isPrepurchased;

    public bool Purchased {
	    get {
            // isPrepurchased grants access without any stored value; otherwise the key is the pack
            // name.
            return isPrepurchased || (PlayerPrefs.GetString(name) == SystemInfo.deviceUniqueIdentifier + "12DE");
	    }
	    set {
			if(value){
            	PlayerPrefs.SetString(name, SystemInfo.deviceUniqueIdentifier + "12DE");
			} else{
				PlayerPrefs.DeleteKey(name);
			}
			
			PlayerPrefs.Save();
	    }
	}



	public int PassedLevel {
		get {
			// Never lower than openLevelCount, so a pack with 3 open levels reports at least 3
			// before any level is passed.
			return Mathf.Max(openLevelCount, PlayerPrefs.GetInt(androidID + "PassedLevel"));
		}
        set {
            Debug.Log("Set passed level " + androidID + "  " + value);
            PlayerPrefs.SetInt(androidID + "PassedLevel", value);
			PlayerPrefs.Save();	
		}
	}

    public int DownloadCount
    {
        get
        {
            // demoLevelCount is added on read but not on write, so with demoLevelCount 1, setting
            // 2 reads back as 3.
            return demoLevelCount + PlayerPrefs.GetInt(androidID + "DownloadCount", 0);
        }
        set
        {
            int temp = value;            
            Debug.Log("********************* Set DownloadCount to " + temp);            
            PlayerPrefs.SetInt(androidID + "DownloadCount", temp);			
            PlayerPrefs.Save();
		}    
    }

    public int DownloadCountSP
    {
        get
        {
            return demoLevelCount + PlayerPrefs.GetInt(androidID + "DownloadCountSP", 0);
        }
        set
        {
            // Unlike DownloadCount, the assigned value is added to the stored count, so assigning
            // 1 twice from 0 stores 2.
            int temp = PlayerPrefs.GetInt(androidID + "DownloadCountSP", 0) + value;
            Debug.Log("!!!!!!!!!!!!!!!!!!!!Set DownloadCount to " + temp);            
            PlayerPrefs.SetInt(androidID + "DownloadCountSP", temp);            
            PlayerPrefs.Save();
        }
    }
	
	public int downloadCountIndex
	{
		get
		{
	        // Returns the raw stored count, without demoLevelCount.
	        return PlayerPrefs.GetInt(androidID + "DownloadCount", 0);
		}
	}

    public bool RemoveAds
    {
        // The key does not include the pack name, so every pack reads the same flag.
        get { return (PlayerPrefs.GetString("REMOVEADS") == SystemInfo.deviceUniqueIdentifier + "REMOVEADS"); }
        set
        {
            if (value)
            {
                PlayerPrefs.SetString("REMOVEADS", SystemInfo.deviceUniqueIdentifier + "REMOVEADS");
            }
            else
            {
                PlayerPrefs.DeleteKey("REMOVEADS");
            }

            PlayerPrefs.Save();
		}
	}	
	
	public void Clear() {
        foreach(LevelInfo level in levels){
            level.Clear();
        }        
        // This writes 0, but the getter still reports at least openLevelCount.
        PassedLevel = 0;
	}
}
