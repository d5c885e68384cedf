/*
 * Sets up three food targets for the level and routes slice points to them. Start sizes one shared
 * goal from ScoreManager.Level and fills the panel with holders for randomly picked unlocked
 * foods. Each slice then adds a point to the first holder that still needs that food.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelAim : Singleton<LevelAim>
{
    public int aimBase = 10;

    public bool Complete
    {
        get
        {
            foreach (AimHolder curAim in aimHolders)
            {
                if (curAim.Points < goal) return false;
            }

            return true;
        }
    }

    [SerializeField] private Transform aimHolderPanel;
    [SerializeField] private GameObject aimHolderPrefab;

    private List<AimHolder> aimHolders = new List<AimHolder>();
    private int goal;

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        // The goal grows by aimBase per level within the range 20 to 160. With aimBase 10, level 3
        // gives 50, and level 15 gives 170, which is clamped to 160.
        goal = Mathf.Clamp(aimBase * Singleton<ScoreManager>.Instance.Level + 20, 20, 160);


        for (int i = 0; i < 3; i++)
        {
            AimHolder curHolder = Instantiate(aimHolderPrefab, aimHolderPanel).GetComponent<AimHolder>();
            // Picks may repeat. At least one food must be unlocked, and every unlocked food must
            // be a SliceableData, for the index and the cast to succeed.
            curHolder.SetAimData((SliceableData)Singleton<Assets>.Instance.UnlockedFood[UnityEngine.Random.Range(0, Singleton<Assets>.Instance.UnlockedFood.Count)], goal);
            aimHolders.Add(curHolder);
        }
    }

    public void AddPoints(SliceableData sliceableData)
    {
        foreach (AimHolder curHolder in aimHolders)
        {
            if (curHolder.MatchAndReady(sliceableData))
            {
                curHolder.Points++;
                return;
            }
        }
    }
}
