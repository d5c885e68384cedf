/*
 * One goal slot in the level's target panel, showing a food icon and a fill bar that rises as
 * matching slices score. It sets the animator's Complete flag once points reach the goal.
 * SetAimData must run before Points is written, so that fillGoal is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimHolder : MonoBehaviour
{
    [SerializeField] private Image fill;
    [SerializeField] private Animator anim;
    [SerializeField] private Image icon;

    private int fillGoal;
    private int points;
    private SliceableData sliceableData;

    public bool IsFull => points >= fillGoal;

    public bool MatchAndReady(SliceableData sliceableData)
    {
        // Compares by reference, so only the same SliceableData asset matches, and a full holder
        // refuses further points.
        return sliceableData == this.sliceableData && points < fillGoal;
    }

    public int Points
    {
        get => points;
        set
        {
            points = value;
            // The fill is the fraction of the goal reached; for example, 25 of 50 points gives
            // 0.5.
            fill.fillAmount = (float)points / fillGoal;
            if (points >= fillGoal) anim.SetBool("Complete", true);
        }
    }

    public void SetAimData(SliceableData sliceableData, int goal)
    {
        fillGoal = goal;
        this.sliceableData = sliceableData;
        Points = 0;
        icon.sprite = sliceableData.Icon;
    }
}
