using UnityEngine;

/// <summary>
/// The start line: the rider is placed at riderPosition and the clock starts when the bike crosses it.
/// </summary>
public class PointStart : MonoBehaviour
{
	public Transform riderPosition;
	bool crossed = false;

	protected void Awake()
	{
		if (!riderPosition)
		{
			riderPosition = transform;
		}
	}

	protected void OnTriggerEnter(Collider coll)
	{
		if (!crossed && Controller.sharedController && ComponentHelper.GetParentComponent<Bike>(coll))
		{
			crossed = true;
			Controller.sharedController.StartDistance();
		}
	}
}
