/*
 * Keeps a dog tag turned to match a separate angleFind object every frame. On the first Update
 * that object is either pushed by random sideways forces every 2 to 6.5 s, or in the slow-motion
 * scene rocked by chained iTween rotations.
 */
using System.Collections;
using UnityEngine;

public class DogTag : MonoBehaviour
{
    public GameObject angleFind;
    private RectTransform rectTransform;
    private bool init;
    public bool sloMo; // Is the dogtag in Slow motion scene

    void Update()
    {
        if (init == false)
        {
            init = true;
            rectTransform = GetComponent<RectTransform>();
				
            if (sloMo == false)
            {
                ApplyForce();
            }	
            else
            {
                Rotate(-0.2f);
            }
        }
        rectTransform.transform.rotation = angleFind.transform.rotation;
    }

    // Apply Force to the dog tag to make it wobble from side-to-side
    void ApplyForce()
    {
        angleFind.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-200f, 200f), 0, 0));
        Invoke("ApplyForce", Random.Range(2f, 6.5f));
    }

    // For spin animation
    void Rotate(float angle)
    {
        // Each rotation chains the next through oncomplete. Starting from -0.2 the amounts run
        // -0.2, 0.4, -0.4, 0.4, and so on, so the first swing is half the size of the rest.
        var rotAmount = -angle;
        if (angle == -0.2f)
        {
            rotAmount = 0.4f;
        }
        Hashtable args = new Hashtable();
        args.Add("z", angle);
        args.Add("time", 2f);
        args.Add("easetype", "easeinoutquad");
        args.Add("oncomplete", "Rotate");
        args.Add("oncompleteparams", rotAmount);
        args.Add("oncompletetarget", gameObject);
        iTween.RotateBy(angleFind, args);
    }
}
