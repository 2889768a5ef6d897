using UnityEngine;

public class Control_player : MonoBehaviour {

	//Sounds variables
	private AudioSource aS;
	public AudioClip[] saut;
	public AudioClip[] atteri;

	//VirtualGamepad variable
	private VirtualGamepad leftPad; 
	private VirtualGamepad rightPad;

	//LayerMask variable
	public LayerMask groundMask;

	//will be in this space if the player does not touch to the ground
	private bool global = true;

	//if the player touch to the ground but the speed y is equal to 0 (so if he's going up)
	private bool canBeInLocalSpace = true;

	//Determines thresholds for the left virtual pad 
	public float thresholdLeftPad = 0.15f;
	public float thresholdJump = 0.2f;

	private bool speakWithPads = true;

	//the rigidbody of the player 
	private Rigidbody2D rB;
	//the spriteRenderer of the player, to flip them
	private SpriteRenderer sR;
	private float currentGravity;

	//multiplier for move the player without slow it
	public float multiMove = 0.5f;

	//Brake parameters
	public float freinX = 1.2f;
	public float freinXGlobal = 1.2f;
	public float minVelXGlobal = 5f;

	//Max speed of the player
	public float maxVel = 20f;

	//the speed when it's jump
	public float speedJump = 15f;
		
	//determines if the player is moving
	private bool padMove;
	private bool isMoving;
	private bool jump;
	private bool beginJump;

	//determines the direction of the player
	private bool right;

	//Gravity value
	public float gravityAmount = 0.2f;
	public float localGravityAmount = 1f;

	//the velocity to full gravity
	public float thresholdFullGravity = 5f;

	//radius when we raycast 
	public float radiusRayCast = 1f;

	//Animations variables
	private bool mustReception; //determines if the reception animation is end
	public bool dontJump;

	//the animator of the player
	private Animator anim;

	//ParticleSystem when the player touch the ground 
	public ParticleSystem par;
	public int nbrePar = 2; //number of particles who'll be emitted

	//Extra variables
	private Vector2 deplacementAddedFromExternalForces = Vector2.zero;
	public bool isSpeakingWithPad{
		get{
			return speakWithPads;
		}
	}

	public void DontSpeakWithPads(){
		speakWithPads = false;
	}

	public void SpeakWithPads(){
		speakWithPads = true;
	}

	// Use this for initialization
	void Start () {
		//Get components
		aS = GetComponent<AudioSource>();
		anim = GetComponent<Animator> ();
		rB = GetComponent<Rigidbody2D>();
		sR = GetComponent<SpriteRenderer>();

		//Get the virtual gamepads
		leftPad = GameObject.Find ("padGauche").GetComponent<VirtualGamepad>();
		// Both pads are found by name at start and must exist in the scene then.
		rightPad = GameObject.Find ("padDroite").GetComponent<VirtualGamepad>();
	}

	// Update is called once per frame
	void Update () {
		// Ground detection runs every rendered frame, and the shared flag is copied only after it,
		// so other code sees this frame's global/local state.
		GetNormal();

		StaticsVariables.global = global;
	}

	/// <summary>
	/// Runs once per physics step: gravity first, then pad input, brake and jump, and external
	/// displacement last, so that displacement is added after all velocity changes of the step.
	/// </summary>
	void FixedUpdate(){
		SetGravity ();
		FlipSprite ();

		//if the player speak with the pads
		if (speakWithPads) {

			//Left pad
			float leftPX = leftPad.GetVectorMoveNormalized ().x;
			float leftPY = leftPad.GetVectorMoveNormalized ().y;

			if ((Mathf.Abs (leftPX) < thresholdLeftPad && Mathf.Abs (leftPY) < thresholdLeftPad)
				|| !(leftPad.IsMoving ())) {
				padMove = false;
				StaticsVariables.isMoving = false;
			} else {
				padMove = true;
			}

			//check if the player is moving and can move, if so mve him
			if (padMove && StaticsVariables.canMove) {
				Move ();
			} else {
				isMoving = false;
			}
		} else {
			padMove = false;
			isMoving = false;
		}

		SetAnims ();
		Drag ();

		//else the player velocity is only changed like global gravity
		if (global) {
			jump = false;
			canBeInLocalSpace = true;
			// Detaches from any parent while airborne, so he no longer follows a moving platform.
			transform.parent = null;
		}

		if (dontJump) {
			rightPad.gameObject.SetActive (false);
		} else {
			rightPad.gameObject.SetActive (true);
		}

		//if he wwants to jump, is local
		if (speakWithPads && !dontJump) {

			if (global) {
				beginJump = false;
			}

			//When the rightPad is free
			if (!jump && !global && StaticsVariables.canJump) {
			
				// A jump is armed while the right pad is held and fires on the step it is
				// released, and only if its last vector passes thresholdJump on either axis.
				if(rightPad.IsMoving()){
					beginJump = true;
				}

				//And jump on press
				if (beginJump && !rightPad.IsMoving()) {
					if (Mathf.Abs (rightPad.GetVectorMove ().y) > thresholdJump || Mathf.Abs (rightPad.GetVectorMove ().x) > thresholdJump) {
						Jump ();
					}

					beginJump = false;
				}
			}

			//Reinitialize variable
			if (!StaticsVariables.canJump && beginJump) {
				beginJump = false;
			}
		}

		SetExternalForces ();
	}
		
	/**
	*	Explication of the physics calculation
	*
	*	0 - Define base variables
	*	1 - Get the normal of the platform who the player touch
	*	2 - Set the gravity and the velocity of the player if he's local or not
	*	3 - If the player wants to move and his not local, he'll be move in the local space with X axis
	**/
	#region Internal method

	/**
	*	Get normal of the platform
	*
	*	Cast circles of growing radius around the player.
	*	If a solid ground collider is hit, the player is aligned with its normal and becomes local,
	*	the radius grows by 0.1 up to radiusRayCast
	**/
	void GetNormal(){
		
		float auxRadiusRayCast = 0.1f;

		bool canStopCast = false;
		bool wasFalse = true;
		RaycastHit2D[] rayHit;

		// The radius starts at 0.1 and grows by 0.1 until a hit or until it passes radiusRayCast,
		// so with a radius of 1 this is about eleven casts per frame when no ground is near.
		while (!canStopCast) {

			// A zero-distance cast with Vector2.zero works as an overlap test at the player's
			// position. Trigger colliders are skipped and the first solid hit wins.
			rayHit = Physics2D.CircleCastAll (transform.position, auxRadiusRayCast, Vector2.zero, 0, groundMask);

			int indexOfNotNullHit = 0;
			bool isNotNull = false;

			for (int i = 0; i < rayHit.Length; i++) {
				if (rayHit [i].collider != null && !rayHit [i].collider.isTrigger) {
					isNotNull = true;
					indexOfNotNullHit = i;
					break;
				}
			}


			if (isNotNull) {
				wasFalse = false;
				canStopCast = true;
				// Turns the player so his up axis matches the surface normal. Local moves and
				// gravity then follow the platform.
				transform.up = rayHit [indexOfNotNullHit].normal;
				Debug.DrawRay (rayHit [indexOfNotNullHit].point, rayHit [indexOfNotNullHit].normal * 2, Color.red);
				
				// Only becomes local when canBeInLocalSpace is set. Jump clears it, so a fresh
				// jump cannot stick back to the surface it left.
				if (canBeInLocalSpace && global) {
					global = false;
				}
			}

			if (auxRadiusRayCast > radiusRayCast) {
				wasFalse = true;
				canStopCast = true;
			} 

			auxRadiusRayCast += 0.1f;
		}

		if (wasFalse) {
			canBeInLocalSpace = true;

			if (!global) {
				global = true;
			}
		} 

	}

	/**
	*	Set gravity and velocity depend if the player is local or global
	**/
	void SetGravity(){

		// Grows 0.5 per physics step after Jump zeroes it. With a threshold of 5 it reaches 5.5 on
		// the eleventh step, which ends the jump.
		currentGravity += 0.5f;
	

		//set the gravity for not levitate
		if (currentGravity > thresholdFullGravity) {
			jump = false;
			canBeInLocalSpace = true;
		}

		if (!jump) {
			currentGravity = localGravityAmount;
		}


		//if the player is global, he's fall like a normal object
		if (global) {
			// Removes gravityAmount from world Y every step, for example 0.2 per step with the
			// default.
			rB.velocity = new Vector2 (rB.velocity.x, rB.velocity.y - gravityAmount);
		}
		//Else, he'll be on the platform like V initial 
		else {
			// Local gravity adds currentGravity along the player's own down axis each step, which
			// pulls him toward the platform whatever its angle.
			Vector2 vel = transform.InverseTransformDirection (rB.velocity);
			vel.y = -currentGravity;
			vel.x = 0;
			rB.velocity += (Vector2)transform.TransformDirection (vel);
		}
	}

	//Function who determinate the movement's characteristics
	void Move(){

		StaticsVariables.velNormalized = rB.velocity.magnitude / maxVel;

		//if the player can move (tell the game if the player is moving)
		StaticsVariables.isMoving = true;

		if (global || jump) {
			/* If the player is not local, move his like normaly */

			Vector2 vector = leftPad.GetVectorMoveNormalized ();
			vector *= maxVel;
			// Above maxVel, a push in the same direction keeps the extra speed. Only input in the
			// opposite direction resets X.
			if (Mathf.Abs (rB.velocity.x) > maxVel) { //Control the maximum velocity of the player
				if (vector.x < 0) {
					if (rB.velocity.x > 0) {
						rB.velocity = new Vector2 (vector.x, rB.velocity.y);
					}
				}

				if (vector.x > 0) {
					if (rB.velocity.x < 0) {
						rB.velocity = new Vector2 (vector.x, rB.velocity.y);
					}
				}

			} 
			/*If the player, while moving doesn't want to be slowed.  */
			else {
				// Input maps straight to speed: a half push with maxVel 20 gives an X of 10.
				rB.velocity = new Vector2 (vector.x, rB.velocity.y);
			}

			//direction of the player 
			if (rB.velocity.x > 0) {
				right = true;
			} else {
				// Zero X velocity counts as facing left, so the sprite flips when standing still.
				right = false;
			}
			
		} else if (!global) {
			

			/* If the player is local, move his in the local space */
			#region Local Move
			Vector2 localVector = transform.InverseTransformDirection (leftPad.GetVectorMoveNormalized());
			localVector *= maxVel;
			// Only the along-surface axis comes from the pad. The local Y keeps the current speed
			// toward or away from the surface.
			localVector.y = transform.InverseTransformDirection (rB.velocity).y;

			if (localVector.x > 0) {
				right = true;
			} else {
				right = false;
			}

			rB.velocity = transform.TransformDirection (localVector);
			#endregion
	
		
		}

		isMoving = true;
	}

	//set jump valriable
	void Jump(){
		// The int overload of Random.Range excludes its max, so the index stays inside the clip
		// array.
		aS.PlayOneShot (saut [Random.Range (0, saut.Length)]); //play a sound

		currentGravity = 0f;
		Vector2 vector = rightPad.GetVectorMoveNormalized ();
		vector *= speedJump;
		rB.velocity = new Vector2 (vector.x, vector.y);

		jump = true;
		canBeInLocalSpace = false;
	}

	//apply brake
	void Drag(){

		if (canBeInLocalSpace && !isMoving && !global && !jump) {
			Vector2 vector = transform.InverseTransformDirection (rB.velocity);
			// Divides local X by freinX each step, so 1.2 keeps about 83% of the speed per step.
			vector = new Vector2 (vector.x / (freinX), vector.y);
			rB.velocity = transform.TransformDirection (vector);
		}
	}

	//Set animations directly on the animator of the player
	void SetAnims(){
		if (speakWithPads) {
			if (anim.GetBool ("global") != global) {
				anim.SetBool ("global", global);
			}

			if (anim.GetBool ("move") != leftPad.IsMoving ()) {
				anim.SetBool ("move", leftPad.IsMoving ());
			}

			if (global) {
				anim.SetBool ("move", false);
				// Re-armed while airborne, so the landing effects play once per landing.
				mustReception = true;
			} else if (!anim.GetBool ("reception") && mustReception) {
				EmitParticles (nbrePar);
				anim.SetBool ("reception", true);
				aS.PlayOneShot (atteri [Random.Range (0, atteri.Length)]);
				mustReception = false;
			}

			if (!StaticsVariables.canMove) {
				anim.SetBool ("move", false);
			}
		} else {
			//Set all variables false

			if(anim.GetBool("global")){
				anim.SetBool("global", false);
			}

			if(anim.GetBool("move")){
				anim.SetBool("move", false);
			}

			if(anim.GetBool("reception")){
				anim.SetBool("reception", false);
			}
		}

	}

	//Flip the sprite of the player depend the right variable
	void FlipSprite(){

		if (right && sR.flipX) {
			sR.flipX = false;
		}

		if (!right && !sR.flipX) {
			sR.flipX = true;
		}
	}

	//Set reception animation to false at the end of animation clip
	void SetReceptionFalse(){
		anim.SetBool ("reception", false);
	}

	//Check is the player touch the ground, if so set grounded variable of the staticVariables to true
	void OnCollisionStay2D(Collision2D col){
		if (col.transform.tag == "ground") {
			StaticsVariables.grounded = true;
				
			if (jump) {
				// Touching ground during a jump lets GetNormal go local again before the gravity
				// threshold ends the jump.
				canBeInLocalSpace = true;
			}
		}
	}

	//Set grounded false
	void OnCollisionExit2D(Collision2D col){
		if (col.transform.tag == "ground") {
			StaticsVariables.grounded = false;
		}
	}

	//Call in animator to emmit a serie of particles
	public void EmitParticles(int nbreParticles){
		par.Emit (nbreParticles);
	}

	public void AddExternalForce(Vector2 force)
	{
		deplacementAddedFromExternalForces += force;
	}

	void SetExternalForces()
	{
		// Added displacement moves the transform directly, outside velocity. Several calls in one
		// step are summed, then cleared.
		transform.position += (Vector3)deplacementAddedFromExternalForces;
		deplacementAddedFromExternalForces = Vector2.zero;
	}

	//Init variables for restart
	public void Init(){
		mustReception = false;
	}
	#endregion

}
