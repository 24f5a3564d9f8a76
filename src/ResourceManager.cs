/*
 * Loads a prefab from a path built as resource/name, giving null when nothing is found there.
 */
using UnityEngine;

public class ResourceManager
{
	public static readonly ResourceManager sharedManager = new ResourceManager();

	public GameObject LoadPrefab(string resource, string name)
	{
		return Resources.Load<GameObject>(resource + "/" + name);
	}
}
