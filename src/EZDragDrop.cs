/*
 * Declares a callback taking EZDragDropParams and the event kinds from Begin through Dropped.
 */
using UnityEngine;

public delegate void EZDragDropDelegate(EZDragDropParams parms);

public enum EZDragDropEvent
{
	Begin,
	Update,
	DragEnter,
	DragExit,
	Cancelled,
	CancelDone,
	Dropped,
}
