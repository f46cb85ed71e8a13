/// <summary>
/// Callback signature that returns an asset object for a path and a requested System.Type.
/// </summary>
public delegate UnityEngine.Object LoadAssetDelegate(string path, System.Type type);
