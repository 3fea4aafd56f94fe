// Stand-in for the UI kit's UIScrollKnob (the knob of a slider).
public class UIScrollKnob : EZControl
{
}
