using UnityEngine;

/// <summary>
/// Sits on the gameplay "scriptObject" and holds the pools the guns spawn their rounds and shells
/// from, one for each prefab.
/// </summary>
public class createtrack : MonoBehaviour
{
	public GameObject bullet, shell, grenade, rocket, missile;
	public GameObjectPool bulletPool, shellPool, grenadesPool, rocketsPool, missilesPool;

	void Awake ()
	{
		bulletPool = new GameObjectPool (bullet);
		shellPool = new GameObjectPool (shell);
		grenadesPool = new GameObjectPool (grenade);
		rocketsPool = new GameObjectPool (rocket);
		missilesPool = new GameObjectPool (missile);
	}
}
