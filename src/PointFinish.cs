using UnityEngine;

/// <summary>
/// The finish line: the level ends the first time the bike reaches it.
/// </summary>
public class PointFinish : MonoBehaviour
{
	bool reached = false;

	protected void OnTriggerEnter(Collider coll)
	{
		if (!reached && Controller.sharedController && ComponentHelper.GetParentComponent<Bike>(coll))
		{
			reached = true;
			Controller.sharedController.FinishDistance();
		}
	}
}
