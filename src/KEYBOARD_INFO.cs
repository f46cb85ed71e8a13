/*
 * Plain settings struct pairing a TouchScreenKeyboardType with boolean input flags and an int
 * insert field.
 */
using UnityEngine;

public struct KEYBOARD_INFO
{
    public TouchScreenKeyboardType type;
    public bool autoCorrect;
    public bool multiline;
    public bool secure;
    public bool alert;
    public bool hideInput;
    public int insert;
}
