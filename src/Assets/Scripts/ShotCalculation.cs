/*
 * Static helpers that check a swipe shot and turn the input into shot parameters. Start must run
 * first: it sets the start rectangle and the slide fractions the other methods read. ShowShotError
 * checks the swipe geometry. GetVectorShotCalculation compares the ball's path with an ideal path
 * toward a raycast hit point, using a tolerance set by the player's shoot stat, and combines the
 * result with the power bar. GetShotPower and GetShotVelocity turn the power bar and the aim into
 * a launch speed and direction.
 */
using UnityEngine;

public static class ShotCalculation
{
	private static Rect m_initialBounds; 
	private static float m_initSlideHeight;
	private static float m_endSlideHeight;
	private static float m_minValidSlide;
	private static float m_maxValidSlide;
	private static float m_maxPerfectTimeShot = 0.4f;
	private static float m_minPerfectTimeShot = 0.23f;

	private const float m_resistanceLimit = 20;
	private const float m_3shootPenalization = 0.30f;
	private const float m_resistancePenalization = 0.1f;

	public enum ShootType : byte
	{
		Ko = 0,
		Normal = 1,
		Perfect = 2
	}

	public static void Start()
	{
		// The start area spans 15% to 85% of the width and 0 to 30% of the height. On a 1000 x 800
		// screen that is x 150..850 and y 0..240.
		m_initialBounds = new Rect(Screen.width*0.15f, 
		                         0, 
		                         Screen.width*0.7f, 
		                         Screen.height*m_3shootPenalization);


		// The start slide fraction is 0.1 of the screen height; on an 800-pixel screen
		// GetInitSlideHeight returns 80.
		m_initSlideHeight = m_resistancePenalization;
		m_endSlideHeight = 0.7f;
		m_minValidSlide = 0.45f;
		m_maxValidSlide = 0.95f;
	}

	public static Rect GetInitBounds()
	{
		return m_initialBounds;
	}

	public static float GetInitSlideHeight()
	{
		return m_initSlideHeight * Screen.height;
	}

	public static float GetEndSlideHeight()
	{
		return m_endSlideHeight * Screen.height;
	}

	public static float GetMinValidSlideHeight()
	{
		return m_minValidSlide * Screen.height;
	}

	/// <summary>
	/// Returns 1 at the first failed check and 0 if all pass. The start point must lie in the start
	/// area and the end point outside it. The end y must lie between 45% and 95% of the height, and
	/// the end x must be within ±35 of the center.
	/// </summary>
	public static int ShowShotError(InputInterface.SlideInfo slideInfo)
	{

		if(!IsPointInStartPosition(slideInfo.initSlide)){
			return 1;
		}

		if (IsPointInStartPosition (slideInfo.endSlide)) {
			return 1;
		}

		if (slideInfo.endSlide.y < m_initialBounds.height) {
			return 1;
		}
		
		
				
		// On an 800-pixel screen, the end y must be between 360 and 760.
		if(slideInfo.endSlide.y < Screen.height * m_minValidSlide) {
			return 1;
		} else if( slideInfo.endSlide.y > Screen.height * m_maxValidSlide) {
			return 1;
		}



		// GetHorizontalError measures the end x from the screen center, not from the start x. On a
		// 1000-wide screen, an end x of 650 gives 30 and passes; 700 gives 40 and fails.
		float angle = GetHorizontalError(slideInfo.initSlide.x, slideInfo.endSlide.x);

		//Player can´t make a big turn around (even he has shoot 100)
		if(angle > 35){
			return 1;
		} else if (angle < -35) {
			return 1;
			
		}

		return 0;
	}

	public static Blackboard.ShootType GetVectorShotCalculation(Vector3 ballPos, Vector3 prevBallPos, Vector3 hoopPos, PlayersInfo.CharacterData playerData, PowerBar.PowerResult powerResult)
	{
		Vector3 hoopForward = hoopPos - Camera.mainCamera.transform.position;

		RaycastHit hitInfo;
		int layerMask = 1 << 13;
		// The ray only hits layer 13 within 10 units of the camera; the ideal target below is that
		// hit point raised by 2.
		Physics.Raycast(Camera.mainCamera.transform.position, hoopForward, out hitInfo, 10, layerMask);

		// Used only by the debug line below.
		Vector3 hoopPosForward = new Vector3(hoopPos.x, hoopPos.y + 5.5f, hoopPos.z);

		Debug.DrawLine(prevBallPos, ballPos, Color.yellow, 2);
		Debug.DrawLine(prevBallPos, hoopPosForward, Color.red, 2);

		Vector3 ballTrajectory = ballPos - prevBallPos;
		
		Vector3 idealTrajectory =  new Vector3(hitInfo.point.x, hitInfo.point.y + 2, hitInfo.point.z) - prevBallPos;
		
		float angle = Vector3.Angle(ballTrajectory, idealTrajectory);

		Debug.Log ("==============    ANGLE: " + angle);

		Blackboard.ShootType result;
		
		// Angle tolerance by shoot stat: the top band allows 18°, the next 15°, then 13°, and
		// below that 10.5°.
		if (playerData.shoot >= ((int) StatsCalculation.ShootGround.Ninety_one_hundred))
		{
			if(angle <= 18){
				result = Blackboard.ShootType.Ok;
			} else {
				result = Blackboard.ShootType.Ko;
			}
			
		}
		else if(playerData.shoot >= ((int) StatsCalculation.ShootGround.Eighty_ninety) && playerData.shoot < ((int) StatsCalculation.ShootGround.Ninety_one_hundred))
		{
			if(angle <= 15){
				result = Blackboard.ShootType.Ok;
			} else {
				result = Blackboard.ShootType.Ko;
			}
		}
		else if(playerData.shoot < ((int) StatsCalculation.ShootGround.Eighty_ninety) && playerData.shoot >= ((int) StatsCalculation.ShootGround.Sixty_five_eighty))
		{
			if(angle <= 13){
				result = Blackboard.ShootType.Ok;
			} else {
				result = Blackboard.ShootType.Ko;
			}
		} else
		{
			if(angle <= 10.5f){
				result = Blackboard.ShootType.Ok;
			} else {
				result = Blackboard.ShootType.Ko;
			}
		}

		// Only a shot with an accepted angle is upgraded by the power bar: Perfect stays Perfect,
		// Ok stays Ok, and any other power result turns it into Ko.
		if(result == Blackboard.ShootType.Ok){
			if(powerResult == PowerBar.PowerResult.Perfect) {
				result = Blackboard.ShootType.Perfect;
			}else if(powerResult == PowerBar.PowerResult.Ok) {
				result = Blackboard.ShootType.Ok;
			} else {
				result = Blackboard.ShootType.Ko;
			}
		}


		return result;
	}

	public static float GetShotPower(InputInterface.SlideInfo slideInfo)
	{
		float courtPower = Court.GetPowerBar();

		// The power bar value over 60 becomes a fraction that GetValueInRange maps onto 2..11.2. A
		// value of 30 gives 0.5, so 2 + 9.2 * 0.5 = 6.6; 60 or more gives 11.2.
		courtPower /= 60;

		courtPower = GetValueInRange(courtPower, 2.0f, 11.2f);

		return courtPower;
	}


	
	
	public static float GetShotWidthDeviationOnX(float power)
	{
		float touchX = MovingBall.GetInitTouchPos().x;
		float screenPos = Court.GetTouchManager().GetCurrentPosition().x;
		
		// Horizontal drag from the first touch to the current touch, 200 pixels per unit. If the
		// current touch is 100 pixels right of the first, hDistance is -0.5 and the result is 0.3
		// + 1.0 * 0.5 = 0.8.
		float hDistance = (touchX - screenPos) / 200;

		float percentage;
		if(hDistance < 0){
			percentage = GetValueInRange(hDistance, m_3shootPenalization, 1.3f);
		} else {
			percentage = GetValueInRange(hDistance, -1.3f, m_3shootPenalization);
		}

		return percentage;		
	}
	
	/// <summary>
	/// Uses only the magnitude of the fraction, capped at 1. With a non-negative minRange it adds
	/// that share of the range to minRange; with a negative one it subtracts it.
	/// </summary>
	public static float GetValueInRange(float percentageValue, float minRange, float maxRange)
	{
		float actualRange = Mathf.Abs(maxRange - minRange);

		/* This should not happend thanks to the selection method, but
		 * we add it anyway 
		 */
		if(Mathf.Abs(percentageValue) > 1){
			percentageValue = 1;
		}

		float result;
		if(minRange < 0){
			result  = minRange - (actualRange * Mathf.Abs(percentageValue));
		} else {
			result = minRange + (actualRange * Mathf.Abs(percentageValue));
		}
		return result;
	}
	
	public static float GetTimeError(float time){
		
		// Inside the open window (0.23 to 0.4 seconds) the error is 0. Exactly 0.23 or 0.4 matches
		// neither branch below, so it also returns 0.
		if(time > m_minPerfectTimeShot && time < m_maxPerfectTimeShot){
			
			return 0;
		}
		
		float result = 0;
		
		if(time < m_minPerfectTimeShot){
			
			// Early shots give a negative error: time 0.2 gives about 0.548, so (0.548 - 1) * 100
			// is about -45.
			result = Mathf.Pow(0.000000002f, m_minPerfectTimeShot -time);
			
			if(result > 2){
				result = 100;
			} else {
				result --;
				result *= 100;
			}
			
		} else if (time > m_maxPerfectTimeShot) {
			
			// Late shots give a positive error: time 0.6 gives 0.4 to the power -0.2, about 1.201,
			// so the error is about 20.
			result = Mathf.Pow(0.4f, m_maxPerfectTimeShot - time);
			
			if(result > 2){
				result = 100;
			} else {
				result --;
				result *= 100;
			}
		}
		
		result = Mathf.Clamp(result, -100, 100);
		
		return result;
	}
	
	
	/* Get the vertical error, it has 5 levels of penalization
	 * returns error between -100 and 100
	 */
	public static float GetVerticalError(float initSlide, float endSlide)
	{
		if (initSlide > endSlide) {
			return 0;
		}
		
		if(initSlide > Screen.height*0.8f)
			return 0;
		
		float distance = Mathf.Abs(initSlide - endSlide);
		
		distance /= Screen.height;
		
		float slideError = 0;
		
		if(distance >= 0.8f){
			slideError = 0;
		} else if (distance < 0.8f && distance >= 0.6f){
			slideError = 50;
		} else if (distance < 0.6f && distance >= 0.4f){
			slideError = 100;
		} else if (distance < 0.4f && distance >= 0.2f){
			slideError = 50;
		} else if (distance < 0.2f){
			slideError = 0;
		}
		
		return slideError;
	}

	/*
	 * GET HORIZONTAL PENALIZATION
	 */
	public static float GetHorizontalError(float initSlide, float endSlide)
	{
		float touchX = Screen.width / 2.0f;

		if(endSlide == -9999f){
			endSlide = Court.GetTouchManager().GetCurrentPosition().x;
		}

		float angle = (endSlide - touchX ) / Screen.width;

		angle *= 200;

		return angle;
	}

	/// <summary>
	/// The length of dir before the jitter is taken as the horizontal distance. The random 15-25°
	/// angle never exceeds 0.436 rad, so on its own it always falls to the 0.6981317 floor and
	/// becomes 0.87266463. Only a steeper angle needed for the height keeps its own value. The
	/// speed follows the projectile formula sqrt(g * d / (2 cos² θ (tan θ - h / d))); if tan θ - h
	/// / d is negative, tan θ alone is used. dir is then replaced by a unit vector with the
	/// jittered yaw and pitch θ.
	/// </summary>
	public static float GetShotVelocity(
		ref Vector3 dir,
		Vector3 _org, 
		Vector3 _dst)
	{
		float fDist = dir.magnitude;
		float angle = (15.0f + Random.value * 10.0f ) * Mathf.Deg2Rad;
		float fGravity;
		float height, fTmp;
		float normal, sqrt, radians;
		float cosAngle;
		float angleToDstPlayer = 0;

		dir.x += Random.Range(-8.0f, 8.0f) / 100.0f;
		dir.y += Random.Range(-2.0f, 2.0f) / 100.0f;
		dir.z += Random.Range(-8.0f, 8.0f) / 100.0f;

		fGravity = -Physics.gravity.y;
		// Height is measured to 0.43 above the target.
		height = _dst.y + 0.43f - _org.y;
		angleToDstPlayer = Mathf.Atan( Mathf.Tan(0.6632251f) + 2 * height / fDist);
		if(angleToDstPlayer > angle) {
			angle = angleToDstPlayer;
		}

		if(angle <= 0.6981317f) {
			angle = 0.87266463f;
		}

		fTmp = Mathf.Tan(angle) - height / fDist;
		if(fTmp < 0) {
			fTmp = Mathf.Tan(angle) ;
		}

		cosAngle = Mathf.Cos(angle);
		fTmp = 2 * cosAngle * cosAngle * fTmp;
		normal = fGravity * fDist / fTmp;
		sqrt = Mathf.Sqrt(normal);

		radians = Mathf.Atan2( -dir.z, dir.x);
		Matrix4x4 m = Matrix4x4.TRS( Vector3.zero, Quaternion.Euler(0, radians * Mathf.Rad2Deg, angle * Mathf.Rad2Deg), 
			Vector3.one);
		
		dir = m.MultiplyPoint3x4(Vector3.right);

		return sqrt;
	}

	/*
	 * CHECK IF ALL TOUCHES WHERE INSIDE INITIAL BOUNDS
	 * Return true if all this touches are valid
	 */
	public static bool IsPointInStartPosition (Vector2 newPoint)
	{
		if (newPoint.x < m_initialBounds.x || newPoint.x > m_initialBounds.x + m_initialBounds.width) {
			return false;
		}
		if (newPoint.y < m_initialBounds.y || newPoint.y > m_initialBounds.y + m_initialBounds.height) {
			return false;
		}
		
		return true;
		
	}
}
