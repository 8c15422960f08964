using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the flag panel: one flag button per language, the rest hidden.
/// </summary>
public class SetUpFlags : MonoBehaviour
{
	public GameObject[] flags;

	public void SetUp(string[] languages)
	{
		var settingsScene = (SettingsScene)FindObjectOfType(typeof(SettingsScene));

		for (int i = 0; i < flags.Length; i++)
		{
			flags[i].SetActive(i < languages.Length);
			if (i < languages.Length)
			{
				var language = languages[i];
				flags[i].name = language;
				flags[i].GetComponentInChildren<Text>().text = language;
				flags[i].GetComponent<Button>().onClick.AddListener(() => settingsScene.SetLanguage(language));
			}
		}
	}
}
