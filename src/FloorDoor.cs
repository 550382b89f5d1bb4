/*
 * Slides a two-part door open or closed by moving each half's local X with a one-second linear
 * iTween.
 */
using UnityEngine;

public class FloorDoor : MonoBehaviour
{
	public GameObject Left;
	public GameObject Right;

    public float Open()
    {
		iTween.MoveTo(Left.gameObject, iTween.Hash(
				"x", -520,
				"islocal", true,
                "time", 1,
				"easetype", iTween.EaseType.linear
		));
		iTween.MoveTo(Right.gameObject, iTween.Hash(
				"x", 520,
				"islocal", true,
                "time", 1,
				"easetype", iTween.EaseType.linear
		));

        // The returned 1.0 matches the tween time, so callers can wait that long.
        return 1.0f;
    }

    public float Close()
    {
		iTween.MoveTo(Left.gameObject, iTween.Hash(
				"x", 0,
				"islocal", true,
                "time", 1,
				"easetype", iTween.EaseType.linear
		));
		iTween.MoveTo(Right.gameObject, iTween.Hash(
				"x", 0,
				"islocal", true,
                "time", 1,
				"easetype", iTween.EaseType.linear
		));
		return 1.0f;

    }


	public void DefaultOpen()
	{
		// Jumps straight to the open positions, with no animation.
		Left.transform.SetLocalX(-520);
		Right.transform.SetLocalX(520);
	}
}
