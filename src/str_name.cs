/*
 * Holds a skin's display name and a material for that skin.
 */
using UnityEngine;

public class str_name : MonoBehaviour
{
    public string skinName;

    public Material mat_ps;
}
