/*
 * Menu contract where items are addressed by index; DeselectAll clears every selection.
 */
using UnityEngine;

public interface IMenuControls
{
    void Hover (int index);
    void UnHover (int index);
    void Select (int index);
    void DeselectAll ();
}
