using UnityEngine;

public static class ComponentHelper
{
	/// <summary>
	/// The component of type T on the object of c or on its nearest parent; null when none has one.
	/// </summary>
	public static T GetParentComponent<T>(Component c) where T : Component
	{
		Transform t = c.transform;
		while (t)
		{
			T found = t.GetComponent<T>();
			if (found)
			{
				return found;
			}
			t = t.parent;
		}
		return null;
	}
}
