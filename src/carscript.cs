using UnityEngine;

/// <summary>
/// The player truck's state that the other gameplay scripts read.
/// </summary>
public class carscript : MonoBehaviour
{
	public static bool isGameOver = false;
	public static bool blnPause = false;
	public static float carInitialSpeed;
}
