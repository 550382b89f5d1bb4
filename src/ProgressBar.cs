/*
 * Shows a fraction as the x scale of Bar, either instantly or tweened at a fixed rate with an
 * optional callback when done.
 */
using UnityEngine;

public class ProgressBar: MonoBehaviour
{
    public float Total
    {
        get
        {
            return total;
        }
        set
        {
            // The lower bound of 1 keeps current/total from dividing by zero.
            total = Mathf.Clamp(value, 1, int.MaxValue);
        }
    }

    public float Current
    {
        get
        {
            return current;
        }
        set
        {
            // Clamped against the total at the moment of setting, so set Total before Current.
            current = Mathf.Clamp(value, 0, total);
        }
    }

    public Transform Bar;

    [SerializeField]
    private float current;

    public float Speed = 0.5f;

    [SerializeField]
    private float total = 100;

    public void UpdateProgress()
    {
        // Example: current 30 and total 120 give an x scale of 0.25, with y and z forced to 1.
        Bar.localScale = new Vector3(current/total, 1, 1);
    }

    public void UpdateProgress(System.Action callback)
    {
        // The "speed" option sets a rate instead of a duration, so bigger changes take longer. The
        // callback travels as oncompleteparams to OnOperationComplete, which skips it when null.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", Bar.localScale,
                "to", new Vector3(current / total, 1, 1),
                "speed", Speed,
                "easetype", iTween.EaseType.linear,
                "onupdate", "OnScaleUpdate",
                "oncomplete", "OnOperationComplete",
                "oncompleteparams", callback));
    }

    void OnScaleUpdate(Vector3 scale)
    {
        Bar.localScale = scale;
    }

    void OnOperationComplete(System.Action callback)
    {
        if (callback != null)
        {
            callback();
        }
    }
}
