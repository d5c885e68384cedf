/*
 * Keeps the score, combo multiplier, rage mode and level label for a run. Each score change
 * restarts the combo wait timer. Update then builds the combo up while scoring continues and lets
 * it decay once scoring stops. A combo of 5 or more switches rage on, and dropping below 5
 * switches it off, announced through OnRageMode. Level and best score are saved to PlayerPrefs
 * when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : Singleton<ScoreManager>
{
    public delegate void OnRageModeAction(bool active);
    public event OnRageModeAction OnRageMode;

    public bool Rage => rageMode;

    public int Score
    {
        get => score;
        set
        {
            comboWaitTimer = 0;
            // The stored value adds combo minus one to the assigned value. At combo 1 the
            // assignment is stored unchanged, so Awake's 0 stays 0.
            score = value + combo - 1;
            scoreText.text = Score.ToString();
            scoreAnim.SetTrigger("Up");
        }
    }

    public int BestScore
    {
        get
        {
            // Reading the best score reloads it from PlayerPrefs and, if the current score beats
            // it, saves the current score first.
            bestScore = PlayerPrefs.GetInt("bestScore", 0);
            if (Score > bestScore) BestScore = Score;
            return bestScore;
        }
        private set
        {
            bestScore = value;
            PlayerPrefs.SetInt("bestScore", bestScore);
        }
    }

    public int Combo
    {
        get => combo;
        private set
        {
            combo = value;

            comboText.text = "x" + combo;

            // A rage-on event fires on every combo assignment of 5 or more, and Player ignores the
            // repeats.
            if (combo >= 5) ActivateRage();
            else if (rageMode == true) StopRage();


            // Colors are indexed by combo, so covering combo 5 takes six entries. Combos past the
            // end of the array keep the last color applied.
            if (combo < comboColors.Length)
            {
                comboFill.color = comboColors[combo];
                comboText.color = comboColors[combo];

            }
            comboAnim.SetTrigger("Up");
        }
    }

    public int Level
    {
        get => level;
        set
        {
            level = value;
            levelText.text = "关卡 " + level.ToString();
        }
    }

    [SerializeField] private float comboDecreaseSpeed = 0.5f;
    [SerializeField] private float comboIncreaseSpeed = 0.3f;
    [SerializeField] private float comboWaitTime = 0.5f;

    [Header("UI")]
    [SerializeField] private Text levelText;
    [SerializeField] private Text scoreText;
    [SerializeField] private Text comboText;
    [SerializeField] private Image comboFill;
    [SerializeField] private Color[] comboColors;
    [Header("Animators")]
    [SerializeField] private Animator scoreAnim;
    [SerializeField] private Animator comboAnim;

    private int score;
    private int combo = 1;
    private int level;
    private float comboCounter;
    private float comboWaitTimer;
    private float comboDecreaseTimer = 1;
    private bool rageMode;
    private int bestScore;

    protected override void Awake()
    {
        base.Awake();
        Score = 0;
        Combo = 1;
        Level = PlayerPrefs.GetInt("level", 1);
        comboCounter = 0;
        comboWaitTimer = comboWaitTime;
    }

    void Update()
    {
        // Releasing the mouse pushes the wait timer to its limit, so the combo starts decaying at
        // once rather than after comboWaitTime.
        if (Input.GetMouseButtonUp(0)) comboWaitTimer = comboWaitTime;
        UpdateCombo();

        // Records the highest combo reached in UIGameplay, so a UIGameplay must exist in the
        // scene.
        if (FindObjectOfType<UIGameplay>().curCombo < combo) FindObjectOfType<UIGameplay>().curCombo = combo;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        PlayerPrefs.SetInt("level", level);

        if (Score > BestScore) BestScore = Score;
    }

    void UpdateCombo()
    {
        comboWaitTimer += Time.deltaTime;

        // Decay phase, entered when the score has not changed within comboWaitTime. At speed 0.5
        // the counter drains from 1 to 0 in 2 seconds; combo then drops by one and the counter
        // refills to 1, so each step takes 2 seconds. At combo 1 the counter just empties.
        if (comboWaitTimer >= comboWaitTime)
        {
            if (comboCounter > 0)
            {
                comboCounter -= Time.deltaTime * comboDecreaseSpeed;

                if (comboCounter <= 0)
                {
                    comboCounter = 0;
                    if (Combo > 1)
                    {
                        Combo--;
                        if (Combo >= 1) comboCounter = 1;
                    }
                }
            }
        }
        else
        {
            // Build phase: at speed 0.3 the counter fills in about 3.3 seconds of continued
            // scoring, then combo rises by one and the counter restarts. At combo 5 the counter
            // fills and stays full.
            if (Combo <= 5)
            {
                if (comboCounter < 1) comboCounter += Time.deltaTime * comboIncreaseSpeed;
                if (comboCounter >= 1 && Combo < 5)
                {
                    comboCounter = 0;
                    Combo++;
                }
            }
        }

        // The bar moves 20% of the way toward the counter each frame.
        comboFill.fillAmount = Mathf.Lerp(comboFill.fillAmount, Mathf.Clamp(comboCounter, 0, 1), 0.2f);
    }

    void ActivateRage()
    {
        rageMode = true;
        OnRageMode?.Invoke(true);
    }

    void StopRage()
    {
        rageMode = false;
        OnRageMode?.Invoke(false);
    }

    public void ResetCombo()
    {
        // This call always announces rage off, even when rage was not active. The Combo assignment
        // below then finds rageMode false and raises nothing more.
        StopRage();
        Combo = 1;
        comboCounter = 0;
    }
}
