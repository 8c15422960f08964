/*
 * Slides a dog sprite into view and makes it bark. PopUp keeps one of the first two children,
 * destroys the other and sets a 500-unit move. Update then moves the object up or left at 800
 * units per second until that distance is used up, and snaps the moved axis to 500 or -500. Bark
 * plays a random bark when the audio object exists and broadcasts BarkAnim to this object and its
 * children.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogAnimMaster : MonoBehaviour
{
    private RectTransform rectTransform;
    private WoofyAudio woofyAudio;
    private GameObject woofyAudioObject;
    
    private float distanceToMove;
    private bool moveLeft;
    private bool moveUp;
    private bool moving;
    private float moveSpeed = 800f;
    
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        
        woofyAudioObject = GameObject.Find("WoofyAudio");

        if (woofyAudioObject != null)
        {
            woofyAudio = woofyAudioObject.GetComponent<WoofyAudio>();
        }
    }

    void Update()
    {
        if (moving == true)
        {
            var targetPosition = rectTransform.transform.localPosition;

            if (moveUp == true)
            {
                targetPosition.y += Time.deltaTime * moveSpeed;
            }

            if (moveLeft == true)
            {
                targetPosition.x -= Time.deltaTime * moveSpeed;
            }

            // The distance shrinks at the move speed, so a 500-unit move lasts 500 / 800 = 0.625
            // s.
            distanceToMove -= Time.deltaTime * moveSpeed;

            if (distanceToMove <= 0)
            {
                // Snapping removes the overshoot of the last frame, so the end position does not
                // depend on frame timing.
                if (moveLeft == true)
                {
                    targetPosition.x = -500f;
                }

                if (moveUp == true)
                {
                    targetPosition.y = 500f;
                }

                moving = false;
                moveUp = false;
                moveLeft = false;
            }
            
            rectTransform.transform.localPosition = targetPosition;
        }
    }

    public void PopUp(int dogNo)
    {
        distanceToMove = 500f;

        if (dogNo == 0)
        {
            // dogNo 0 keeps child 0 and moves up; any other value keeps child 1 and moves left.
            // Destroy takes effect at the end of the frame, so child indices still refer to the
            // same children during this call.
            Destroy(transform.GetChild(1).gameObject);
            Resources.UnloadUnusedAssets();
            transform.GetChild(0).gameObject.SetActive(true);
            moveUp = true;
        }
        else
        {
            Destroy(transform.GetChild(0).gameObject);
            Resources.UnloadUnusedAssets();
            transform.GetChild(1).gameObject.SetActive(true);
            moveLeft = true;
        }

        moving = true;
    }

    public void Bark()
    {
        if (woofyAudio != null)
        {
            woofyAudio.PlayRandomWoofyBark();
        }
        
        gameObject.BroadcastMessage("BarkAnim");
    }
}
