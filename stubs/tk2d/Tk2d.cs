// Stand-in of the 2D Toolkit (tk2d) asset: sprites keep their colour and sprite name, text meshes
// keep their text and colours, the camera anchor keeps its point. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	public Color color = Color.white;

	public string spriteName;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Color color2 = Color.white;
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public tk2dBaseSprite.Anchor AnchorPoint = tk2dBaseSprite.Anchor.UpperLeft;
}

[Serializable]
public class tk2dSpriteAnimationClip
{
}
