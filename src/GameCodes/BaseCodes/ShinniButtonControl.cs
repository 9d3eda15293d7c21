/*
 * Button that pulses grey through a cosine over time. Its hover only shifts the button and leaves
 * the colour alone, and on release it passes null to OnEvent.
 */
using UnityEngine;

public class ShinniButtonControl : ButtonControl
{
	private	float 		m_totalTime;
	
	protected override void Update()
	{
		base.Update();
		
		m_totalTime += Time.deltaTime;
		
		// 180 ± 37 spans 143 to 217, and the clamp to 131..205 flattens the top, so the grey runs
		// from about 0.56 to 0.80 after dividing by 255.
		float gs = 180 + Mathf.Cos(m_totalTime*3)*37;
		gs = Mathf.Clamp(gs,131,205);
		gs /= 255;
		Color c = guiTexture.color;
		c.a = 0.5f;
		c.r = gs;
		c.g = gs;
		c.b = gs;
		guiTexture.color = c;
	}
	
	public override void OnRollOver()
	{
		transform.position = transform.position + new Vector3(3/Blackboard.BaseScreenRes.x,-3/Blackboard.BaseScreenRes.y,0.0f);
	}
	
	public override void OnRollOut()
	{
		transform.position = transform.position - new Vector3(3/Blackboard.BaseScreenRes.x,-3/Blackboard.BaseScreenRes.y,0.0f);
	}
	
	public override void OnRelease()
	{	
		OnRollOut();
		
		if( OnEvent != null ) OnEvent(null);
	}
}
