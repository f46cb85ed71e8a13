using UnityEngine;

public static class ArrayUtils
{
	/// <summary>
	/// A random element of a non-empty array.
	/// </summary>
	public static T RandomItem<T>(T[] items)
	{
		return items[Random.Range(0, items.Length)];
	}
}
