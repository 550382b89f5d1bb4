/*
 * Rotates the assigned camera by drag while the game status is Playing or Initialize, relative to
 * the pointer position and local Euler angles captured at the press.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Camera _camera;
    public Vector3 startPostion;
    public Vector3 startEuler;
    public bool CanMove;

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        if (GameController.Instance.Status != GameStatus.Playing
         && GameController.Instance.Status != GameStatus.Initialize)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            startPostion = Input.mousePosition;
            startEuler = _camera.transform.localRotation.eulerAngles;

            CanMove = false;
        }
        if (Input.GetMouseButton(0))
        {
            // A press turns into a drag only after the pointer moves more than 10 pixels, so a
            // plain tap never rotates the view.
            if (Vector2.Distance(startPostion, Input.mousePosition) > 10)
            {
                CanMove = true;
            }

            if (CanMove)
            {
                var delta = startPostion - Input.mousePosition;
                // Pitch changes 0.05 degrees per pixel of vertical drag and yaw 0.1 per horizontal
                // pixel; dragging 100 pixels left adds 10 degrees of yaw.
                var axis = startEuler + new Vector3(delta.y * 0.05f, delta.x * 0.1f, 0);

                // Pitch is kept strictly inside (-65, 0), (0, 65) or above 295, since Euler angles
                // wrap at 360; any other value is replaced by this object's own current X
                // rotation.
                if (axis.x < 0 && axis.x > -65) {}
                else if (axis.x > 0 && axis.x < 65) {}
                else if (axis.x > 65 && axis.x > 295) { }
                else axis.x = transform.rotation.eulerAngles.x;

                _camera.transform.localRotation = Quaternion.Euler(axis);
            }
        }
    }
}
