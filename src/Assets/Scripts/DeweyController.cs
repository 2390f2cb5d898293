/*
 * Drives the player character: it reads mouse and space input only while activeInput is set, fires
 * a shoelace at Attachable objects and swings Dewey on it. A left click on an Attachable starts
 * ShootShoelace, which moves the Shoelace toward the click and adds fragments until it arrives or
 * passes maxShootLength, then hinges Dewey to the last fragment. A right click or EndGame undoes
 * this by resetting the Shoelace, disabling the hinge and stopping the coroutines. Space jumps
 * while no lace is out; while one is out, holding space sets a flag that FixedUpdate turns into a
 * sideways push.
 */
using UnityEngine;
using System.Collections;

public class DeweyController : MonoBehaviour {
	public bool activeInput;

	public float shootSpeed;
	public float maxShootLength;
	public float jumpForce;
	public float rockForce;

	public AudioClip laceThrow;
	public AudioClip jump;

	public ShoelaceMiddleFragment shoelaceMiddleFragment;

	private Shoelace shoelace;
	private HingeJoint2D myHingeJoint;
	private bool shoelaceOut;
	private bool applyRock;
	private bool facingRight;
	private Animator anim;

	void Awake(){
		GameObject shoelaceBase = GameObject.FindWithTag("shoelaceContainer");
		shoelace = shoelaceBase.GetComponent<Shoelace>();
		anim = GetComponent<Animator>();
		
		shoelaceOut = false;
		applyRock = false;
		myHingeJoint = GetComponent<HingeJoint2D> ();
		activeInput = false;
	}
	
	void Update () {
		if(activeInput){
			if(!shoelaceOut && Input.GetMouseButtonDown(0)){
				// A raycast with a zero direction works as a point test and returns the collider
				// under the cursor, if there is one.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				if (hit.collider != null) {
					Attachable attachable = hit.collider.gameObject.GetComponent<Attachable>();
					if(attachable != null){
						shoelaceOut = true;
						// Setting the Shoelace's own flag stops its Update from snapping it back
						// to its target while it travels.
						shoelace.shoelaceOut = true;

						Vector3 mousePosition 	= Camera.main.ScreenToWorldPoint(Input.mousePosition);
						// ScreenToWorldPoint keeps the camera's z, so z is zeroed to put the
						// target on the z = 0 plane.
						mousePosition.z 		= 0;

						if(mousePosition.x < transform.position.x){
							Turn(false);
						} else{
							Turn(true);
						}

						AudioSource.PlayClipAtPoint(laceThrow, transform.position);
						StartCoroutine (ShootShoelace(mousePosition));
					}
				}
			} else if(shoelaceOut && Input.GetMouseButtonDown(1)){
				shoelace.Reset();
				shoelaceOut = false;
				shoelace.shoelaceOut = false;
				myHingeJoint.enabled = false;
				StopAllCoroutines();
			}

			if(Input.GetKeyDown("space")){
				if(!shoelaceOut){
					anim.SetTrigger("jump");
					AudioSource.PlayClipAtPoint(jump, transform.position);
				} else{
					applyRock = true;
				}
			} else if(Input.GetKeyUp("space")){
				applyRock = false;
			}
		}
	}

	void Turn(bool right){
		if(right){
			transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x, 0, transform.rotation.z));
			facingRight = true;
		} else{
			transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x, 180, transform.rotation.z));
			facingRight = false;
		}
	}

	void FixedUpdate(){
		if(applyRock){
			// The force is added in the physics step and points the way Turn last faced Dewey when
			// the lace was thrown.
			rigidbody2D.AddForce(new Vector2(facingRight ? rockForce : -rockForce, 0));
		}
	}

	void Jump(){
		rigidbody2D.AddForce(new Vector2(0, jumpForce));
	}

	IEnumerator ShootShoelace(Vector3 endPoint){
		shoelace.Reset();

		Vector3 shoelaceDirection = endPoint - transform.position;
		// Vector3.Angle is unsigned (0 to 180), so a downward direction is negated; for example, a
		// direction of (1, -1) gives 45, which becomes -45.
		float angle = Vector3.Angle(shoelaceDirection, Vector3.right) * (shoelaceDirection.y < 0 ? -1 : 1);
		shoelace.transform.rotation = Quaternion.Euler(0,0,angle);

		float fragmentLength = shoelace.GetFragmentLength ();

		Vector3 markPosition = shoelace.transform.position;
		ShoelaceMiddleFragment lastFragment = null;
		float totalDistance = 0;
		while(shoelace.transform.position != endPoint){
			shoelace.transform.position = Vector3.MoveTowards(
				shoelace.transform.position, endPoint, (Time.deltaTime * shootSpeed)
			);
			float distancePassed = Vector3.Magnitude(shoelace.transform.position - markPosition);
			// Fragments are added only once the tip has moved a full fragment length past the
			// mark; for example, a move of 0.7 with a length of 0.3 adds (int)(0.7 / 0.3) = 2
			// fragments, and the mark resets, so the leftover 0.1 is not counted.
			if(distancePassed > fragmentLength){
				totalDistance += distancePassed;
				if(totalDistance < maxShootLength){
					int fragmentsToAdd = (int)(distancePassed / fragmentLength);
					Debug.Log(fragmentsToAdd);
					for(int i = 0; i < fragmentsToAdd; i++){
						lastFragment = shoelace.InstantiateFragment();
					}
					markPosition = shoelace.transform.position;
				} else{
					// Once the summed distance reaches maxShootLength, the lace stops short and
					// Dewey hangs from the most recently added fragment.
					myHingeJoint.enabled = true;
					myHingeJoint.connectedBody = lastFragment.rigidbody2D;
					break;
				}
			}
			yield return null;
		}

		// The tip has reached the click point, so Dewey's hinge is tied to the newest fragment of
		// the chain.
		myHingeJoint.enabled = true;
		myHingeJoint.connectedBody = lastFragment?.rigidbody2D;
	}

	public void EndGame(){
		activeInput = false;
		shoelace.Reset ();
		shoelaceOut = false;
		shoelace.shoelaceOut = false;
		myHingeJoint.enabled = false;
		StopAllCoroutines();
		applyRock = false;
	}
}
