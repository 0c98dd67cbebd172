using UnityEngine;

/// <summary>
/// A part of the room that looks messy during a round and tidy once the round is won.
/// </summary>
public class ClearItem : MonoBehaviour {

	public Sprite messySprite;
	public Sprite clearSprite;
	private SpriteRenderer sr;

	void Awake () {
		sr = GetComponent<SpriteRenderer>();
	}

	public void reset () {
		sr.sprite = messySprite;
	}

	public void SetClear () {
		sr.sprite = clearSprite;
	}
}
