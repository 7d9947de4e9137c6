/*
 * Adds nothing to TFScrollView; it only gives the colour picker its own component type.
 */
using UnityEngine;

public class ColorPickerScrollView : TFScrollView
{
}
