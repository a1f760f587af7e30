/*
 * Drives a 2D auto-running hero through a CharacterController. Each Update reads jump input from
 * buttons and touches, smooths forward speed, and applies gravity and double jumps. It then turns
 * a buffered jump press into a jump, adds moving-platform motion and moves the controller. Jump
 * presses only stamp jump.lastButtonTime, so DoJump, DoDoubleJumpSpring and touch handling all
 * feed the one buffer that ApplyJumping consumes. SendMessage links the phases: ApplyJumping sends
 * DidJump, and landing detection sends DidLand or DidLandByDoubleJump, which play the landing sound
 * and the run clip. The resulting velocity is published to the shared manager, where one-way
 * platforms read it.
 */
using UnityEngine;

// Require a character controller to be attached to the same game object
[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("COOLDUDE/Platformer")]
public class HeroMovement : MonoBehaviour 
{
	/// <summary>
	/// Set by DoDoubleJumpSpring and cleared by the next CalculateJumpVerticalSpeed call, which
	/// then uses the larger factor 3 instead of 2.
	/// </summary>
	private bool doingSpringJump = false;
	
	public tk2dAnimatedSprite mSprite;
	public tk2dAnimatedSprite mDoubleJumpFX_Sprite;
	public HeroControl mControl;

	private bool jumpButton = false;

	/// <summary>
	/// Time and screen position where the latest touch began; Update compares later positions of
	/// that touch against them to detect a held, still touch.
	/// </summary>
	private float TouchBeganTime = 0f;
	private Vector2 TouchPosition = Vector2.zero;
	/// <summary>
	/// Allows one touch-driven jump; it is cleared after a held-touch jump and set again only while
	/// no finger is on the screen.
	/// </summary>
	private bool canNextJump = false;
	
	public PlatformerControllerMovement movement = new PlatformerControllerMovement();
	public PlatformerControllerJumping jump = new PlatformerControllerJumping();
	
	public Transform spawnPoint;

	private CharacterController controller;
	/// <summary>
	/// When true, Update skips controller.Move, but moving-platform displacement is still added to
	/// the position.
	/// </summary>
	private bool Frozen;
	
	public bool inQuicksand = false;
	
	/// <summary>
	/// Update clears this before moving and OnControllerColliderHit sets it during Move, so it only
	/// holds a platform touched in the latest Move.
	/// </summary>
	private Transform activePlatform;
	/// <summary>
	/// Hero position in the platform's local space and in world space after the last Move; next
	/// frame the local point is transformed again, and the difference is the platform's own
	/// displacement.
	/// </summary>
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	/// <summary>
	/// Platform displacement per second, copied into movement.inAirVelocity on take-off so a jump
	/// keeps the platform's momentum.
	/// </summary>
	private Vector3 lastPlatformVelocity;
	
	public bool canControl = true;
	
	#region Start
	void Awake ()
	{
		mTrans = transform;
		
		movement.direction = transform.TransformDirection(Vector3.forward);
		
		controller = (CharacterController) GetComponent(typeof(CharacterController));

		// Spawn copies spawnPoint's position, so spawnPoint must be assigned before Awake runs.
		Spawn();
		
		inQuicksand = false;
		
		// Lifetime double-jump count, starting from the stored PlayerPrefs value or 0 when none
		// exists.
		doubleJump_Counter = PlayerPrefs.GetInt("doubleJump_Counter",0);
		
		JalleTix_Manager.Instance.AntiJumpResumeActive = false;
		// The run loop stays stopped for the first 2 seconds; Update only starts it after this
		// flag is set.
		Invoke("SetDidInitSNDRUN",2f);
	}
	
	private void SetDidInitSNDRUN()
	{
		DidInitSNDRUN = true;	
	}
	#endregion
	
	#region SNDS
	public AudioSource snd_Jump;
	
	public AudioClip[] snds_Jumps;
	
	
	public AudioSource snd_Run;
	private bool DidInitSNDRUN = false;
	public AudioSource snd_Land;
	public AudioSource snd_DoubleJump;
	
	private Vector3 iniLocalPosDoubleJumpFX;
	#endregion
	
	#region Update
	private Transform mTrans;
	public int doubleJump_Counter = 0;
	/// <summary>
	/// Index into snds_Jumps, advanced after each jump sound and wrapped to 0 past the last clip,
	/// so the clips play in turn.
	/// </summary>
	private int currentSoundJump = 0;
	
	void Spawn()
	{
		movement.verticalSpeed = 0.0f;
		movement.speed = 0;
		transform.position = spawnPoint.position;
	}
	
	void OnDeath()
	{
		Spawn();
	} 
	/// <summary>
	/// Input is fixed at full forward (iH = 1) because the hero runs on its own. Losing control
	/// sets it to 0, which clears isMoving and lets grounded speed lerp down to 0. Direction only
	/// changes while moving, so a stopped hero keeps its last facing.
	/// </summary>
	private void UpdateSmoothedMovementDirection ()
	{
		float iH = 1;
		if(!canControl){
			iH = 0;	
		}
		
		movement.isMoving = Mathf.Abs (iH) > 0.1f;
		
		if (movement.isMoving)
		{
			movement.direction = new Vector3 (iH, 0, 0);
		}

			
			// Smooth the speed based on the current target direction
		if (controller.isGrounded) {
			
			// Speed only changes on the ground, so horizontal speed is held while airborne.
			// Mathf.Lerp clamps its factor to 1, so with speedSmoothing 60 any frame of 1/60 s or
			// longer jumps straight to the target; at 120 fps the factor is 0.5 and half the gap
			// closes per frame.
			float curSmooth = movement.speedSmoothing * Time.deltaTime;

			float targetSpeed = Mathf.Min(Mathf.Abs(iH), 1.0f);
			
			// Target speed is the product of all multipliers: with defaults 1 × 1 × 1 × 1 = 1
			// unit/s.
			targetSpeed *= movement.runSpeed;
			targetSpeed *= movement.walkSpeed;
			targetSpeed *= movement.bonusSpeed;
			
			movement.speed = Mathf.Lerp (movement.speed, targetSpeed, curSmooth);
	
			movement.hangTime = 0;
		}
	}
	
	#region FixedUpdate
	void FixedUpdate ()
	{
		// Pins z to 0 every physics step, so collisions or platform motion cannot push the hero
		// off the 2D plane.
		Vector3 tP = mTrans.position;
		tP.z = 0;
		mTrans.position = tP;
	}
	#endregion
	
	/// <summary>
	/// World y at the start of the last normal jump or at the last landing; the double-jump bonus
	/// in CalculateJumpVerticalSpeed is measured from it.
	/// </summary>
	private float JumpPosY = 0f;
	/// <summary>
	/// Largest screen-space drift, in pixels, that a held touch may have and still count as a jump
	/// in Update.
	/// </summary>
	public float JumpDeltaPositionTest = 3.0f;
	/// <summary>
	/// Fires a jump when grounded and the press came within jump.timeout (0.25 s) of now, so a
	/// press just before landing is buffered: pressed at t = 1.00 and grounded at t = 1.20 still
	/// jumps. Update calls this after ApplyGravity, so the grounded gravity reset cannot overwrite
	/// the take-off speed in the same frame.
	/// </summary>
	private void ApplyJumping ()
	{
		if (controller.isGrounded && jump.enabled && Time.time < jump.lastButtonTime + jump.timeout )
		{
			movement.verticalSpeed = CalculateJumpVerticalSpeed (false);
			movement.inAirVelocity = lastPlatformVelocity;
		
			if(JalleTix_Manager.Instance.SndFXEnabled){
				snd_Jump.clip = snds_Jumps[currentSoundJump];
				snd_Jump.Play();
				currentSoundJump++;
				if(currentSoundJump > snds_Jumps.Length-1){
					currentSoundJump = 0;	
				}
			}
			// DidJump, reached through SendMessage, sets jump.jumping and empties lastButtonTime,
			// so this buffered press cannot fire twice.
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// Zeroes vertical speed so the hero stops rising; gravity takes over from the next
	/// ApplyGravity call.
	/// </summary>
	public void CancelJump()
	{
		movement.verticalSpeed = 0.0f;
	}
	
	#region DoDoubleJumpSpring
	/// <summary>
	/// Fills the same press buffer as DoJump but skips its time-scale, control and spring checks,
	/// and flags doingSpringJump so the jump uses the stronger spring factor. The jump still waits
	/// for ApplyJumping, so it needs the hero grounded and jump.enabled. The spring animation is
	/// found through the FSM's ColliderSpring variable and is skipped when that object or its
	/// sprite is missing.
	/// </summary>
	public void DoDoubleJumpSpring()
	{
		jump.lastButtonTime = Time.time; 
		jumpButton = true;
		
		doingSpringJump = true;
		
		GameObject tmpColliderSpring = mControl.mFSM.FsmVariables.GetFsmGameObject("ColliderSpring").Value;
		if(tmpColliderSpring){	
			tk2dAnimatedSprite tmpSpriteSpring = tmpColliderSpring.GetComponentInChildren<tk2dAnimatedSprite>();
			if(tmpSpriteSpring){
				tmpSpriteSpring.Play("SpringAnimation");	
			}
		}
		
		if(JalleTix_Manager.Instance.SndFXEnabled){
			audio.PlayOneShot(sndSpring);
		}
	}
	public AudioClip sndSpring;
	#endregion
	
	#region DoJump
	/// <summary>
	/// Only records the press time; ApplyJumping decides whether it becomes a jump. Presses are
	/// ignored whenever Time.timeScale is not exactly 1, without control, or while
	/// mControl.InSpring is set.
	/// </summary>
	public void DoJump()
	{
		if(Time.timeScale == 1f 
			&& canControl
			&& !mControl.InSpring
			){
			jump.lastButtonTime = Time.time; 
			jumpButton = true;
		}
	}
	#endregion
	
	public void DoUpQuickSand()
	{
		mControl.QuickSandGoUp();

	}
	
	/// <summary>
	/// Handles apex detection, double-jump eligibility and double-jump input, then gravity. It
	/// reads input directly, using the Jump button on desktop players and the macOS editor and the
	/// primary mouse button elsewhere, instead of going through DoJump.
	/// </summary>
	private void ApplyGravity ()
	{
		if(!canControl){
			jumpButton = false;
		}
		
		// The apex is the first frame of a jump whose vertical speed is no longer positive;
		// reachedApex keeps DidJumpReachApex from being sent more than once per jump.
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0)
		{
			jump.reachedApex = true;
			
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		bool mouseUp = false;
		if(Application.platform == RuntimePlatform.WindowsPlayer || 
				Application.platform == RuntimePlatform.OSXPlayer || 
				Application.platform == RuntimePlatform.OSXEditor){
			mouseUp = Input.GetButtonUp("Jump");	
		}else{
			mouseUp = Input.GetMouseButtonUp(0);	
		}
		
		
		// With mouseUp forced true, any controllable jumping hero that has not yet double-jumped
		// becomes eligible at once, without releasing the button first.
		mouseUp = true;//hack for better control double jumping
		//si estoy saltando y suelto el control manual de salto puedo hacer doble salto
		if(IsJumping() && mouseUp && !jump.doubleJumping && canControl
			|| !controller.isGrounded 
			&& !IsJumping () 
			&& !IsDoubleJumping () 
			&& movement.verticalSpeed < -12.0
			){
			jump.canDoubleJump = true;
		}
		
		bool mouseDown = false;
		if(Application.platform == RuntimePlatform.WindowsPlayer || 
				Application.platform == RuntimePlatform.OSXPlayer || 
				Application.platform == RuntimePlatform.OSXEditor){
			mouseDown = Input.GetButtonDown("Jump");	
		}else{
			mouseDown = Input.GetMouseButtonDown(0);	
		}
		
		// A double jump needs eligibility, a fresh press this frame, no ceiling contact in the
		// last Move, and the manager's AntiJumpResumeActive flag cleared.
		if (jump.canDoubleJump && mouseDown && !IsTouchingCeiling() && !JalleTix_Manager.Instance.AntiJumpResumeActive) {
			
				if(mControl.numOfCurrentStones > 0){
					// The double-jump clip uses the stone or no-stone variant, and its completion
					// delegate switches back to the matching jump loop.
					mSprite.animationCompleteDelegate = AnimationCompleteDelegate_DoubleJump;
					mSprite.Play("DoubleJumpStone");
				}else{
					mSprite.animationCompleteDelegate = AnimationCompleteDelegate_DoubleJump;
					mSprite.Play("DoubleJumpNoStone");
				}
				// The effect sprite is shown here and hidden again by
				// AnimationCompleteDelegate_DoubleJumpFX when its clip ends.
				mDoubleJumpFX_Sprite.renderer.enabled = true;
				mDoubleJumpFX_Sprite.animationCompleteDelegate = AnimationCompleteDelegate_DoubleJumpFX;
				mDoubleJumpFX_Sprite.Play("DoubleJumpFX");
			
		
			jump.doubleJumping = true;
			
				// Replaces the current vertical speed instead of adding to it, so a double jump
				// made while falling still starts from the full computed upward speed.
				movement.verticalSpeed = CalculateJumpVerticalSpeed (true);
			
			jump.canDoubleJump = false;
			
			if(JalleTix_Manager.Instance.SndFXEnabled){
				snd_DoubleJump.Play();
			}
			JalleTix_Manager.Instance.Statistics_DoubleJumpAllTimeCount++;
		} 
		
		if (controller.isGrounded)
		{
			// On the ground, a small downward speed (25 × 1/60 ≈ 0.42 units/s at defaults and 60
			// fps) keeps the controller pressed to the floor, so isGrounded stays true.
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
			
			jump.canDoubleJump = false;
		}
		else
		{
			movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		}
		
		// Caps descent at maxFallSpeed (100 units/s), however long the fall lasts.
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
		
		jumpButton = false;
	}
	#endregion
	
	#region AnimationCompleteDelegate_DoubleJump
	/// <summary>
	/// Runs when the double-jump clip ends; it refreshes the stone count from the FSM's
	/// CurrentStones variable, so the jump loop it picks matches the FSM's current count.
	/// </summary>
	public void AnimationCompleteDelegate_DoubleJump(tk2dAnimatedSprite sprite, int clipId)
	{
		mControl.numOfCurrentStones = mControl.mFSM.FsmVariables.GetFsmInt("CurrentStones").Value;
		
		if(mControl.numOfCurrentStones > 0){
			mSprite.Play("JumpStone");
		}else{
			mSprite.Play("JumpNoStone");
		}
	}
	#endregion
	
	#region AnimationCompleteDelegate_DoubleJumpFX
	public void AnimationCompleteDelegate_DoubleJumpFX(tk2dAnimatedSprite sprite, int clipId)
	{
		sprite.renderer.enabled = false;
	}
	#endregion
	
	
	/// <summary>
	/// Returns take-off speed as √(k·h·g): k is 2 normally (the speed that rises h against gravity
	/// g), 3 for springs and 3.1 with the long-jump bonus active. Normal jumps (isDoubleJump false) use
	/// jump.height and record JumpPosY. Double jumps use doubleJumpHeight plus jump.height minus
	/// the height already gained above JumpPosY, clamped to 0..2.7, so an earlier double jump goes
	/// higher. Defaults: a normal jump gives √(2·1·25) ≈ 7.07; a double jump 0.4 above take-off
	/// gives 2.1 + 0.6 = 2.7 and √135 ≈ 11.62.
	/// </summary>
	private float CalculateJumpVerticalSpeed ( bool isDoubleJump)
	{
		float jumpHeightTemp = 0.0f;
		if(isDoubleJump){
			float dPosAbs = Mathf.Abs(mTrans.position.y - JumpPosY);
			float dH = 0f;
			if(mTrans.position.y > JumpPosY){
				dH = jump.height - dPosAbs;	
			}else{
				dH = 0f;
			}
			if(dH > 2.7f){
				dH = 2.7f;	
			}
			if(dH < 0){
				dH = 0f;	
			}
			
			jumpHeightTemp = jump.doubleJumpHeight + dH;	
			
			// Counts every double jump; the achievement is granted once the count reaches 500, and
			// the check is skipped entirely when it is already owned.
			doubleJump_Counter ++;
			if(!JalleTix_SocialSystem.Instance.HasAchievement(JalleTix_SocialSystem.Instance.ACHIEVEMENTS_HigherAndHigher)){
					if(doubleJump_Counter >= 500) 
					JalleTix_Manager.Instance.WinAchievement(
						JalleTix_SocialSystem.Instance.ACHIEVEMENTS_HigherAndHigher,
						JalleTix_Manager.Instance.Localization.GetText("TrophyTitle12"));	
			}
		}else{
			jumpHeightTemp = jump.height;
			JumpPosY =  mTrans.position.y;
		}
		
		if(doingSpringJump){
			doingSpringJump = false;
			return Mathf.Sqrt(3 * jumpHeightTemp * movement.gravity);
		}else{
			if(mControl.bp_LongJump.mState == BonusPower.cState.Active)
				return Mathf.Sqrt(3.1f * jumpHeightTemp * movement.gravity);
			else
				return Mathf.Sqrt(2 * jumpHeightTemp * movement.gravity);
		}
	}
	
	#region DidJump
	/// <summary>
	/// Receives the DidJump message from ApplyJumping. Setting lastButtonTime to -10 empties the
	/// jump buffer, and lastTime and lastStartHeight record the take-off.
	/// </summary>
	void DidJump ()
	{
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
		if(canControl){
			if(mControl.numOfCurrentStones > 0){
				mSprite.Play("JumpStone");
			}else{
				mSprite.Play("JumpNoStone");
			}
		}
	}
	#endregion
	
	void DidJumpReachApex ()
	{
	}
	
	private void UpdateEffects()
	{
	}
	
	#region Update
	/// <summary>
	/// Order matters: input, horizontal speed, gravity and double jump, buffered jump, platform
	/// carry, controller.Move, then landing detection. The steps before Move see isGrounded from
	/// the previous frame's Move.
	/// </summary>
	void Update ()
	{
		if(!canControl || JalleTix_Manager.Instance.ShowPauseMenu){
			snd_Run.Stop();
		}
		// Otherwise the block below starts the run loop whenever the 2-second delay has passed, the
		// hero is in no jump and sound effects are on, and stops it otherwise.
		else if(DidInitSNDRUN){
			if(!IsJumping() && !IsDoubleJumping()){
				if(!snd_Run.isPlaying && JalleTix_Manager.Instance.SndFXEnabled){
					snd_Run.Play();
				}
			}else{
				snd_Run.Stop();	
			}
		}else{
			snd_Run.Stop();	
		}
		
		if (Input.GetButtonDown("Jump"))
		{
			DoJump();
		}
		
		// A touch held still, within JumpDeltaPositionTest pixels of where it began, for more than
		// 0.05 s jumps once and clears canNextJump. A touch that ends while canNextJump is still
		// set jumps on release. canNextJump is set again only after all fingers lift.
		if (Input.touchCount > 0 )
        {
			if(Input.GetTouch(0).phase == TouchPhase.Began ){
				TouchBeganTime = Time.time;
				TouchPosition = Input.GetTouch(0).position;
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended && canNextJump){
				DoJump();	
			}
			if(Time.time > (TouchBeganTime + 0.05f) ){
				if(Vector2.Distance(TouchPosition,Input.GetTouch(0).position) < JumpDeltaPositionTest && canNextJump){
					DoJump();
					canNextJump = false;
				}	
			}
        }else{
			canNextJump = true;
		}
		
		UpdateSmoothedMovementDirection();
		ApplyGravity ();
		ApplyJumping ();
		
		// Apply movement from moving platform
		if (activePlatform != null)
		{
			// The platform's displacement since the last frame is added to the position directly,
			// outside controller.Move, so riding needs no collision response.
			Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			Vector3 moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		}
		else
		{
			lastPlatformVelocity = Vector3.zero;
		}
		
		// Cleared before Move; OnControllerColliderHit sets it again during Move if the hero lands
		// on a platform top.
		activePlatform = null;
		
		// Save lastPosition for velocity calculation.
		Vector3 lastPosition = mTrans.position;
		
		// Calculate actual motion
		Vector3 currentMovementOffset = movement.direction * movement.speed + new Vector3 (0, movement.verticalSpeed, 0) + movement.inAirVelocity;
		
		// The offset is per-second speed times frame time: at speed 1 and vertical speed 7.07, a
		// 1/60 s frame moves about (0.017, 0.118).
		currentMovementOffset *= Time.deltaTime;

		// Move the controller
		if(!Frozen){
			movement.collisionFlags = controller.Move (currentMovementOffset);
		}
		
		// Calculate the velocity based on the current and previous position.  
	    	// This means our velocity will only be the amount the character actually moved as a result of collisions.
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
		
		// One-way platforms read this velocity; rising at 5 units/s or more makes them
		// pass-through.
		JalleTix_Manager.Instance.PlayerVelocity = movement.velocity;
		// Moving platform support
		if (activePlatform != null)
		{
			// Stored only when this Move touched a platform; otherwise the next frame skips the
			// carry step.
			activeGlobalPlatformPoint = mTrans.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}
		
		
		if (movement.direction.sqrMagnitude > 0.01)
		{
			// LookRotation of (1, 0, 0) turns the hero toward +x; with the factor 20 × frame time,
			// the turn completes over a few frames.
			transform.rotation = Quaternion.Slerp (
				transform.rotation, 
				Quaternion.LookRotation(movement.direction), 
				Time.deltaTime * movement.rotationSmoothing
			);
		}
		
		// A double-jump landing clears all flags first, so the jumping block below is skipped and
		// only one landing message is sent per touchdown.
		if (controller.isGrounded)
		{
			movement.inAirVelocity = Vector3.zero;
			
			if(jump.doubleJumping){
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				
				// Landing
				SendMessage("DidLandByDoubleJump", SendMessageOptions.DontRequireReceiver);
			}
			if (jump.jumping)
			{
				jump.jumping = false;
				jump.doubleJumping = false;
				jump.canDoubleJump = false;
				
				// Landing
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
				
				// After a normal landing the facing direction is re-derived from horizontal
				// motion; it is left alone when that motion is nearly zero (squared length ≤
				// 0.01), where normalising would be unstable.
				Vector3 v = movement.direction * movement.speed + movement.inAirVelocity;
				
				if (v.sqrMagnitude > 0.01)
					movement.direction = v.normalized;
			}
		}
		
		UpdateEffects();
	}
	#endregion
	
	#region DidLandByDoubleJump
	/// <summary>
	/// Like DidLand, it resets JumpPosY to the ground height, so the next double-jump bonus is
	/// measured from here.
	/// </summary>
	public void DidLandByDoubleJump()
	{
		if(JalleTix_Manager.Instance.SndFXEnabled){
			snd_Land.Play();
		}
		
		if(canControl){
			if(mControl.numOfCurrentStones > 0){
				mSprite.Play("RunStone");
			}else{
				mSprite.Play("RunNoStone");
			}
		}
		JumpPosY =  mTrans.position.y;
	}
	#endregion
	
	#region UpdateAnimWhenGetStone
	/// <summary>
	/// Re-reads the stone count from the FSM and swaps the current jump or run clip to the stone or
	/// no-stone variant.
	/// </summary>
	public void UpdateAnimWhenGetStone()
	{
		mControl.numOfCurrentStones = mControl.mFSM.FsmVariables.GetFsmInt("CurrentStones").Value;
		Debug.Log("mControl.numOfCurrentStones: "+mControl.numOfCurrentStones);
		
		if(IsJumping() || IsDoubleJumping()){
			if(mControl.numOfCurrentStones > 0){
				mSprite.Play("JumpStone");	
				Debug.Log("Entra: mSprite.Play(JumpStone);");
			}else{
				mSprite.Play("JumpNoStone");	
				Debug.Log("Entra: mSprite.Play(JumpNoStone);");
			}
		}else{
			if(mControl.numOfCurrentStones > 0){
				mSprite.Play("RunStone");
				Debug.Log("Entra: mSprite.Play(RunStone);");
			}else{
				mSprite.Play("RunNoStone");	
				Debug.Log("Entra: mSprite.Play(RunNoStone);");
			}
		}
	}
	#endregion
	
	#region DidLand
	public void DidLand ()
	{
		if(JalleTix_Manager.Instance.SndFXEnabled){
			snd_Land.Play();
		}
		
		if(canControl){
			if(mControl.numOfCurrentStones > 0){
				mSprite.Play("RunStone");
			}else{
				mSprite.Play("RunNoStone");
			}
		}
		JumpPosY =  mTrans.position.y;
	}
	#endregion
	
	#region UpdateAnimsState
	/// <summary>
	/// Refreshes stones through mControl.CheckStones, then plays the matching run clip whatever the
	/// current jump state.
	/// </summary>
	public void UpdateAnimsState()
	{
		mControl.CheckStones();
		if(mControl.numOfCurrentStones > 0){
			mSprite.Play("RunStone");	
		}else{
			mSprite.Play("RunNoStone");	
		}
	}
	#endregion
	
	#region  OnControllerColliderHit
	
	/// <summary>
	/// Called during controller.Move. Upward contacts are ignored, and only a hit while moving
	/// almost straight down (y &lt; -0.9) onto a nearly flat top (normal y &gt; 0.9) makes that
	/// collider the active platform.
	/// </summary>
	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		if (hit.moveDirection.y > 0.01)
		{
			return;
		}
		
		if (hit.moveDirection.y < -0.9) 
		{
			if (hit.normal.y > 0.9) 
			{
				activePlatform = hit.collider.transform;
			}
		}
	}
	#endregion
	
	#region GetSpeed
	float GetSpeed ()
	{
		return movement.speed;
	}
	#endregion
	
	#region GetVelocity
	Vector3 GetVelocity()
	{
		return movement.velocity;
	}
	#endregion
	
	#region IsMoving
	bool IsMoving ()
	{ return movement.isMoving; }
	#endregion
	
	#region IsJumping
	bool IsJumping ()
	{ return jump.jumping; }
	#endregion
	
	#region IsDoubleJumping
	bool IsDoubleJumping ()
	{ return jump.doubleJumping; }
	#endregion
	
	#region canDoubleJump
	bool canDoubleJump ()
	{ return jump.canDoubleJump; }
	#endregion
	
	#region IsTouchingCeiling
	/// <summary>
	/// Uses the flags from the latest controller.Move; ApplyGravity reads this to block double
	/// jumps while the head touches a ceiling.
	/// </summary>
	bool IsTouchingCeiling ()
	{ return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0; }
	#endregion
	
	#region GetDirection
	Vector3 GetDirection ()
	{ return movement.direction; }
	
	
	#endregion
	
	#region GetHangTime
	float GetHangTime ()
	{ return movement.hangTime; }
	#endregion
	
	#region Reset
	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset, which tags the object
	/// as Player.
	/// </summary>
	void Reset ()
	{
		gameObject.tag = "Player";
	}
	#endregion
	
	#region
	void SetControllable(bool controllable)
	{ canControl = controllable; }
	#endregion
	
	#region
	/// <summary>
	/// While jump.enabled is false, ApplyJumping starts no ground or spring jumps; double jumps in
	/// ApplyGravity do not check it.
	/// </summary>
	public void DeactivateJump()
	{
		jump.enabled = false;
	}
	
	public void AactivateJump()
	{
		jump.enabled = true;
	}
	
	/// <summary>
	/// Clearing canControl brings grounded speed to 0, blocks DoJump and stops the run sound;
	/// gravity and Move still apply.
	/// </summary>
	public void UnableMove()
	{
		canControl = false;
	}
	#endregion
	#region
	public void EnableMove()
	{
		canControl = true;
	}
	#endregion
	#region
	public void FreezeMove()
	{
		Frozen = true;
	}
	#endregion
	#region
	public void UnfreezeMove()
	{
		Frozen = false;
	}
	#endregion
}
	
	
	#region PlatformerControllerMovement
	
/// <summary>
/// Movement settings plus the state HeroMovement writes each frame.
/// </summary>
public class PlatformerControllerMovement{
	// The speed when walking
	public float walkSpeed = 1;
	public float runSpeed = 1;
	
	public float inAirControlAcceleration = 3.0f;
	
	// the gravity for the character
	public float gravity = 25.0f;
	//1/10 de seg
	public float speedSmoothing = 60.0f;
	// por  280 grados por seg.
	public float rotationSmoothing = 20.0f;
	
	
	// The current move direction in x-z
	[System.NonSerialized]
	public Vector3 direction = Vector3.zero;
	// The current vertical speed
	[System.NonSerialized]
	public float verticalSpeed = 0.0f;
	// The current x-z move speed
	[System.NonSerialized]
	public float speed = 0.0f;
	// The last collision flags returned from controller.Move
	[System.NonSerialized]
	public CollisionFlags collisionFlags;
	
	// We will keep track of the character's current velocity,
	[System.NonSerialized]
	public Vector3 velocity = Vector3.zero;
	
	[System.NonSerialized]
	public float hangTime = 0f;
	
	[System.NonSerialized]
	public float maxFallSpeed = 100;
	
	[System.NonSerialized]
	// Is the user pressing any keys?
	public bool isMoving = false;
	
	/// <summary>
	/// Extra world velocity added to every move: set from the platform velocity at take-off and
	/// zeroed on landing.
	/// </summary>
	public Vector3 inAirVelocity = Vector3.zero;
	
	[System.NonSerialized]
	public bool isControllable = true;
	
	/// <summary>
	/// Multiplier on grounded target speed, alongside runSpeed and walkSpeed.
	/// </summary>
	[System.NonSerialized]
	public float bonusSpeed = 1;
	
	/// <summary>
	/// Restores runSpeed 1.5 and walkSpeed 1, so grounded target speed becomes 1.5 × bonusSpeed.
	/// </summary>
	public void ResetSpeed(){
		runSpeed = 1.5f;
		walkSpeed = 1f;
	}
}
#endregion

#region PlatformerControllerJumping
/// <summary>
/// Jump settings and per-jump state; heights are in world units and become speeds in
/// HeroMovement.CalculateJumpVerticalSpeed.
/// </summary>
[System.Serializable]
public class PlatformerControllerJumping {
	// Can the character jump?
	public bool enabled = true;
	
	// How high do we jump from normal jump
	public float height = 1.0f;
	
	// How high do we jump with springs
	public float extraHeight = 4.1f;
	
	/// <summary>
	/// Base height of a double jump before the bonus from jump.height is added.
	/// </summary>
	public float doubleJumpHeight = 2.1f;
	
	// the time after we are in the air to requesition to jump again
	[System.NonSerialized]
	public float repeatTime = 0.01f;
	/// <summary>
	/// Window in seconds in which a recorded press still triggers a ground jump.
	/// </summary>
	[System.NonSerialized]
	public float timeout = 0.25f;
		
	// Are we jumping? (Initiated with jump button and not grounded yet)
	[System.NonSerialized]
	public bool jumping = false;
	/// <summary>
	/// Set when a double jump starts and cleared on landing; while set, no further double jump is
	/// allowed in the same flight.
	/// </summary>
	[System.NonSerialized]
	public bool doubleJumping = false;
	/// <summary>
	/// Recomputed in ApplyGravity and cleared when a double jump is used or the hero is grounded.
	/// </summary>
	[System.NonSerialized]
	public bool canDoubleJump = false;
	[System.NonSerialized]
	public bool reachedApex = false;
	/// <summary>
	/// -10 marks no pending press, because Time.time never comes within timeout of it.
	/// </summary>
	[System.NonSerialized]
	public float lastButtonTime = -10f;
	[System.NonSerialized]
	public float lastTime = -1f;
	
	// the height we jumped from (Used to determine for how long to apply extra jump power after jumping.)
	[System.NonSerialized]
	public float lastStartHeight = 0.0f;
}
#endregion
