/*
 * Tweens a renderer's material colour once, then removes itself. Start launches an iTween value
 * tween from FromColor to ToColor over `time` seconds. Each update writes the colour to the
 * material's _Color, and completion destroys the component. Its fields must be set before Start,
 * as the ColorTo extensions do right after AddComponent.
 */
using UnityEngine;

public class MaterialColorAnimator : MonoBehaviour
{
    public MeshRenderer Sprite=null;
	
	public float time;

    public Color FromColor;

    public Color ToColor;

    public iTween.EaseType easetype = iTween.EaseType.linear;

	void Start ()
    {
        // iTween calls the "onupdate" and "oncomplete" handlers on this object by method name.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", FromColor,
            "to", ToColor,
            "time", time,
            "easetype", easetype,
            "onupdate", "OnUpdateColor",
            "oncomplete", "OnColorUpdated"
        ));
	}

    public void OnUpdateColor(Color color)
    {
        Sprite.material.SetColor("_Color", color);
    }

    public void OnColorUpdated()
    {
        // Destroys only this component, not the object; each ColorTo adds a fresh animator.
        Destroy(this);
    }
}
