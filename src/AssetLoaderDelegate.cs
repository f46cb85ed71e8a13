/// <summary>
/// Callback signature returning a UnityEngine.Object for a path and a requested System.Type.
/// </summary>
public delegate UnityEngine.Object AssetLoaderDelegate(string path, System.Type type);
