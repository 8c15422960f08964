/*
 * Shows the number of pats left as the Text on its own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PatCount : MonoBehaviour
{
	public void DogPatted(int patsLeft)
	{
		GetComponent<Text>().text = "" + patsLeft;
	}
}
