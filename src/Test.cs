/*
 * Scrolls material aa's texture offset by beltOffsetMoveSpeed per second, and restores the
 * starting offset when the component is disabled.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public Material aa;
	public Vector2 saveBeltMaterialOffset;
	public Vector2 currentBeltMaterialOffset;
	public Vector2 beltOffsetMoveSpeed;
	// Use this for initialization
	void Start () 
	{
		saveBeltMaterialOffset = aa.mainTextureOffset;
		currentBeltMaterialOffset = saveBeltMaterialOffset;
	}
	
	// Update is called once per frame
	void Update () 
	{
		currentBeltMaterialOffset += beltOffsetMoveSpeed * Time.deltaTime;
		// Only y wraps. With a negative y speed it snaps to 0 at -1 or below, otherwise at 1 or
		// above, while x keeps growing. Example: a y speed of 0.5 reaches 1 after 2 seconds and
		// jumps back to 0.
		if (beltOffsetMoveSpeed.y < 0)
		{
			if (currentBeltMaterialOffset.y <= -1)
			{
				currentBeltMaterialOffset.y = 0;
			}
		}
		else
		{
			if (currentBeltMaterialOffset.y >= 1)
			{
				currentBeltMaterialOffset.y = 0;
			}
		}
		aa.mainTextureOffset = currentBeltMaterialOffset;
	}

	void OnDisable()
	{
		// Puts back the offset captured in Start, so the material does not keep the scrolled
		// value.
		aa.mainTextureOffset = saveBeltMaterialOffset;
	}
}
