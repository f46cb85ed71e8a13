// The start, the host's part: does physics' part for a session or a test (there is no physics engine). Each frame
// it rolls the bike along +z at a speed that follows the throttle, lets a jump fly and land, and delivers the
// trigger and collision messages the physics engine would (OnTriggerEnter; the wheels' OnCollisionEnter as they
// land, OnCollisionStay each step on the land while time runs, OnCollisionExit as they leave it). Plus the taps and
// look-ups a player's session needs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Ride
{
	public const float TopSpeed = 9f;       // m/s at throttle 1
	public const float Acceleration = 3f;   // m/s per second towards the throttle's speed
	public const float Brake = 8f;          // m/s per second with the brake held
	const float gravity = 9.81f;

	static Bike bike;
	static float ground;
	static bool grounded;
	static readonly HashSet<int> passed = new HashSet<int>();
	static readonly Type[] triggers = { typeof(PointStart), typeof(Bonus), typeof(Checkpoint), typeof(PointFinish) };

	/// Physics for one frame, then the frame.
	public static void Frame()
	{
		Step();
		PlayerLoop.Frame();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Frame();
	}

	/// Frames until done() holds; false when maxFrames ran out first.
	public static bool Run(Func<bool> done, int maxFrames = 5000)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
			Frame();
		return done();
	}

	/// Moves the live bike (if any) for one frame and sends the triggers it crossed and the land it touched.
	public static void Step()
	{
		Bike current = (Bike)UnityEngine.Object.FindObjectOfType(typeof(Bike));
		if (current != bike) {
			bike = current;
			passed.Clear();
			grounded = false;
			if (bike)
				ground = bike.transform.position.y;
		}
		if (!bike)
			return;
		float dt = PlayerLoop.Step * Time.timeScale;
		Rigidbody body = bike.rigidbody;
		Transform t = bike.transform;
		Vector3 v = body.velocity, p = t.position;
		float from = p.z;
		float target = bike.drag ? 0f : TopSpeed * bike.throttle;
		v.x = 0;
		v.z = Mathf.MoveTowards(v.z, target, (bike.drag ? Brake : Acceleration) * dt);
		p.z += v.z * dt;
		if (v.y > 0 || p.y > ground) {
			p.y += v.y * dt;
			v.y -= gravity * dt;
			t.rotation = Quaternion.AngleAxis(body.angularVelocity.x * Mathf.Rad2Deg * dt, Vector3.right) * t.rotation;
		}
		if (p.y <= ground) {
			p.y = ground;
			if (!grounded) {
				grounded = true;
				t.rotation = Quaternion.identity;
				body.angularVelocity = Vector3.zero;
				Wheels("OnCollisionEnter", v);
			} else if (dt > 0) {
				Wheels("OnCollisionStay", v);
			}
			v.y = 0;
		} else if (grounded) {
			grounded = false;
			Wheels("OnCollisionExit", v);
		}
		t.position = p;
		body.velocity = v;

		Collider collider = bike.collider;
		foreach (Type type in triggers)
			foreach (Component point in UnityEngine.Object.FindObjectsOfType(type))
				if (from < point.transform.position.z && point.transform.position.z <= p.z && passed.Add(point.gameObject.GetInstanceID()))
					point.gameObject.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
	}

	/// Sends each wheel a collision with the land under it.
	static void Wheels(string message, Vector3 velocity)
	{
		Collider land = null;
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
			if (c.gameObject.layer == Const.Land)
				land = c;
		foreach (Rigidbody wheel in new[] { bike.rearWheel, bike.frontWheel }) {
			if (!wheel)
				continue;
			BoxCollider box = wheel.collider as BoxCollider;
			Collision collision = new Collision {
				collider = land,
				relativeVelocity = velocity,
				impactForceSum = velocity,
				contacts = new[] { new ContactPoint {
					point = wheel.transform.position + Vector3.down * (box ? box.size.y / 2f : 0.35f),
					normal = Vector3.up, thisCollider = wheel.collider, otherCollider = land } }
			};
			wheel.gameObject.SendMessage(message, collision, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// A player's tap on the button, then a frame (the button's method runs in it).
	public static void Tap(UIButton button)
	{
		if (!button)
			throw new InvalidOperationException("no button to tap");
		button.OnInput(new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP });
		Frame();
	}

	public static void Tap(string buttonName)
	{
		UIButton button = Button(buttonName);
		if (!button)
			throw new InvalidOperationException("no live button " + buttonName + " on panel " + Panel());
		Tap(button);
	}

	/// The live (active) button whose object has that name, or null.
	public static UIButton Button(string name)
	{
		foreach (UIButton button in UnityEngine.Object.FindObjectsOfType(typeof(UIButton)))
			if (button.gameObject.name == name)
				return button;
		return null;
	}

	/// The name of the panel the panel manager shows, or null.
	public static string Panel()
	{
		UIPanelManager manager = UIPanelManager.instance;
		return manager && manager.CurrentPanel ? manager.CurrentPanel.gameObject.name : null;
	}
}
