// Stand-in for the UI kit's EZInputDelegate (a control's raw pointer callback).
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
