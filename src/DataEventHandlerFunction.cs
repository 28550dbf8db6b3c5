using UnityEngine;

/// <summary>
/// Listener variant that receives a CEvent payload.
/// </summary>
public delegate void DataEventHandlerFunction(CEvent e);
