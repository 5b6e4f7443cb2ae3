using UnityEngine;

/// <summary>
/// Same wandering as Boss, but it walks back from dead-end nodes without snapping onto them and
/// halts the editor on a node with no links.
/// </summary>
public class Coworker : MonoBehaviour
{
	/// <summary>
	/// Static, so every Coworker instance and the HUD share one score.
	/// </summary>
	private static int happiness;
	public MoveNode node;
	public MoveNode prevNode;
	private float xVelocity;
	private float yVelocity;
	private float waitTime;
	private int numberOfStops;
	// Use this for initialization
	void Start ()
	{
		float deltaX = node.transform.position.x - transform.position.x;
		float deltaY = node.transform.position.y - transform.position.y;
		xVelocity = deltaX / 2;
		yVelocity = deltaY / 2;
		waitTime = 0;
		RandomNumberOfStops ();
		step = false;
		animationTime = 0.25f;
	}

	private float animationTime;
	public Sprite walkOne, walkTwo, walkThree, walkFour;
	private bool step;
	// Update is called once per frame
	void Update ()
	{
		if (node != null) {
			if (waitTime > 0) {
				waitTime -= Time.deltaTime;
				return;
			}
			animationTime += Time.deltaTime;
			if (animationTime >= 0.25f) {
				animationTime = 0;
				if (yVelocity > 0) {
					if (step) {
						GetComponent<SpriteRenderer> ().sprite = walkOne;
					} else {
						GetComponent<SpriteRenderer> ().sprite = walkTwo;
					}
					step = !step;
				} else {
					if (step) {
						GetComponent<SpriteRenderer> ().sprite = walkThree;
					} else {
						GetComponent<SpriteRenderer> ().sprite = walkFour;
					}
					step = !step;
				}
				if (xVelocity < 0) {
					transform.localScale = new Vector3 (Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
				} else {
					transform.localScale = new Vector3 (-Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
				}
			}
			float distance = Vector2.Distance (new Vector2 (node.transform.position.x, node.transform.position.y), new Vector2 (transform.position.x, transform.position.y));
			// A step that would reach or pass the node arrives instead, so a slow frame can't
			// overshoot it.
			if (distance > 0.2f && distance > new Vector2 (xVelocity, yVelocity).magnitude * Time.deltaTime) {
				transform.Translate (xVelocity * Time.deltaTime, yVelocity * Time.deltaTime, 0);
			} else {
				MoveNode temp;
				// Dead end: swap node and prevNode to walk back without snapping to the node.
				if (node.connectedNodes.Count == 1 && prevNode != null) {
					temp = node;
					node = prevNode;
					prevNode = temp;
				} else if (node.connectedNodes.Count > 0) {
					int nextStop = UnityEngine.Random.Range (0, node.connectedNodes.Count);
					// Loops forever if every neighbour equals prevNode, which can happen when the
					// list repeats entries.
					while (node.connectedNodes [nextStop] == prevNode) {
						nextStop = UnityEngine.Random.Range (0, node.connectedNodes.Count);
					}
					transform.position = node.transform.position;
					prevNode = node;
					node = node.connectedNodes [nextStop];
				} else {
					Debug.LogError ("No nodes at point.");
					Debug.Break ();
				}
				if (numberOfStops == 0) {
					waitTime = UnityEngine.Random.Range (5f, 7f);
					RandomNumberOfStops ();
				}
				float deltaX = node.transform.position.x - transform.position.x;
				float deltaY = node.transform.position.y - transform.position.y;
				xVelocity = deltaX / 2;
				yVelocity = deltaY / 2;
				numberOfStops--;
			}
		}
		
	}

	private void RandomNumberOfStops ()
	{
		numberOfStops = UnityEngine.Random.Range (1, 10);
	}

	/// <summary>
	/// Clamped to -50..50 for the HUD bar.
	/// </summary>
	public static void addToHappiness (int addTo)
	{
		happiness += addTo;
		if (happiness > 50) {
			happiness = 50;
		} else if (happiness < -50) {
			happiness = -50;
		}
	}

	public static int getHappiness ()
	{
		return happiness;
	}
}
