using UnityEngine;

/// <summary>
/// Listener with no payload; the data variant is DataEventHandlerFunction.
/// </summary>
public delegate void EventHandlerFunction();
