/*
 * Keeps one instance: a static counter tracks started copies, and each extra copy takes back its
 * count and destroys its game object.
 */
using UnityEngine;

public class WwiseGlobalInstanceController : MonoBehaviour
{
	private static int instances = 0;

	private void Start()
	{
		instances++;

		if (instances > 1)
		{
			instances--;
			Object.Destroy(gameObject);
		}
	}
}
