/// <summary>
/// Maps a GUID to a path.
/// </summary>
public delegate string PathFromGUIDDelegate(string guid);
