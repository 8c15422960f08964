/*
 * Lets the player drag and pinch-resize a face overlay with touches, then passes its final scale
 * and position to MasterScript. One finger moves it after a 0.1 s delay, two fingers resize it,
 * and lifting all fingers resets both modes. Once a resize starts, moving stays off until all
 * fingers lift. SetInPlace stores the result and ends the face alignment scene.
 */
using UnityEngine;

public class FaceAlignment : MonoBehaviour
{
    private bool resizing;
    private float resizeDistance;
    private bool moving;


    void Update()
    {
        switch (Input.touchCount)
        {
            case 0:
                resizing = false;
                moving = false;
                // Cancels any queued StartMoving, so a brief touch does not turn on moving after
                // the fingers lift.
                CancelInvoke("StartMoving");
                break;
            case 1:
                Move();
                break;
            case 2:
                Resize();
                break;
            default:
                break;
        }
    }
		
    // Are they trying to drag it?
    void Move()
    {
        if (resizing == false) // Don't allow move /while resizing
        {
            if (moving == true)
            {
                // The bottom sixth of the screen is excluded; on a 1920-pixel-high screen, touches
                // at y ≤ 320 do not move the face.
                if (Input.GetTouch(0).position.y > Screen.height / 6f) // Don't allow movement into the buttons at the bottom
                {
                    // A z of 10 places the point 10 units in front of the main camera.
                    Vector3 pos = new Vector3 (Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10);
                    transform.position = Camera.main.ScreenToWorldPoint(pos);
                }
            }
            else
            {
                // Every one-finger frame before moving is on queues another StartMoving; the first
                // one to fire turns moving on.
                Invoke("StartMoving", 0.1f); // Stops it from charging into position when doing pinch zoom
            }
        }
    }
		
    void StartMoving()
    {
        moving = true;
    }
		
		
    // Resizing
    private void Resize()
    {
        if (resizing == false)
        {
            resizing = true;
            moving = false;
            // The first two-finger frame only records the finger spacing as a baseline.
            resizeDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
        }
        else
        {
            var currentResize = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            var desiredFaceSize = transform.localScale.x;

            if (currentResize > resizeDistance)
            {
                // The change follows how far the spacing moved since the last frame: 100 px wider
                // at a deltaTime of 0.016 adds 0.016 × 100 × 0.5 = 0.8, and the result is then
                // clamped to 0.6–1.5.
                desiredFaceSize += Time.deltaTime * (currentResize - resizeDistance) * 0.5f;
            }
            else
            {
                desiredFaceSize -= Time.deltaTime * (resizeDistance - currentResize) * 0.5f;
            }

            if (desiredFaceSize < 0.6f)
            {
                desiredFaceSize = 0.6f;
            }

            if (desiredFaceSize > 1.5f)
            {
                desiredFaceSize = 1.5f;
            }
				
            transform.localScale = new Vector3(desiredFaceSize, desiredFaceSize, 1);
            // The baseline moves to the current spacing, so each frame uses only that frame's
            // change.
            resizeDistance = currentResize;
        }
    }
		
    void StopResize()
    {
        resizing = false;
    }
		
    public void SetInPlace()
    {
        MasterScript masterScript = (MasterScript)FindObjectOfType(typeof(MasterScript));
        masterScript.faceScale = transform.localScale.x;
        masterScript.faceXPos = transform.position.x;
        masterScript.faceYPos = transform.position.y;

        FaceAlignmentScene faceAlignmentScene = (FaceAlignmentScene)FindObjectOfType(typeof(FaceAlignmentScene));
        faceAlignmentScene.EndScene();
    }
}
