/*
 * Persistent label that shows a time in seconds from a child named "Text".
 */
using UnityEngine;
using UnityEngine.UI;

public class UITimeDisplay : MonoBehaviour
{
	private Text txtRef;
	
	public void Awake()
	{
		txtRef = transform.Find("Text").GetComponent<Text>();
		
		DontDestroyOnLoad(gameObject);
	}
	
	public void setTime(float time)
	{
		// "F1" keeps one decimal, so 3.46 becomes "3.5s".
		txtRef.text = time.ToString("F1")+"s";
	}
}
