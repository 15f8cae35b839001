/*
 * Pans the main camera sideways by dragging when type is 0. In any other type, this object follows
 * the camera's x at a fifth of its rate. A drag starts only when the pointer ray hits no 3D
 * collider. On release, the camera glides back to x = -0.5 at a fixed speed, and a new drag
 * cancels that glide.
 */
using UnityEngine;
using DG.Tweening;
public class CameraGamePlay : MonoBehaviour {
    private Vector3 Origin;
    private Vector3 Diference;
    private bool Move;
    private bool isMoveZero;
    Tween moveCam;
    public int type;
	
	// Update is called once per frame
	void Update () {
        if (type==0) //type of moving camera
        {
            Ray touch = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && !Physics.Raycast(touch))
            {
                // This is the pointer's offset from the camera in world units. Subtracting it from
                // Origin keeps the grabbed world point under the finger while the camera moves.
                Diference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - Camera.main.transform.position;
                if (!Move)
                {
                    Move = true;
                    moveCam.Kill(false);
                    isMoveZero = false;
                    Origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
            }
            else if (Input.GetMouseButton(0) && !Physics.Raycast(touch))
            {

                Diference = Camera.main.ScreenToWorldPoint(Input.mousePosition) - Camera.main.transform.position;
                if (!Move)
                {
                    Move = true;
                    moveCam.Kill(false);
                    isMoveZero = false;
                    Origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
            }
            else
            {
                Move = false;
                if (!isMoveZero)
                {
                    isMoveZero = true;
                    // SetSpeedBased turns 4 into a speed in units per second rather than a
                    // duration. isMoveZero keeps this tween from being restarted on every idle
                    // frame.
                    moveCam = Camera.main.transform.DOMoveX(-0.5f, 4f).SetEase(Ease.Linear).SetSpeedBased(true);
                }
            }
            if (Move)
                Camera.main.transform.position = new Vector3(Mathf.Clamp(Origin.x - Diference.x, -1.8f, 4.4f), 0f, -10f);
        }
		else //type of moving camera result
		{
			// For example, a camera at 4.4 gives 0.88 and a camera at -1.8 gives -0.36.
			transform.position = new Vector3(Mathf.Clamp(Camera.main.transform.position.x / 5, -1.2f, 2.0f), 0, -10f);
		}
       
	}
}
