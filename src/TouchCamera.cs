/*
 * Pans an orthographic camera by mouse drag, and pans and zooms it with a two-finger pinch. Each
 * frame, Update compares pointer positions with those stored from the last frame, moves the
 * transform by the difference in world units, then stores the new positions. The first frame of
 * any gesture only records positions.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour {

    private Vector2 oldTouchVector;
    private float oldTouchDistance;                         //两指间的距离
    /// <summary>
    /// An entry in [0] alone marks a drag, and entries in both mark a pinch.
    /// </summary>
    private Vector2?[] oldTouchPositions = {
                                               null,
                                               null
                                           };
    void Update() {
        if (Input.GetMouseButtonUp(0)) {                          //   触摸或鼠标抬起了。
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        }
        if (Input.GetMouseButton(0)) {                     //    鼠标操作
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null) {
                oldTouchPositions[0] = Input.mousePosition;
                oldTouchPositions[1] = null;
            } else {
                Vector2 newTouchPosition = Input.mousePosition;
                // 2 * orthographicSize / pixelHeight gives world units per pixel: size 5 at 1000
                // px gives 0.01, so a 100 px drag moves the camera 1 unit, against the drag.
                transform.position += transform.TransformDirection(((Vector2)(oldTouchPositions[0] - newTouchPosition)) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2);
                oldTouchPositions[0] = newTouchPosition;
            }
        } else if (Input.touchCount >= 2) {           //    触屏操作
            if (oldTouchPositions[1] == null) {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;
                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;
            } else {//     拖动和伸缩
                Vector2 screen = new Vector2(GetComponent<Camera>().pixelWidth, GetComponent<Camera>().pixelHeight);
                Vector2[] newTouchPositions = {
                                                  Input.GetTouch(0).position,
                                                  Input.GetTouch(1).position
                                              };
                Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                float newTouchDistance = newTouchVector.magnitude;
                // Both touches summed, minus the screen size, is twice the midpoint's offset from
                // the centre, so this moves the camera onto the world point under the old
                // midpoint.
                transform.position += transform.TransformDirection(((Vector2)(oldTouchPositions[0] + oldTouchPositions[1]) - screen) * GetComponent<Camera>().orthographicSize / screen.y);
                // Spreading the fingers from 100 to 200 px halves the size, which zooms in.
                GetComponent<Camera>().orthographicSize *= oldTouchDistance / newTouchDistance;
                // Stepping back by the new midpoint's offset at the new size keeps that world
                // point under the fingers.
                transform.position -= transform.TransformDirection(((newTouchPositions[0] + newTouchPositions[1] - screen) * GetComponent<Camera>().orthographicSize / screen.y));
                oldTouchPositions[0] = newTouchPositions[0];
                oldTouchPositions[1] = newTouchPositions[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;
            }
        }
    }
}
