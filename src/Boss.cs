using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// Wanders the MoveNode network: walks to a node, picks a random neighbour other than the one it
/// came from, or back out of a dead end, and pauses 5 to 7 seconds after a random run of stops.
/// </summary>
public class Boss : MonoBehaviour
{
	public static int happiness = 0;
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
		// Halving the offset makes every leg take about two seconds whatever its length.
		xVelocity = deltaX / 2;
		yVelocity = deltaY / 2;
		waitTime = 0;
		RandomNumberOfStops ();
		animationTime = 0.25f;
		step = false;
	}
	public Sprite walkOne, walkTwo, walkThree, walkFour;
	private bool step;
	private float animationTime;
	// Update is called once per frame
	void Update ()
	{
		if (node != null) {
			if (waitTime > 0) {
				waitTime -= Time.deltaTime;
				return;
			}
			animationTime += Time.deltaTime;
			// Swaps the walk frame every quarter second; upward legs use frames one and two,
			// others three and four.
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
			// Arrival tolerance; a step that would reach or pass the node arrives instead, so a
			// slow frame can't overshoot it.
			if (distance > 0.2f && distance > new Vector2 (xVelocity, yVelocity).magnitude * Time.deltaTime) {
				transform.Translate (xVelocity * Time.deltaTime, yVelocity * Time.deltaTime, 0);
			} else {
				int nextStop = UnityEngine.Random.Range (0, node.connectedNodes.Count);
				// A dead end, whose only neighbour is prevNode, sends the boss back; an empty list
				// makes the index throw.
				while (node.connectedNodes.Count > 1 && node.connectedNodes [nextStop] == prevNode) {
					nextStop = UnityEngine.Random.Range (0, node.connectedNodes.Count);
				}
				transform.position = node.transform.position;
				// The counter is decremented after this test, so a pause comes after 1 to 9
				// further stops.
				if (numberOfStops == 0) {
					waitTime = UnityEngine.Random.Range (5f, 7f);
					RandomNumberOfStops ();
				}
				prevNode = node;
				node = node.connectedNodes [nextStop];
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
		// The integer Range excludes the upper bound, giving 1 to 9.
		numberOfStops = UnityEngine.Random.Range (1, 10);
	}

	/// <summary>
	/// Clamps the shared score to -50..50, the span the HUD bar maps onto its width.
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
