using UnityEngine;

/// <summary>
/// A menu root that hands over to another menu, MyContentsToDisplay.
/// </summary>
public class MyBehaviour : MonoBehaviour
{
	public GameObject MyContentsToDisplay;

	public void DisplayContents ()
	{
		gameObject.SetActive (false);
		MyContentsToDisplay.SetActive (true);
	}
}
