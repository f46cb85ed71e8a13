/*
 * Contract taking a behaviour and a method name by ref, and returning a MonoBehaviour.
 */
using UnityEngine;

public interface IGUIScriptSelector
{
    MonoBehaviour DrawScriptSelection(MonoBehaviour script, ref string method);
}
