using UnityEngine;

/// <summary>
/// One timed stage of an ability. order is the stage's position within that ability.
/// </summary>
[System.Serializable]
public class ActionUnit
{
    
    //What ability does this action unit belong to?
    public Ability ability;

    //What stage of an ability does this action have? 
    public int order;

    //How long does it last?
    public float setDuration;
    
    //Pass in the ability, the order of the action and its duration
    public ActionUnit(Ability _ability, int _order, float _setDuration)
    {
        ability = _ability;
        order = _order;
        setDuration = _setDuration;
    }
    
    public void Indentify()
    {
        Debug.Log(this + ", " + ability + ", " + order + ", " + setDuration);
    }
    
}
