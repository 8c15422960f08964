using UnityEngine;

/// <summary>
/// Receives "Pat" and "FastPee" from CamRecord and sets the face's Animator state.
/// </summary>
public class WoofyFace : MonoBehaviour
{
	public void Pat()
	{
		GetComponent<Animator>().SetInteger("State", 1);
		Invoke("StopPat", 0.25f);
	}

	public void FastPee()
	{
		GetComponent<Animator>().SetInteger("State", 2);
	}

	private void StopPat()
	{
		GetComponent<Animator>().SetInteger("State", 0);
	}
}
