/*
 * Reads and writes the text of the tk2dTextMesh that RequireComponent keeps on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class Label : MonoBehaviour
{
	public string Text
	{
		get { return GetComponent<tk2dTextMesh>().text; }
		set { GetComponent<tk2dTextMesh>().text = value; }
	}
}
