/*
 * Callback types for pointer input passed by ref and for keyboard focus commits.
 */
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);
