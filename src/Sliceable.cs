/*
 * SliceableData is a food skin carrying the two colors Player.Cut uses for slice particles.
 * Sliceable attaches that data to a scene object and records when the object has been cut.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New SliceableData", menuName = "Create SliceableData")]
public class SliceableData : Skin
{
    public Color colorA;
    public Color colorB;
    public float distance;
}

public class Sliceable : MonoBehaviour
{
    public SliceableData Data => data;
    [SerializeField] private SliceableData data;
    [HideInInspector]
    public bool isSliced = false;
}
