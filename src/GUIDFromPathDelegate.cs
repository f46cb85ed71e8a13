/// <summary>
/// Gives a GUID for a path, despite the parameter name.
/// </summary>
public delegate string GUIDFromPathDelegate(string guid);
