/*
 * Tweens a tk2d sprite's colour from FromColor to ToColor with iTween, then removes itself.
 */
using System.Linq;
using UnityEngine;

public class tk2dColorAnimator : MonoBehaviour
{
    public tk2dBaseSprite Sprite;

    public float time;

    public Color FromColor;

    public Color ToColor;

    public iTween.EaseType easetype = iTween.EaseType.linear;

    void Start()
    {
        // iTween calls OnUpdateColor and OnColorUpdated by name, so those method names must stay
        // unchanged.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", FromColor,
            "to",ToColor,
            "time", time,
            "easetype", easetype,
            "onupdate", "OnUpdateColor",
            "oncomplete" , "OnColorUpdated"        
            ));
    }

    public void OnUpdateColor(Color color)
    {
        Sprite.color = color;
    }

    public void OnColorUpdated()
    {
        // Removes only this component; the sprite keeps its final colour.
        Destroy( this );
    }
}
