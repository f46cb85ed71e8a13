/*
 * Plays this object's animation clips endlessly in random order, waiting each clip's length before
 * picking the next.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;


public class AnimatedRider : MonoBehaviour
{
	protected void Start()
    {
        useGUILayout = false;
        StartCoroutine(animate());
	}
	
	private IEnumerator animate()
    {
	    List<AnimationState> states = new List<AnimationState>();
	    foreach (AnimationState state in animation)
	    {
	        states.Add(state);
	    }
        
        while (true)
	    {
            AnimationState state = null;
	        // Draws again while the pick is still enabled, that is still playing, so a clip is not
	        // repeated back to back unless it is the only one.
	        do
	        {
                state = states[UnityEngine.Random.Range(0, states.Count)];
	        } while (state.enabled && states.Count > 1);
	        print("start animation " + state.name);
	        animation.Play(state.name);
	        yield return new WaitForSeconds(state.length);
	    }
	}
}
