/*
 * Declares a static shared string, a text display field and a raycast result.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CheckPointValue : MonoBehaviour {

	public static string strSpine;
	public TextMesh tmValue;
	RaycastHit2D hitInfo;
}
