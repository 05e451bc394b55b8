using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns effect prefabs looked up by name. The first match wins, so duplicate names always use the
/// earliest entry.
/// </summary>
public class SpriteEffectCreator : MonoBehaviour
{
    //A single instance of SpriteeffectCreator - static ensures no copys exist
    public static SpriteEffectCreator instance;

    //Class is serialized for debug purposes
    [System.Serializable]
    public class Effect
    {
        //Name and ref to effect gameobject
        public string name;
        public GameObject effect;
    }

    //Probably the most useful thing in this script, a list of our effects.
    [SerializeField]
    public List<Effect> effects;

    void Start()
    {
        //Assign our effect creation to a singleton instance
        if (instance == null)
        {
            // Only the first creator to start registers. Since this runs in Start, callers in
            // other Awake methods still see null.
            instance = this;
        }
    }

    //This function outputs an in game object at the location of the function call with its' selected rotation
    public void CreateSpriteEffect(string spriteEffect, Vector3 position, Quaternion rotation)
    {
        //For every effect object in object list
        foreach (Effect e in effects)
        {
            //If name matches name of object create it and set parent to object
            if (e.name == spriteEffect)
            {
                GameObject effect = Instantiate(e.effect, position, rotation);
                // Parenting after Instantiate keeps world position and rotation. The effect then
                // goes when this creator is destroyed.
                effect.transform.parent = this.transform;
                //Note to self return as breaks loop
                return;
            }
        }

        //Debug
        Debug.LogError("Sprite effect: " + spriteEffect + " could not be found, please check the spelling!");
    }

    //As above but with a scale applied to the effect
    public void CreateSpriteEffect(string spriteEffect, Vector3 position, Quaternion rotation, Vector3 scale)
    {
        foreach (Effect e in effects)
        {
            //Create sprite and fit it to the appropriate scale
            if (e.name == spriteEffect)
            {
                GameObject effect = Instantiate(e.effect, position, rotation);
                // Scale is applied before parenting, and assigning a parent keeps world size. The
                // given scale is therefore the effect's world size, not a size relative to this
                // creator.
                effect.transform.localScale = scale;
                effect.transform.parent = this.transform;
                return;
            }
        }

        //Debug
        Debug.LogError("Sprite effect: " + spriteEffect + " could not be found, please check the spelling!");
    }

    //This Function can return a gameobject, which is great when code changes dynamic aspects over time. As the object is returned we know exactly when its done with.
    public GameObject CreateSpriteEffectReturnGameobject(string spriteEffect,Vector3 position, Quaternion rotation, Vector3 scale, GameObject Actor)
    {
        //For effect in object list
        foreach (Effect e in effects)
        {
            //If correct name create object, parent it to the actor and return it.
            if (e.name == spriteEffect)
            {
                GameObject effect = Instantiate(e.effect, position, rotation);
                effect.transform.localScale = scale;
                // Actor must not be null. The effect follows Actor and is destroyed with it.
                effect.transform.parent = Actor.transform;
                // The caller gets the instance so it can change or remove it later. Callers must
                // check for null, which is returned when the name is not found.
                return effect;
            }
        }

        //Debug
        Debug.LogError("Sprite effect: " + spriteEffect + " could not be found, please check the spelling!");
        //Return nothing if a bug occurs
        return null;
    }
}
