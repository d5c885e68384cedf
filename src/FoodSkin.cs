/*
 * Food skin asset type with no data beyond Skin, created from the Shop/Skin menu.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "New Food", menuName = "Shop/Skin/Create Food")]
public class FoodSkin : Skin
{
}
