/// <summary>
/// Gives the GUID for a path.
/// </summary>
public delegate string GUIDFromPathDelegate(string path);
