/*
 * Plays configurable show and hide transitions for a panel made of a background sprite and a
 * foreground sprite. It drives them with iTween and tracks progress through the inherited Status.
 * Show activates the object, marks it Showing and starts tweens from ShowAnimation; the foreground
 * tween that ends last calls OnForeComplete, which marks it Showed. Hide, on an active panel,
 * marks it Hideing and starts tweens from HideAnimation; the tween on either sprite that ends last
 * calls OnBackComplete, which deactivates the object and marks it Hided. iTween reaches these
 * callbacks by method name, so renaming them breaks the sequence.
 */
using System.Collections;
using UnityEngine;

public class Panel : PanelBase
{
    /// <summary>
    /// Read at each Show. When it is null, or both of its sides are null, the panel goes straight
    /// to Showed with no tweening.
    /// </summary>
    public PanelAnimation ShowAnimation;

    /// <summary>
    /// Read at each Hide. When it is null, or both of its sides are null, the panel is deactivated
    /// at once.
    /// </summary>
    public PanelAnimation HideAnimation;

    /// <summary>
    /// Target of the background tweens. Each colour update replaces all four of its channels.
    /// </summary>
    public tk2dBaseSprite Background;

    /// <summary>
    /// Target of the foreground tweens. Colour updates change only its alpha and, if enabled, the
    /// alpha of sprites and text meshes below it.
    /// </summary>
    public tk2dBaseSprite Foreground;

    /// <summary>
    /// The status hooks are virtual so subclasses can react to each step. An override that skips
    /// the base call leaves Status unchanged.
    /// </summary>
    protected virtual void OnPanelShowing()
    {
        Status = PanelStatus.Showing;
    }

    protected virtual void OnPanelShowed()
    {
        Status = PanelStatus.Showed;
    }

    protected virtual void OnPanelHideing()
    {
        Status = PanelStatus.Hideing;
    }

    protected virtual void OnPanelHided()
    {
        Status = PanelStatus.Hided;
    }

    /// <summary>
    /// Activates the object first so the tweens and their by-name callbacks on it can run. Calling
    /// Show again snaps colour, position and scale back to their From values; rotation is not
    /// reset.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
        OnPanelShowing();
        StartShow();
    }

    /// <summary>
    /// Does nothing when the object is inactive in the hierarchy, including when a parent is
    /// inactive. In that case Status is untouched and OnBackComplete is never reached.
    /// </summary>
    public virtual void Hide()
    {
        if (gameObject.activeInHierarchy)
        {
            OnPanelHideing();
            StartHide();
        }
    }

    /// <summary>
    /// Background tweens get no completion callback here. Only the foreground tweens decide when
    /// the show ends.
    /// </summary>
    protected virtual void StartShow()
    {
        var foreParams = ShowAnimation != null ? ShowAnimation.Foreground : null;
        var backParams = ShowAnimation != null ? ShowAnimation.Background : null;

        if (backParams == null && foreParams == null)
        {
            // With no animation at all, Status goes from Showing to Showed within the same Show
            // call.
            OnForeComplete();
        }
        else
        {
            // Slots 0 to 3 hold the foreground colour, move, scale and rotation, each as delay
            // plus duration.
            var times = new float[4];

            if (backParams != null)
            {
                if (backParams.EnableColor)
                {
                    var args = new Hashtable();
                    args["from"] = backParams.ColorFrom;
                    // Applies the start colour at once so the sprite does not keep its previous
                    // colour during ColorDelay.
                    OnShowBackColorUpdate(backParams.ColorFrom);
                    args["to"] = backParams.ColorTo;
                    args["time"] = backParams.ColorTime;
                    args["delay"] = backParams.ColorDelay;
                    args["easeType"] = backParams.ColorEaseType;
                    // The tween runs on the Background object, but each interpolated Color is sent
                    // to this named method on the panel's own object.
                    args["onupdate"] = "OnShowBackColorUpdate";
                    args["onupdatetarget"] = gameObject;
                    args["ignoretimescale"] = backParams.ColorIgnoreTimeScale;
                    iTween.ValueTo(Background.gameObject, args);
                }

                if (backParams.EnableMove)
                {
                    var args = new Hashtable();
                    // Snaps to the start position before any delay. The tween then moves in local
                    // space to MoveTo.
                    Background.transform.localPosition = backParams.MoveFrom;
                    args["position"] = backParams.MoveTo;
                    args["islocal"] = true;
                    args["time"] = backParams.MoveTime;
                    args["delay"] = backParams.MoveDelay;
                    args["easeType"] = backParams.MoveEaseType;
                    args["ignoretimescale"] = backParams.MoveIgnoreTimeScale;
                    iTween.MoveTo(Background.gameObject, args);
                }

                if (backParams.EnableScale)
                {
                    var args = new Hashtable();
                    Background.transform.localScale = backParams.ScaleFrom;
                    args["scale"] = backParams.ScaleTo;
                    args["time"] = backParams.ScaleTime;
                    args["delay"] = backParams.ScaleDelay;
                    args["easeType"] = backParams.ScaleEaseType;
                    args["ignoretimescale"] = backParams.ScaleIgnoreTimeScale;
                    iTween.ScaleTo(Background.gameObject, args);
                }
            }

            if (foreParams != null)
            {
                // Disabled tweens get -1, so the callback always goes on an enabled one.
                times[0] = foreParams.EnableColor ? foreParams.ColorTime + foreParams.ColorDelay : -1;
                times[1] = foreParams.EnableMove ? foreParams.MoveTime + foreParams.MoveDelay : -1;
                times[2] = foreParams.EnableScale ? foreParams.ScaleTime + foreParams.ScaleDelay : -1;
                times[3] = foreParams.EnableRotation ? foreParams.RotationTime + foreParams.RotationDelay : -1;

                // Only entry 0, the index of the latest end time, is used. For example, colour
                // 0.3+0.1, move 0.5+0, scale disabled and rotation 0.2+0.3 give {0.4, 0.5, -1,
                // 0.5}. The strict comparison keeps the first maximum, so index 1 wins and the
                // move tween gets OnForeComplete.
                var maxMinIndex = GetMaxMinIndex(times);

                // This check runs after the background tweens have started. They keep playing
                // while the panel is already reported Showed.
                if (!foreParams.EnableColor && !foreParams.EnableMove && !foreParams.EnableScale && !foreParams.EnableRotation)
                {
                    OnForeComplete();
                    return;
                }

                if (foreParams.EnableColor)
                {
                    var args = new Hashtable();
                    OnShowForeColorUpdate(foreParams.ColorFrom);
                    args["from"] = foreParams.ColorFrom;

                    args["to"] = foreParams.ColorTo;
                    args["time"] = foreParams.ColorTime;
                    args["delay"] = foreParams.ColorDelay;
                    args["easeType"] = foreParams.ColorEaseType;
                    args["onupdate"] = "OnShowForeColorUpdate";
                    args["onupdatetarget"] = gameObject;
                    args["ignoretimescale"] = foreParams.ColorIgnoreTimeScale;

                    // Only the tween at the chosen index carries oncomplete; the others finish
                    // without notifying anything.
                    if (maxMinIndex[0] == 0)
                    {
                        args["oncomplete"] = "OnForeComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.ValueTo(Foreground.gameObject, args);
                }

                if (foreParams.EnableMove)
                {
                    var args = new Hashtable();
                    Foreground.transform.localPosition = foreParams.MoveFrom;
                    args["position"] = foreParams.MoveTo;
                    args["islocal"] = true;
                    args["time"] = foreParams.MoveTime;
                    args["delay"] = foreParams.MoveDelay;
                    args["easeType"] = foreParams.MoveEaseType;
                    args["ignoretimescale"] = foreParams.MoveIgnoreTimeScale;

                    if (maxMinIndex[0] == 1)
                    {
                        args["oncomplete"] = "OnForeComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.MoveTo(Foreground.gameObject, args);
                }

                if (foreParams.EnableScale)
                {
                    var args = new Hashtable();
                    Foreground.transform.localScale = foreParams.ScaleFrom;
                    args["scale"] = foreParams.ScaleTo;
                    args["time"] = foreParams.ScaleTime;
                    args["delay"] = foreParams.ScaleDelay;
                    args["easeType"] = foreParams.ScaleEaseType;
                    args["ignoretimescale"] = foreParams.ScaleIgnoreTimeScale;

                    if (maxMinIndex[0] == 2)
                    {
                        args["oncomplete"] = "OnForeComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.ScaleTo(Foreground.gameObject, args);
                }

                // There is no From value for rotation. RotateBy adds RotationAmount to the current
                // rotation, so nothing restores the angle between runs.
                if (foreParams.EnableRotation)
                {
                    var args = new Hashtable();
                    args["amount"] = foreParams.RotationAmount;
                    args["time"] = foreParams.RotationTime;
                    args["delay"] = foreParams.RotationDelay;
                    args["easeType"] = foreParams.RotationEaseType;
                    args["ignoretimescale"] = foreParams.RotationIgnoreTimeScale;

                    if (maxMinIndex[0] == 3)
                    {
                        args["oncomplete"] = "OnForeComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.RotateBy(Foreground.gameObject, args);
                }
            }
        }
    }

    /// <summary>
    /// Unlike StartShow, the callback slot is chosen across both sprites. The hide therefore ends
    /// only when the latest tween on either sprite finishes.
    /// </summary>
    protected virtual void StartHide()
    {
        var foreParams = HideAnimation != null ? HideAnimation.Foreground : null;
        var backParams = HideAnimation != null ? HideAnimation.Background : null;

        if (backParams == null && foreParams == null)
        {
            // The object is deactivated inside the Hide call itself.
            OnBackComplete();
        }
        else
        {
            // Slots 0 to 3 are background colour, move, scale and rotation; 4 to 7 are the same
            // for the foreground. Tweens that are not played (a missing side, disabled ones and the
            // background rotation) stay -1, so they never carry the callback.
            var times = new[] { -1f, -1f, -1f, -1f, -1f, -1f, -1f, -1f };

            if (backParams != null)
            {
                times[0] = backParams.EnableColor ? backParams.ColorDelay + backParams.ColorTime : -1;
                times[1] = backParams.EnableMove ? backParams.MoveDelay + backParams.MoveTime : -1;
                times[2] = backParams.EnableScale ? backParams.ScaleDelay + backParams.ScaleTime : -1;
            }

            if (foreParams != null)
            {
                times[4] = foreParams.EnableColor ? foreParams.ColorDelay + foreParams.ColorTime : -1;
                times[5] = foreParams.EnableMove ? foreParams.MoveDelay + foreParams.MoveTime : -1;
                times[6] = foreParams.EnableScale ? foreParams.ScaleDelay + foreParams.ScaleTime : -1;
                times[7] = foreParams.EnableRotation ? foreParams.RotationDelay + foreParams.RotationTime : -1;
            }

            // Example: background move 0.2+0.3 = 0.5 and foreground colour 0+0.4 = 0.4 leave slot
            // 1 as the maximum. OnBackComplete is therefore attached to the background move.
            var maxMinIndex = GetMaxMinIndex(times);

            if (backParams != null)
            {
                if (backParams.EnableColor)
                {
                    var args = new Hashtable();
                    args["from"] = backParams.ColorFrom;
                    // Hide also snaps to its own ColorFrom first, so it starts from that colour
                    // and not from wherever the show ended.
                    OnHideBackColorUpdate(backParams.ColorFrom);
                    args["to"] = backParams.ColorTo;
                    args["time"] = backParams.ColorTime;
                    args["delay"] = backParams.ColorDelay;
                    args["easeType"] = backParams.ColorEaseType;
                    args["onupdate"] = "OnHideBackColorUpdate";
                    args["onupdatetarget"] = gameObject;
                    args["ignoretimescale"] = backParams.ColorIgnoreTimeScale;

                    if (maxMinIndex[0] == 0)
                    {
                        args["oncomplete"] = "OnBackComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.ValueTo(Background.gameObject, args);
                }

                if (backParams.EnableMove)
                {
                    var args = new Hashtable();
                    Background.transform.localPosition = backParams.MoveFrom;
                    args["position"] = backParams.MoveTo;
                    args["islocal"] = true;
                    args["time"] = backParams.MoveTime;
                    args["delay"] = backParams.MoveDelay;
                    args["easeType"] = backParams.MoveEaseType;
                    args["ignoretimescale"] = backParams.MoveIgnoreTimeScale;

                    if (maxMinIndex[0] == 1)
                    {
                        args["oncomplete"] = "OnBackComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.MoveTo(Background.gameObject, args);
                }

                if (backParams.EnableScale)
                {
                    var args = new Hashtable();
                    Background.transform.localScale = backParams.ScaleFrom;
                    args["scale"] = backParams.ScaleTo;
                    args["time"] = backParams.ScaleTime;
                    args["delay"] = backParams.ScaleDelay;
                    args["easeType"] = backParams.ScaleEaseType;
                    args["ignoretimescale"] = backParams.ScaleIgnoreTimeScale;

                    if (maxMinIndex[0] == 2)
                    {
                        args["oncomplete"] = "OnBackComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.ScaleTo(Background.gameObject, args);
                }
            }

            if (foreParams != null)
            {
                if (foreParams.EnableColor)
                {
                    var args = new Hashtable();
                    args["from"] = foreParams.ColorFrom;
                    OnHideForeColorUpdate(foreParams.ColorFrom);
                    args["to"] = foreParams.ColorTo;
                    args["time"] = foreParams.ColorTime;
                    args["delay"] = foreParams.ColorDelay;
                    args["easeType"] = foreParams.ColorEaseType;
                    args["onupdate"] = "OnHideForeColorUpdate";
                    args["onupdatetarget"] = gameObject;
                    args["ignoretimescale"] = foreParams.ColorIgnoreTimeScale;

                    // Foreground slots are offset by 4. Their tweens also call OnBackComplete,
                    // because hiding should end on whichever sprite finishes last.
                    if (maxMinIndex[0] == 4)
                    {
                        args["oncomplete"] = "OnBackComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.ValueTo(Foreground.gameObject, args);
                }

                if (foreParams.EnableMove)
                {
                    var args = new Hashtable();
                    Foreground.transform.localPosition = foreParams.MoveFrom;
                    args["position"] = foreParams.MoveTo;
                    args["islocal"] = true;
                    args["time"] = foreParams.MoveTime;
                    args["delay"] = foreParams.MoveDelay;
                    args["easeType"] = foreParams.MoveEaseType;
                    args["ignoretimescale"] = foreParams.MoveIgnoreTimeScale;

                    if (maxMinIndex[0] == 5)
                    {
                        args["oncomplete"] = "OnBackComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.MoveTo(Foreground.gameObject, args);
                }

                if (foreParams.EnableScale)
                {
                    var args = new Hashtable();
                    Foreground.transform.localScale = foreParams.ScaleFrom;
                    args["scale"] = foreParams.ScaleTo;
                    args["time"] = foreParams.ScaleTime;
                    args["delay"] = foreParams.ScaleDelay;
                    args["easeType"] = foreParams.ScaleEaseType;
                    args["ignoretimescale"] = foreParams.ScaleIgnoreTimeScale;

                    if (maxMinIndex[0] == 6)
                    {
                        args["oncomplete"] = "OnBackComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.ScaleTo(Foreground.gameObject, args);
                }

                if (foreParams.EnableRotation)
                {
                    var args = new Hashtable();
                    args["amount"] = foreParams.RotationAmount;
                    args["time"] = foreParams.RotationTime;
                    args["delay"] = foreParams.RotationDelay;
                    args["easeType"] = foreParams.RotationEaseType;
                    args["ignoretimescale"] = foreParams.RotationIgnoreTimeScale;

                    if (maxMinIndex[0] == 7)
                    {
                        args["oncomplete"] = "OnBackComplete";
                        args["oncompletetarget"] = gameObject;
                    }

                    iTween.RotateBy(Foreground.gameObject, args);
                }
            }
        }
    }

    /// <summary>
    /// Called by name on each tween update. All channels are set, so ColorFrom and ColorTo control
    /// tint as well as fade.
    /// </summary>
    protected virtual void OnShowBackColorUpdate(Color color)
    {
        Background.color = color;
    }

    /// <summary>
    /// Keeps Foreground's own RGB and takes only alpha from the tween. For the foreground, only the
    /// alpha of ColorFrom and ColorTo has any effect.
    /// </summary>
    protected virtual void OnShowForeColorUpdate(Color color)
    {
        Foreground.color = new Color(Foreground.color.r, Foreground.color.g, Foreground.color.b, color.a);

        // Uses the show asset's flag; the hide handler reads HideAnimation's flag instead, so the
        // two can differ.
        if (ShowAnimation.Foreground.ColorRecursively)
        {
            // Passing true includes inactive children. The search also returns components on
            // Foreground's own object and runs again on every update.
            tk2dSprite[] sprites = Foreground.GetComponentsInChildren<tk2dSprite>(true);
            foreach (tk2dSprite view in sprites)
            {
                view.color = new Color(view.color.r, view.color.g, view.color.b, color.a);
            }

            // Both color and color2 get the alpha so that neither text colour stays opaque while
            // fading.
            tk2dTextMesh[] textmeshs = Foreground.GetComponentsInChildren<tk2dTextMesh>(true);
            foreach (tk2dTextMesh view in textmeshs)
            {
                view.color = new Color(view.color.r, view.color.g, view.color.b, color.a);
                view.color2 = new Color(view.color2.r, view.color2.g, view.color2.b, color.a);
            }

            tk2dSlicedSprite[] slicedsprites = Foreground.GetComponentsInChildren<tk2dSlicedSprite>(true);
            foreach (tk2dSlicedSprite view in slicedsprites)
            {
                view.color = new Color(view.color.r, view.color.g, view.color.b, color.a);
            }

        }
    }

    /// <summary>
    /// Same as the show handler: the tweened colour replaces the background colour whole.
    /// </summary>
    protected virtual void OnHideBackColorUpdate(Color color)
    {
        Background.color = color;

    }

    protected virtual void OnHideForeColorUpdate(Color color)
    {
        Foreground.color = new Color(Foreground.color.r, Foreground.color.g, Foreground.color.b, color.a);

        // HideAnimation.Foreground is non-null whenever this runs, because the handler is wired
        // only when foreground parameters exist.
        if (HideAnimation.Foreground.ColorRecursively)
        {
            tk2dSprite[] sprites = Foreground.GetComponentsInChildren<tk2dSprite>(true);
            foreach (tk2dSprite view in sprites)
            {
                view.color = new Color(view.color.r, view.color.g, view.color.b, color.a);
            }

            tk2dTextMesh[] textmeshs = Foreground.GetComponentsInChildren<tk2dTextMesh>(true);
            foreach (tk2dTextMesh view in textmeshs)
            {
                view.color = new Color(view.color.r, view.color.g, view.color.b, color.a);
                view.color2 = new Color(view.color2.r, view.color2.g, view.color2.b, color.a);
            }

            tk2dSlicedSprite[] slicedsprites = Foreground.GetComponentsInChildren<tk2dSlicedSprite>(true);
            foreach (tk2dSlicedSprite view in slicedsprites)
            {
                view.color = new Color(view.color.r, view.color.g, view.color.b, color.a);
            }
        }
    }

    /// <summary>
    /// Public because iTween invokes it by name; StartShow also calls it directly when there is
    /// nothing to animate.
    /// </summary>
    public void OnForeComplete()
    {
        OnPanelShowed();
    }

    /// <summary>
    /// Deactivation happens before the hook, so an override of OnPanelHided runs with the object
    /// already inactive.
    /// </summary>
    public virtual void OnBackComplete()
    {
        gameObject.SetActive(false);
        OnPanelHided();
    }

    /// <summary>
    /// Returns {index of largest, index of smallest}. Ties go to the earliest index because only
    /// strict comparisons replace a candidate. Index 0 is read without a check, so the array must
    /// not be empty. Example: {-1, 0.5, 0.5, 0.2} gives {1, 0}.
    /// </summary>
    private int[] GetMaxMinIndex(float[] times)
    {
        var maxindex = 0;
        var minindex = 0;
        float max = times[0];
        float min = times[0];
        for (var i = 1; i < times.Length; i++)
        {
            if (times[i] > max)
            {
                max = times[i];
                maxindex = i;
            }

            if (times[i] < min)
            {
                min = times[i];
                minindex = i;
            }
        }

        return new[] { maxindex, minindex };
    }
}
