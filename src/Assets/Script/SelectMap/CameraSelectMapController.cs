/*
 * Pans the select-map camera horizontally while the pointer drags over empty space, keeping its x
 * between -0.2 and 64.3.
 */
using UnityEngine;

public class CameraSelectMapController : MonoBehaviour {

    Vector3 Origin;
    Vector3 Diference;
    bool Move;

    public void SetPos(Vector3 posStage) {
        transform.position = new Vector3(posStage.x, 0, -10);
    }

    void Update() {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // A drag counts only when the ray from the pointer hits no collider, so tapping a button
        // does not pan.
        if (((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0)) && !Physics.Raycast(ray, out hit)) {
            Diference = (Camera.main.ScreenToWorldPoint(Input.mousePosition)) - Camera.main.transform.position;

            if (Move == false) {
                Move = true;
                Origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }
        else {
            Move = false;
        }

        if (Move) {
            // Origin is the world point grabbed at drag start. Subtracting the pointer's current
            // offset from the camera keeps that point under the pointer.
            Camera.main.transform.position = new Vector3(Mathf.Clamp(Origin.x - Diference.x, -0.2f, 64.3f), 0, -10);
        }
    }
}
