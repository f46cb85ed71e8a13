/*
 * Contract exposing a settable boolean Value and a settable name string.
 */
using UnityEngine;

public interface IRadioButton
{
    bool Value { get; set; }
    string name { get; set; }
}
