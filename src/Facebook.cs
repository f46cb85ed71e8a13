/*
 * Keeps a single persistent Facebook component and stores the user's opt-in in PlayerPrefs.
 * Setting Enabled saves the choice and notifies the live instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Facebook : MonoBehaviour
{
    private static Facebook instance;

    public static bool Enabled
    {
        // Stored as 1 for yes and -1 for no. A missing key reads 0, so never-asked and refused
        // both return false.
        get { return PlayerPrefs.GetInt("facebook") == 1; }
        set
        {
            int val = 0;
            if (value)
            {
                val = 1;
            }
            else
            {
                val = -1;
            }
            PlayerPrefs.SetInt("facebook", val);
            if (instance)
            {
                instance.enableChanged();
            }
        }
    }

	protected void Awake()
    {
        // The first instance in a product with Facebook becomes the singleton and survives scene
        // loads. Any other copy removes only this component, not its GameObject.
        if (!instance && ProductInfo.Instance.isFacebook)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            print("Destroy facebook");
            Destroy(this);
        }
	}
	
	protected System.Collections.IEnumerator Start()
    {
	    print("facebook started");
        yield return new WaitForSeconds(1f);
        if (ProductInfo.Instance.isFacebook)
        {
            
        }
        enableChanged();
	}

    void enableChanged()
    {
        if(Enabled && ProductInfo.Instance.isFacebook)
        {
           
        }
    }
}
