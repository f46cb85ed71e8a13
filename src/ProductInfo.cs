/*
 * Product-wide settings asset, loaded from Resources under ProductInfo and kept across scene
 * loads. It holds store, ad, analytics and scene settings along with the array of packages. It
 * looks packages up by Android or iOS ID, and Clear resets the saved progress of every package.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ProductInfo : ScriptableObject {
	
	public const string productInfoPath = "ProductInfo";
    public const string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
    private static ProductInfo instance;

    public string productName;
	
	public string bundleID;
    
    public bool isOpenFeint = true;
    
	public bool isBilling;
	
    public bool isAd;
    
	public string adPublisherId;
	
	public string iosPublisherId;

    public bool showGamesLink = true;

	public string openFeintID;
	
	public string fullVersionLink;

    public PackageInfo[] packages;
    
    public string mainScene;

    public string assetBundleUrl;

    public bool isFacebook;

    public string facebookID;

    public static ProductInfo Instance {
	    get {
	        // Loaded on first access and marked to survive scene loads; later accesses reuse the
	        // cached instance.
	        if (instance == null) {
                instance = (ProductInfo) Resources.Load(productInfoPath, typeof(ProductInfo));
                DontDestroyOnLoad(instance);
        	}
	        return instance;
	    }
	}

    /// <summary>
    /// Any non-empty fullVersionLink marks the build as a demo.
    /// </summary>
    public bool isDemo {
        get {
            return !string.IsNullOrEmpty(fullVersionLink);
        }
    }

    public PackageInfo GetPackageByAndroidID(string androidID) {
        // Matching ignores case and surrounding whitespace on both sides, so ' Pack1 ' matches
        // 'pack1'; when nothing matches, a UnityException is thrown.
        androidID = androidID.ToLower().Trim();
        foreach(PackageInfo package in packages) {
            if (package.androidID.ToLower().Trim() == androidID) {
                return package;
            }
        }

        throw new UnityException("Package with ID = " + androidID + " not found");
    }

    /// <summary>
    /// Uses the same matching rules as the Android lookup, applied to iosID.
    /// </summary>
    public PackageInfo GetPackageByIosID(string iosID) {
        iosID = iosID.ToLower().Trim();
        foreach(PackageInfo package in packages) {
            if (package.iosID.ToLower().Trim() == iosID) {
                return package;
            }
        }

        throw new UnityException("Package with ID = " + iosID + " not found");
    }

    public void Clear() {
        foreach(PackageInfo package in packages) {
            package.Clear();
        }
    }
}
