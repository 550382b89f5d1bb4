/*
 * Base for panels: a GUI camera, plus a Status only subclasses set.
 */
using UnityEngine;

public abstract class PanelBase : MonoBehaviour
{
	public Camera GUICamera;

	public PanelStatus Status { get; protected set; }

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}
}
