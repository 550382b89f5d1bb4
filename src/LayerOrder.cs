/*
 * Copies Order into the renderer's sorting order each frame, even in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LayerOrder : MonoBehaviour {
	public int Order;
	private void Update()
	{
		this.renderer.sortingOrder = Order;
	}
}
