// Stand-in for the UI kit's UISlider (a slider control).
public class UISlider : EZControl
{
}
