using UnityEngine;

public class PlayerController : MonoBehaviour {
	public Ray rayC;
	private RaycastHit2D hitInfo;

	private bool movePlayer;
	private Vector3 velocity;

	public Sprite walkOne, walkTwo, walkThree, walkFour;
	public Sprite ring1,ring2,ring3,ring4,ring5,ring6,ring7,ring8,ring9,ring10,ring11,ring12,ring13,ring14,ring15,ring16,ring17,ring18;
	private bool step;
	private float animationTime;
	// Use this for initialization
	void Start () {
		velocity = new Vector3(0,0,0);
		step = false;
		animationTime = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if(movePlayer)
		{
			transform.Translate(velocity * Time.deltaTime);

			// Distance to the clicked floor object's position, not to the click point.
			float distanceLeft = Vector3.Distance(hitInfo.transform.position , transform.position);
			animationTime += Time.deltaTime;
			if(animationTime >= 0.5f) {
				animationTime = 0;
				if (velocity.y > 0) {
					if (step) {
						GetComponent<SpriteRenderer > ().sprite = walkOne;
					} else {
						GetComponent<SpriteRenderer > ().sprite = walkTwo;
					}
					step = !step;
				} else {
					if (step) {
						GetComponent<SpriteRenderer > ().sprite = walkThree;
					} else {
						GetComponent<SpriteRenderer > ().sprite = walkFour;
					}
					step = !step;
				}
				if (velocity.x < 0) {
					transform.localScale = new Vector3 (Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
				} else {
					transform.localScale = new Vector3 (-Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
				}
			}

			// Velocity is the full starting offset, so each move takes about one second; a step
			// that passed the target leaves less than a step to it, so a slow frame stops here too.
			if(distanceLeft < 0.2f || distanceLeft < velocity.magnitude * Time.deltaTime)
			{
				velocity = new Vector3(0,0,0);
				movePlayer = false;

				transform.position = hitInfo.transform.position;
			}
		}
		else{
			// Clicks are ignored while the player is moving.
			if(Input.GetButtonDown("Fire1"))
			{
				rayC = Camera.main.ScreenPointToRay (Input.mousePosition);
				// Only colliders on the "floor" layer can be targets.
				hitInfo = Physics2D.GetRayIntersection(rayC, Mathf.Infinity, 1 << LayerMask.NameToLayer("floor"));
				if(hitInfo.transform != null)
				{
					movePlayer = true;
					velocity = (hitInfo.transform.position - transform.position);
				}
			}
		}
	}
}
