/*
 * Scrolls the main texture offset at a constant rate, for an endlessly moving surface.
 */
using UnityEngine;

public class UVAnimator : MonoBehaviour
{
    public Vector2 Speed;

    private Vector2 Offset;
	
	void Start ()
    {
        Offset = renderer.material.GetTextureOffset("_MainTex");
	}

    void Update()
    {
        // The offset grows without bound; the texture's wrap mode decides how it repeats.
        Offset += Speed * Time.deltaTime;

        renderer.material.SetTextureOffset("_MainTex", Offset);
    }
}
