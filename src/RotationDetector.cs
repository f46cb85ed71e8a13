using UnityEngine;

/// <summary>
/// Sits on the bike's root object and counts its full turns about the x axis between two Reset
/// calls (a wheel touching something).
/// </summary>
public class RotationDetector : MonoBehaviour
{
	float angle;
	float accumulated = 0.0f;

	protected void Start()
	{
		useGUILayout = false;
		angle = pitch();
	}

	protected void FixedUpdate()
	{
		float current = pitch();
		float delta = current - angle;
		if (delta > 180.0f)
		{
			delta -= 360.0f;
		}
		else if (delta < -180.0f)
		{
			delta += 360.0f;
		}
		accumulated += delta;
		angle = current;
	}

	/// <summary>
	/// Full turns since the last call go to the Controller and show as a notification; counting
	/// starts afresh.
	/// </summary>
	public void Reset()
	{
		int turns = (int)(Mathf.Abs(accumulated) / 360.0f);
		if (turns > 0)
		{
			if (Controller.sharedController)
			{
				Controller.sharedController.Flip(turns);
			}
			Messenger<string>.Invoke("Notification", Strings.Get("Flip") + " x" + turns);
		}
		accumulated = 0.0f;
		angle = pitch();
	}

	// The angle of the forward vector in the y-z plane, in degrees (-180..180).
	float pitch()
	{
		Vector3 forward = transform.forward;
		return Mathf.Atan2(forward.y, forward.z) * Mathf.Rad2Deg;
	}
}
