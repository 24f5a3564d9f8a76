/*
 * Close destroys the whole object this component sits on.
 */
using UnityEngine;

public class Screen : MonoBehaviour
{
	public void Close()
	{
		Destroy(gameObject);
	}
}
