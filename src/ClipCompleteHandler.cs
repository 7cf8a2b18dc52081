/// <summary>
/// A parameterless handler for the end of a sprite animation clip; AnimationCompleteAdapter wraps
/// it as a tk2d completion delegate.
/// </summary>
public delegate void ClipCompleteHandler();
