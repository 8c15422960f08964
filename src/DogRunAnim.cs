/*
 * Sets its sprite's render queue in Start; Run jumps the sprite to local x 0 in one step, keeping
 * y and z.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogRunAnim : MonoBehaviour
{
    private RectTransform rectTransform;
    private bool running;

    void Start()
    {
        GetComponent<SpriteRenderer>().material.renderQueue = 5000;
        rectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
    }

    public void Run()
    {
        var movePosition = rectTransform.localPosition;
        movePosition.x = 0;
        rectTransform.localPosition = movePosition;
    }
}
