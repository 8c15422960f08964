/*
 * Plays a quarter-second bark when it receives BarkAnim, by setting the Animator's State parameter
 * to 1 and back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogBarkAnim : MonoBehaviour
{
    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        GetComponent<SpriteRenderer>().material.renderQueue = 5000;
    }
		
    public void BarkAnim()
    {
        animator.SetInteger("State", 1);
        Invoke("StopBark", 0.25f);
    }
		
    private void StopBark()
    {
        animator.SetInteger("State", 0);
    }
}
