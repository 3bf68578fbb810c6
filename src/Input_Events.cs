/// <summary>
/// Parameterless, float and Vector2 callback signatures for input events.
/// </summary>
public delegate void InputAction();
public delegate void FloatInputAction(float value);
public delegate void Vector2InputAction(UnityEngine.Vector2 value);
