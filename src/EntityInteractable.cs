/*
 * Entity subtype with no members of its own; it inherits the Model child lookup in Awake.
 */
using UnityEngine;

public class EntityInteractable : Entity
{



}
