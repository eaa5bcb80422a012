/*
 * Keeps one language's objects by destroying the other set at start: the English set when the
 * system language is Korean, otherwise the Korean set.
 */
using UnityEngine;

public class LocalizingKorean : MonoBehaviour {
	public GameObject[] englishContents;
	public GameObject[] koreaContents;

	void Start()
	{
		SetLanguage();
	}

	private void SetLanguage()
	{
		if (Application.systemLanguage.ToString() == "Korean") {
			for (int j = 0; j < englishContents.Length; j++) {
				Destroy(englishContents[j]);
			}
		} else {
			for (int i = 0; i < koreaContents.Length; i++) {
				Destroy(koreaContents[i]);
			}
		}
		
	}
	
	public void FontChange1()
	{
	}
	
	public void FontChange2()
	{
	}
}
