/// <summary>
/// Maps a GUID to a path, despite the parameter name.
/// </summary>
public delegate string PathFromGUIDDelegate(string path);
