using UnityEngine;

public abstract class PanelGroupBase : MonoBehaviour
{
    protected PanelGroupBase()
    {
    }

    /// <summary>
    /// True only if this object and all its parents are active.
    /// </summary>
    public bool Visible
    {
        get { return gameObject.activeInHierarchy; }
    }
}
