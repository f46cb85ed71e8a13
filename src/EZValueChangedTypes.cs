/*
 * Callback signature that receives an IUIObject and returns nothing.
 */
using UnityEngine;


public delegate void EZValueChangedDelegate( IUIObject obj );
