/*
 * Names the visual state a control is in relative to the mouse.
 */
namespace LoginFormLibrary
{
    public enum ControlState
    {
        Hover,
        Normal,
        Pressed
    }
}
