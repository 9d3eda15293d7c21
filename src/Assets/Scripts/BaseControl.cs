/*
 * Base behaviour with empty overridable roll-over, roll-out and release hooks.
 */
using UnityEngine;

public class BaseControl : MonoBehaviour{
	public virtual void OnRollOver(){}
	public virtual void OnRollOut(){}
	public virtual void OnRelease (){}

}
