/*
 * Declares two callback delegate types: one takes a CEvent, and one takes nothing.
 */
using UnityEngine;

public delegate void DataEventHandlerFunction(CEvent e);

public delegate void EventHandlerFunction();
