using UnityEngine;

/// <summary>
/// The player's car. Anim holds the Animation with the CarStart clip.
/// </summary>
public class FF_DragCarController : MonoBehaviour
{
	public GameObject Anim;
}
