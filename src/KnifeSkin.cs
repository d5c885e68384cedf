/*
 * A Skin subtype with no extra members, creatable from the Shop asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Knife", menuName = "Shop/Skin/Create Knife")]
public class KnifeSkin : Skin
{
}
