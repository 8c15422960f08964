using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the carousel panel: one panel per language, one shown at a time; Next and Previous step
/// through them and tapping the shown panel picks its language.
/// </summary>
public class LanguageCarousel : MonoBehaviour
{
	private readonly List<GameObject> panels = new List<GameObject>();
	private int shown;

	public void BuildsPanels(string[] languages, int startingIndex)
	{
		var settingsScene = (SettingsScene)FindObjectOfType(typeof(SettingsScene));

		foreach (var language in languages)
		{
			var lang = language;
			var panel = new GameObject(lang);
			panel.transform.SetParent(transform);
			panel.AddComponent<Text>().text = lang;
			panel.AddComponent<Button>().onClick.AddListener(() => settingsScene.SetLanguage(lang));
			panels.Add(panel);
		}

		shown = startingIndex;
		Show();
	}

	public void Next()
	{
		shown = (shown + 1) % panels.Count;
		Show();
	}

	public void Previous()
	{
		shown = (shown + panels.Count - 1) % panels.Count;
		Show();
	}

	private void Show()
	{
		for (int i = 0; i < panels.Count; i++)
		{
			panels[i].SetActive(i == shown);
		}
	}
}
