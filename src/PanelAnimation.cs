/*
 * Serialisable animation settings: a PanelAnimation asset pairs a background and a foreground
 * parameter set, which Panel reads when showing or hiding.
 */
using UnityEngine;

public class PanelAnimation : ScriptableObject
{
    public PanelAnimationParameters Background;

    public PanelAnimationParameters Foreground;
}

[System.Serializable]
public class PanelAnimationParameters
{
    /// <summary>
    /// Colour, move, scale and rotation each have an enable flag, duration, delay, easing and
    /// time-scale option. Panel adds delay to duration to find the tween that ends last.
    /// </summary>
    public Color ColorFrom = new Color(1, 1, 1, 1);
    public bool EnableColor;
    public Color ColorTo = new Color(1, 1, 1, 1);
    public float ColorTime;
    public float ColorDelay;
    public iTween.EaseType ColorEaseType = iTween.EaseType.linear;
    public bool ColorIgnoreTimeScale;
    /// <summary>
    /// Read only for the foreground, where it spreads the tweened alpha to child sprites and text
    /// meshes.
    /// </summary>
    public bool ColorRecursively;

    public bool EnableMove;
    public Vector3 MoveFrom;
    public Vector3 MoveTo;
    public float MoveTime;
    public float MoveDelay;
    public iTween.EaseType MoveEaseType = iTween.EaseType.linear;
    public bool MoveIgnoreTimeScale;

    public bool EnableScale;
    public Vector3 ScaleFrom;
    public Vector3 ScaleTo;
    public float ScaleTime;
    public float ScaleDelay;
    public iTween.EaseType ScaleEaseType = iTween.EaseType.linear;
    public bool ScaleIgnoreTimeScale;

    public bool EnableRotation;
    /// <summary>
    /// A relative rotation handed to RotateBy; no start rotation is applied.
    /// </summary>
    public Vector3 RotationAmount;
    public float RotationTime;
    public float RotationDelay;
    public iTween.EaseType RotationEaseType = iTween.EaseType.linear;
    public bool RotationIgnoreTimeScale;
}
