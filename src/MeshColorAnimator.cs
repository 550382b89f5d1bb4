/*
 * Tweens every vertex colour of a mesh from FromColor to ToColor using iTween. iTween calls
 * OnUpdateColor each step, and OnColorUpdated then removes this component.
 */
using UnityEngine;

public class MeshColorAnimator : MonoBehaviour
{
    public MeshFilter Sprite=null;
	
	public float time;

    public Color FromColor;

    public Color ToColor;

    public iTween.EaseType easetype = iTween.EaseType.linear;

	void Start ()
    {
        // iTween finds the onupdate and oncomplete callbacks by method name, so renaming those
        // methods breaks the tween.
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
        SetMeshColor(Sprite, color);
    }

    public static void SetMeshColor(MeshFilter filter, Color color)
    {
        // Reading MeshFilter.mesh gives this renderer its own mesh instance, so the change affects
        // only this object.
        var vertices = filter.mesh.vertices;
        // Mesh.colors needs one entry per vertex, so the array length follows the vertex count.
        var colors = new Color[vertices.Length];

        for (int i = 0; i < vertices.Length; i++)
            colors[i] = color;

        filter.mesh.colors = colors;
    }

    public void OnColorUpdated()
    {
        // Only this component is removed; the GameObject and its final colour stay.
        Destroy(this);
    }
}
