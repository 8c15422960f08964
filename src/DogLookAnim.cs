/*
 * Makes a dog sprite look around by flipping its horizontal scale at random intervals of 0.5 to 5
 * s. On PopUp it rises at 800 units per second until its local y reaches -300.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogLookAnim : MonoBehaviour
{
    private bool moveUp;
    private RectTransform rectTransform;
    
    void Start()
    {
        GetComponent<SpriteRenderer>().material.renderQueue = 5000;
        rectTransform = GetComponent<RectTransform>();
        Invoke("Flip", Random.Range (0.5f, 5f));
    }
    
    void Update()
    {
        if (moveUp == true)
        {
            var newPos = rectTransform.localPosition;
            newPos.y += Time.deltaTime * 800;

            // The clamp stops the rise at -300; a sprite already above -300 is snapped down to it
            // on the first frame.
            if (newPos.y >= -300)
            {
                newPos.y = -300;
                moveUp = false;
            }
            
            rectTransform.localPosition = newPos;
        }
    }

    public void PopUp()
    {
        moveUp = true;
    }
	
    private void Flip()
    {
        var temp = transform.localScale;
        temp.x = -temp.x;
        transform.localScale = temp;
        Invoke("Flip", Random.Range (0.5f, 5f));
    }
}
