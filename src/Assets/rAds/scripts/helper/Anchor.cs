/*
 * Declares a horizontal anchor and a delegate taking one object argument.
 */
using UnityEngine;

public enum Anchor {
	center,
	left,
	rigth,
}

public delegate void EventDelegate(object _param);
