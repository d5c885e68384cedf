/*
 * Holds player values as plain public fields with no logic, and the Serializable attribute lets
 * the whole object be serialized as one unit.
 */
using System.Collections.Generic;

[System.Serializable]
class Data
{
    public int i_level, i_best, i_money;
    
    public int index;    
    public bool max;
    public int i_selectedSkin;
    public bool bl_setVibrate;
    public List<int> skins;

    public bool pushnotstart;
    public bool accept;

    
}
