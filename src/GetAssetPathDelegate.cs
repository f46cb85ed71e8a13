/*
 * Callback signature mapping a Unity asset object to a path string.
 */
using UnityEngine;

public delegate string GetAssetPathDelegate(UnityEngine.Object asset);
