using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies of one prefab: Spawn reuses a copy that has gone inactive, or makes a new one.
/// </summary>
public class GameObjectPool
{
	private GameObject prefab;
	private List<GameObject> copies = new List<GameObject> ();

	public GameObjectPool (GameObject prefab)
	{
		this.prefab = prefab;
	}

	public GameObject Spawn (Vector3 position, Quaternion rotation)
	{
		return Spawn (position, rotation, true);
	}

	/// <summary>
	/// With activateChildren false only the copy itself is made active; its children keep their
	/// own state.
	/// </summary>
	public GameObject Spawn (Vector3 position, Quaternion rotation, bool activateChildren)
	{
		copies.RemoveAll (c => c == null);
		GameObject go = copies.Find (c => !c.active);
		if (go == null) {
			go = Object.Instantiate (prefab, position, rotation) as GameObject;
			copies.Add (go);
		} else {
			go.transform.position = position;
			go.transform.rotation = rotation;
		}
		go.SetActive (true);
		if (activateChildren) {
			for (int i = 0; i < go.transform.childCount; i++) {
				go.transform.GetChild (i).gameObject.SetActive (true);
			}
		}
		return go;
	}
}
