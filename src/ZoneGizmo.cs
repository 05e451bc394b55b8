using UnityEngine;

public class ZoneGizmo : MonoBehaviour
{
	CrowdControlAI CCAI;
	[SerializeField] [Range(0f, 10f)] private float radius = 4f;
	[SerializeField] [Range(0f, 2f)] private float yOffset = 0.5f;
	[SerializeField] private Color ZoneColor = Color.red;

	void Start()
	{
		CCAI = GetComponentInParent<CrowdControlAI>();
		radius = GetComponentInParent<CrowdControlAI>().zoneRange;
	}

	/// <summary>
	/// Reads zoneRange every frame so the gizmo follows radius changes made at runtime.
	/// </summary>
	private void LateUpdate()
	{
		radius = CCAI.zoneRange;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = ZoneColor;
		float angle = 0.0f;

		var x = radius * Mathf.Cos(angle);
		var z = radius * Mathf.Sin(angle);

		var start = transform.position + new Vector3(x, yOffset, z);
		var pos = start;

		// end keeps the point at angle zero so the last segment can close the outline.
		var end = pos;

		// Increment by 0.1 radians up to 2pi radians
		for (angle = 0.1f; angle < 2.0f * Mathf.PI; angle += 0.1f)
		{
			// Calculate X and Z
			x = radius * Mathf.Cos(angle);
			z = radius * Mathf.Sin(angle);

			// Find new position relative to game object
			pos = transform.position + new Vector3(x, yOffset, z);

			// Draw Line
			Gizmos.DrawLine(start, pos);

			// Set old position to new position for next call
			start = pos;
		}

		// The loop stops short of 2π, so this joins the final point back to the start.
		Gizmos.DrawLine(start, end);
	}
}
