/*
 * Base for the data that scorers and selectors read; carries the behaviour state that the
 * selectors branch on.
 */
using UnityEngine;

namespace UtilityAI
{
	public abstract class UNode
	{
		public AIBehaviour aIBehaviour;
	}
}
