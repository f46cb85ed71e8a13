/*
 * Synthesises the bike's engine sound. Each frame a throttle timer rises or falls within 0..5 s
 * and is mapped to one of three gear clips, each with a pitch band. That band is blended with
 * wheel spin and bike.throttle into a target pitch, and the looping source eases toward it. Volume
 * follows the effects setting, and the clip is swapped and restarted only when the gear changes.
 */
using System;
using System.Collections;
using UnityEngine;

public class Engine : MonoBehaviour
{
	public Rigidbody wheel;
	public AudioClip[] gears;
	public AudioClip switchGear;
	
	private const float minTime = 0.5f;
	private int currentGear = -1;
	
	private AudioSource engineSource;
	
	public bool throttle = false;
	
	private float time = 0;
	
	private Bike bike;
	
	protected void Start() 
	{
		engineSource = gameObject.AddComponent<AudioSource>();
        engineSource.loop = true;        
		bike = GetComponent<Bike>();
	}
	
	private float throttleRandom;
	
	// Update is called once per frame
	protected void Update () 
	{
		if (Effects.GetEnabled()) {
			engineSource.volume = 1;
		} else {
			engineSource.volume = 0;
		}
	
		// Every 20 frames a new random factor between 0.8 and 1.2 is drawn to add wobble to the
		// pitch.
		if ((Time.frameCount % 20) == 0) {
			throttleRandom = UnityEngine.Random.Range(0.8f, 1.2f);
		}
		
		// Wheel spin is scaled so 50 rad/s or more gives 1. For example, 25 rad/s at full throttle
		// gives a pitch of 0.5 + 0.7 * 0.5 = 0.85 before the random factor.
		float f = Mathf.Min(1, Mathf.Abs(wheel.angularVelocity.x) / 50);
		float pitch = Mathf.Lerp(0.5f, 1.2f, f * bike.throttle) * throttleRandom;
		
		// The timer climbs at 1 per second under throttle, falls at 2 per second at zero throttle
		// and at 4 per second when throttle is negative.
		if (bike.throttle > 0) 
	    {
			time += Time.deltaTime;
		} else if (bike.throttle == 0) 
	    {
			time -= Time.deltaTime * 2;
		} else {
		    time -= Time.deltaTime * 4;
		}
	
	
		if (time < 0) 
	    {
			time = 0;		
		} else if (time > 5) 
	    {
			time = 5;
		}

		#region Gear
		
		
		
		int gear = 0;

		float minSpeed = 0;
		float maxSpeed = 1;
		
		// Bands: below 0.2 s is gear 0, below 2 s gear 1, otherwise gear 2. Speed is the position
		// within the band, so time 1.1 gives (1.1 - 0.2) / 1.8 = 0.5; the Lerp below clamps values
		// above 1.
		if (time < 0.2f) 
	    {
			gear = 0;
			minSpeed = 0;
			maxSpeed = 0.2f;
		} else if (time < 2) 
	    {
			gear = 1;
			minSpeed = 0.2f;
			maxSpeed = 2;
		} else
	    {
			gear = 2;
			minSpeed = 2;
			maxSpeed = 4;
		}
		

		
		float speed = (time - minSpeed) / (maxSpeed - minSpeed);
		
		// The band position weighs one third and the spin-based pitch two thirds.
		float targetPitch = (Mathf.Lerp(0.5f, 1, speed) + 2 * pitch) / 3;
		
		if (currentGear != gear) 
	    {
			currentGear = gear;
			// gears needs at least three clips, one for each gear index.
			engineSource.clip = gears[currentGear];
			engineSource.Play();
		}

		#endregion
		
		engineSource.pitch = Mathf.Lerp(engineSource.pitch, targetPitch, Time.deltaTime * 2);
	} 	
	
	IEnumerator checkGear() 
	{
		float currentVelocity = 0;
		int currentGear = -1;
		float avs = 0;
		float pitch = 1;
		
		while (true) 
	    {
			float angularVelocity = wheel.angularVelocity.magnitude;
			currentVelocity = Mathf.SmoothDamp(currentVelocity, angularVelocity, ref avs, 0.2f);			
			
			yield return new WaitForEndOfFrame();
        }
	}
}
