/*
 * Drives one on-court character: it places the player at fixed shooting spots, walks it along one
 * or several target points, and times the pick-up and shot animations, reporting each finished
 * phase back to Game. Init must run first, because it caches the Game, the five flattened shooting
 * spots, the Rigidbody and the animation clips that every other method relies on. Update
 * dispatches on m_state each frame, and the public commands (MoveToPosition,
 * MoveToListOfPositions, PickTheBallProcess, Shoot) only switch that state and start an animation.
 * Each clip exists in a normal and a tall variant, and GetAnimName picks the one to use.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    /// <summary>
    /// Update branches on these values; Iddle and Run have no per-frame work.
    /// </summary>
    public enum PlayerState {
		Iddle,
		Run,
		ShootPreparation,
		Jump,
		Shoot,
		EndShoot,
		Transition,
		MultipleTransition
	};

public void Init (Game game, string playerName) {

        m_playerName = playerName;		
        // The tall flag only changes which clip set GetAnimName selects.
        if(m_playerName == "Scope" || m_playerName == "Professor" || m_playerName == "Machinegun" || m_playerName == "Speedy Parker" ||
			m_playerName == "The Man" || m_playerName == "Quartermaster" || m_playerName == "Engineer" || m_playerName == "Octopus"){
			m_isTall = true;
		}else{
			m_isTall = false;
		}
		
        Vector3 lookat = Court.GetHoopPosition();
		lookat.y = 0;

        m_game = game;	
		// Shooting spots are kept at y = 0 so that moving to them and the distance checks work on
		// the floor plane.
		m_playerPositions[0] = m_game.GetPlayerShootPosition(0);
        m_playerPositions[0].y = 0;
        m_playerPositions[1] = m_game.GetPlayerShootPosition(1);
        m_playerPositions[1].y = 0;
        m_playerPositions[2] = m_game.GetPlayerShootPosition(2);
        m_playerPositions[2].y = 0;
        m_playerPositions[3] = m_game.GetPlayerShootPosition(3);
        m_playerPositions[3].y = 0;
        m_playerPositions[4] = m_game.GetPlayerShootPosition(4);
        m_playerPositions[4].y = 0;
        m_initPosition = new Vector3(5.0f, 0.0f, -12.0f);

        m_rigidbody = gameObject.GetComponent<Rigidbody>();
        SetPosition(0);

        animation.AddClip(AnimationLibrary.GetAnimationClip("Iddle"), "Iddle");
        animation.AddClip(AnimationLibrary.GetAnimationClip("Correr"), "Correr");
        animation.AddClip(AnimationLibrary.GetAnimationClip("Tiro"), "Tiro");
        animation.AddClip(AnimationLibrary.GetAnimationClip("Suspension"), "Suspension");
        animation.AddClip(AnimationLibrary.GetAnimationClip("TiroFin"), "TiroFin");
        animation.AddClip(AnimationLibrary.GetAnimationClip("CogerPelota"), "CogerPelota");
        animation.AddClip(AnimationLibrary.GetAnimationClip("Andar"), "Andar");
        animation.AddClip(AnimationLibrary.GetAnimationClip("Relax"), "Relax");
		animation.AddClip(AnimationLibrary.GetAnimationClip("Trote"), "Trote");

        animation.AddClip(AnimationLibrary.GetAnimationClip("IddleAlto"), "IddleAlto");
        animation.AddClip(AnimationLibrary.GetAnimationClip("CorrerAlto"), "CorrerAlto");
        animation.AddClip(AnimationLibrary.GetAnimationClip("TiroAlto"), "TiroAlto");
        animation.AddClip(AnimationLibrary.GetAnimationClip("SuspensionAlto"), "SuspensionAlto");
        animation.AddClip(AnimationLibrary.GetAnimationClip("TiroFinAlto"), "TiroFinAlto");
        animation.AddClip(AnimationLibrary.GetAnimationClip("CogerPelotaAlto"), "CogerPelotaAlto");
        animation.AddClip(AnimationLibrary.GetAnimationClip("AndarAlto"), "AndarAlto");
        animation.AddClip(AnimationLibrary.GetAnimationClip("RelaxAlto"), "RelaxAlto");
        animation.AddClip(AnimationLibrary.GetAnimationClip("TroteAlto"), "TroteAlto");


		m_state = PlayerState.Iddle;
        m_animState = animation[GetAnimName("Iddle")];
        m_animState.layer = 0;
        animation.Play(GetAnimName("Iddle"));

		m_jumpTime = 0.0f;
		// This assignment runs after SetPosition(0), so Init leaves the player at m_initPosition
		// rather than at shooting spot 0.
		gameObject.transform.position = m_initPosition;
		
		m_attachingBall = false;
		m_endShootMessageSent = false;
    }

    public void SetPosition(int position) {
		// Indices outside 0–4 are ignored and the player stays where it is.
		if(position >4 || position < 0){
			return;
		}
        m_rigidbody.transform.position = m_playerPositions[position];
    }

    /// <summary>
    /// The parameter named animation hides the component, which is why the component is reached
    /// through this.animation here.
    /// </summary>
    public void MoveToPosition(Vector3 targetPosition, string animation, float time) {

        this.animation.Play(GetAnimName(animation), PlayMode.StopAll);
        // The speed is the horizontal distance divided by the time; for example 6 units in 2
        // seconds gives 3 units per second, and UpdateTransition later drives the body at 1.4
        // times that, or 4.2.
        m_speed = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(targetPosition.x, targetPosition.z)) / time;
        m_endPosition = targetPosition;	
        m_endPosition.y = 0;

		// This force only gives a first push, because UpdateTransition overwrites the velocity on
		// every frame of the move.
		m_rigidbody.AddForce(m_rigidbody.transform.forward * m_speed, ForceMode.Acceleration);
        m_initPosition.y = 0;	

		m_state = PlayerState.Transition;
    }

    public void MoveToListOfPositions(Vector3[] positions, string animation, float time) {
        m_transitionPositions = positions;
        m_positionListIndex = 0;
        MoveToPosition(m_transitionPositions[m_positionListIndex], animation, time);
		// The state is set after MoveToPosition because that call sets it to Transition; the order
		// decides whether EndTransition faces the rack or the hoop.
		m_state = PlayerState.MultipleTransition;
    }
	
	void Update () {

		if(m_state == PlayerState.Transition){
			UpdateTransition();
		}else if(m_state == PlayerState.MultipleTransition){
			UpdateMultipleTransition();
		}else if(m_state == PlayerState.Shoot || m_state == PlayerState.EndShoot || m_state == PlayerState.Jump){
			UpdateShot();
		}else if(m_state == PlayerState.ShootPreparation){
			UpdateShootPreparation();
		}	
	}	
	


    /// <summary>
    /// m_jumpTime is reset to zero only in Init, in the visible branch of Shoot and after
    /// ShotFinished, so the 0.5, 0.7 and 1.1 second marks count from whichever of those happened
    /// last.
    /// </summary>
    void UpdateShot() {
        m_jumpTime += Time.deltaTime;

        if (m_state == PlayerState.Shoot){
            if (m_jumpTime > 0.5f) {
                m_state = PlayerState.EndShoot;
				m_animState = animation[GetAnimName("TiroFin")];
				m_animState.layer = 1;
				// If more than 0.7 s has already passed, for example after one long frame, the end
				// clip replaces the others at once; otherwise it blends to weight 0.9 over 0.7 s.
				if (m_jumpTime > 0.7f){
					animation.Play(GetAnimName("TiroFin"), PlayMode.StopSameLayer);
				}else{	
					animation.Blend(GetAnimName("TiroFin"), 0.9f, 0.7f);	
				}
            }	
        }else if(m_state == PlayerState.EndShoot || m_state == PlayerState.Jump){
			// The flag makes sure ShotFinished is sent only once per shot; Shoot clears it again
			// for the next one.
			if(!m_endShootMessageSent && m_jumpTime > 1.1){
				m_jumpTime = 0.0f;
                m_endShootMessageSent = true;
				m_game.ShotFinished();
			}
        }	
    }

    void UpdateMultipleTransition() {
        // The target is reloaded every frame because AddNewTransitionPoint advances the index once
        // the player reaches a point.
        m_endPosition = m_transitionPositions[m_positionListIndex];
        UpdateTransition();
    }

    void UpdateShootPreparation() {

		// m_attachingBall is set by Event("show"), so the ball is attached on the first frame in
		// ShootPreparation after that event.
		if(m_attachingBall){
			m_attachingBall = false;
			m_game.PickABallFinished();
			CustomLookAt(Court.GetHoopPosition());
			m_game.AttachBallToPlayer();
		}
    }

    void UpdateTransition() {
		CustomLookAt(m_endPosition);	
        rigidbody.velocity = transform.forward * m_speed * 1.4f;
			
		float dist = Vector2.Distance(new Vector2(m_rigidbody.transform.position.x, m_rigidbody.transform.position.z), new Vector2(m_endPosition.x, m_endPosition.z));
		// Within 0.3 units on the XZ plane, the player snaps to the target so that the next leg or
		// the idle pose starts from the exact point.
		if(dist < 0.3f){

			transform.position = m_endPosition;
			if(m_state ==  PlayerState.Transition) {
				EndTransition();
			}else {
				AddNewTransitionPoint();
			}
		}
		
    }
	
	void AddNewTransitionPoint(){		
		// With three points the index goes 0, 1, 2; after the third point it reaches 3, which
		// equals Length, and the walk ends.
		m_positionListIndex ++;
		if(m_positionListIndex >= m_transitionPositions.Length){
			EndTransition();
		}			
	}		
	

	public void PickTheBallProcess(GameObject targetBall) {
		CustomLookAt(Court.GetHoopPosition());
		animation.Stop();
	    animation.Play(GetAnimName("CogerPelota"));
       
		m_state = PlayerState.ShootPreparation;		
	}	
	
	
    /// <summary>
    /// Besides the two moving states, this is also reached from PlayEndAnimation, where it only
    /// blends to idle and stops the body, without notifying Game.
    /// </summary>
    void EndTransition() {
            
        m_animState = animation[GetAnimName("Iddle")];
        m_animState.layer = 1;
        // The blend to idle is slow (20 s) and on layer 1, so it eases over whatever clip is
        // playing instead of cutting it.
        animation.Blend(GetAnimName("Iddle"), 1.0f, 20.0f);

        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;

        if (m_state == PlayerState.Transition) {
			CustomLookAt(Court.GetHoopPosition());
            animation.Play(GetAnimName("Iddle"));   
			m_state = PlayerState.Iddle;
            m_game.EndTransition();
        } else if (m_state == PlayerState.MultipleTransition) {
			// After a walk through several points the player faces the current rack; after a
			// single move it faces the hoop.
			CustomLookAt(Court.GetRackPosition(m_game.GetCurrentRack()));
            animation.Play(GetAnimName("Iddle"));  
            m_state = PlayerState.Iddle;
            m_game.EndTransition();
        }
    }

	public void Shoot(bool visibleByCamera) {
        // Shoot is the initial state, which the visible branch then changes to Jump; Jump skips
        // the Tiro-to-TiroFin switch in UpdateShot and only waits for the 1.1 s mark.
        m_state = PlayerState.Shoot;
		
		if (visibleByCamera) {
            m_state = PlayerState.Jump;
            m_jumpTime = 0.0f;
            animation.Play(GetAnimName("Suspension"));
            m_animState = animation[GetAnimName("Suspension")];
        } else {
			m_animState = animation[GetAnimName("Tiro")];
            m_animState.layer = 1;
            animation.Play(GetAnimName("Tiro"), PlayMode.StopAll);
            // The shot clip starts 0.4 s in, and m_jumpTime is not reset on this branch.
            m_animState.time = 0.4f;
        }
				
		m_endShootMessageSent = false;
    }



    void Event(string newEvent) {

        if (newEvent == "xpecial") {
        } else if (newEvent == "show") {
           m_attachingBall = true;
        } 
    }
	
	public Vector3 GetPlayerShotPosition(int index){
		if(index >4 || index < 0){
			// The (-100, -100, -100) vector is returned for indices outside 0–4 instead of
			// querying Game.
			return new Vector3(-100, -100, -100);
		}
		
	    return m_game.GetPlayerShootPosition(index);
	}	
	
	
	/// <summary>
	/// Rotation is kept to yaw only, so the player stays upright whatever the height of the target.
	/// </summary>
	public void CustomLookAt(Vector3 target){
		gameObject.transform.LookAt(target);		
		Vector3 rotation = gameObject.transform.rotation.eulerAngles;
   		rotation.x = 0;		
   		rotation.z = 0;		
		gameObject.transform.rotation = Quaternion.Euler(rotation); 	
	}

    public PlayerState GetState() {
        return m_state;
    }

	public string GetAnimName(string anim){
		if(m_isTall){
			// For example "Iddle" becomes "IddleAlto" for a tall player; the matching clips were
			// registered in Init.
			anim = anim + "Alto";
		}
		return anim;
	}

    public bool GetIfIsPlayingAnimation() {
        return animation.isPlaying;
    }
	
	public void PlayIddleAnimation(){
		m_animState = animation[GetAnimName("Relax")];
        m_animState.layer = 1;
        animation.Play(GetAnimName("Relax"), PlayMode.StopAll);
	}
	
	
	public void PlayEndAnimation(){
		PlayIddleAnimation();
		EndTransition();
	}

    void OnDestroy() {
    }

    private const float m_resistanceDecrease = 2.0f;

    private float m_speed;
    private Rigidbody m_rigidbody;
    private Vector3 m_initPosition;
	
    private Vector3 m_endPosition;
    private AnimationState m_animState;
    private float m_jumpTime;
    private PlayerState m_state;
	private Game m_game;	
    private Vector3[] m_transitionPositions;
    private int m_positionListIndex;
    private Vector3[] m_playerPositions = new Vector3[5];
    private Vector3 m_startPosition;
	private bool m_attachingBall;
	
	private bool m_endShootMessageSent;	
	private string m_playerName;
	
	private bool m_isTall;
}
