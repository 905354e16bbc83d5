/*
 * Keeps `count` instances of the bubble prefab as children and starts them at random heights.
 * Every 0.25 to 1 second, a randomly chosen bubble plays a light bounce.
 */
using UnityEngine;
using System.Collections.Generic;

public class BubblesPanel : MonoBehaviour
{
	private const float DELAY_MIN = 0.25f;
	private const float DELAY_MAX = 1f;
	private float _delay;
	private List<Bubble> _bubbles = new List<Bubble>();

	public int count;
	public GameObject bubble;

	void Start ()
	{
		// Random first bounce
		_delay = Random.Range(DELAY_MIN, DELAY_MAX);

		// Init bubbles
		init();
	}

	void Update()
	{
		_delay -= Time.deltaTime;
		// Checking the count avoids calling Random.Range(0, 0) on an empty list.
		if (_delay <= 0f && _bubbles.Count > 0)
		{
			_bubbles[Random.Range(0, _bubbles.Count)].bounce();
			_delay = Random.Range(DELAY_MIN, DELAY_MAX);
		}
	}

	public void init()
	{
		// Only the missing bubbles are added, so calling init after clear refills the panel to
		// count.
		while (_bubbles.Count < count)
			addBubble(true);
	}

	public void clear()
	{
		if (_bubbles.Count == 0)
			return;

		foreach (Bubble b in _bubbles)
			Destroy(b.gameObject);
		_bubbles.Clear();
	}

	private void addBubble()
	{
		addBubble(false);
	}

	private void addBubble(bool randomPlace)
	{
		GameObject go = Instantiate(bubble) as GameObject;
		go.transform.parent = this.transform;
		// The scale is reset after parenting so the bubble starts at unit scale.
		go.transform.localScale = Vector3.one;

		Bubble b = go.GetComponent<Bubble>();
		_bubbles.Add(b);
		if (randomPlace)
			b.placeAtRandom();
		else
			b.placeAtStart();
		// The bubble starts moving right after it is placed.
		b.start();
	}
}
