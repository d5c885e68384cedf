/*
 * Drives the knife character: it moves forward at a set speed in physics steps and reacts to
 * trigger contacts by tag. It slices objects tagged Slice, loses combo on Desk, breaks on Metal
 * and wins on Finish. Slicing feeds ScoreManager and LevelAim, while ScoreManager's rage event
 * speeds up the slice animation and shows a blur. ActivateKnife opens a 0.1 second window in which
 * the knife collider is enabled. KnifeDown and KnifeUp set the animator's Slice flag.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public bool StaticFirstTouch = true;
    public enum DeathType
    {
        Animation,
        BreakKnife
    }
    [SerializeField] private DeathType deathType;

    [SerializeField] private SpriteRenderer blurEffect;

    [Header("Components")]
    [SerializeField] private Knife myKnife;
    [SerializeField] private Animator anim;
    [SerializeField] private Collider knifeCollider;
    [SerializeField] private Rigidbody rb;
    [SerializeField] private float maxSpeed = 3;

    private float speed;
    private bool isSlicing;
    [SerializeField] private ParticleSystem sliceParticles = new ParticleSystem();
    private SliceableData lastSliceData;
    private bool rage;

    public GameObject hud;
    public GameObject gamePlay;
    public GameObject menu;

    void Start()
    {
        speed = maxSpeed;
        anim.SetFloat("Slicing Speed", 0.8f);

        if (blurEffect != null) blurEffect.enabled = false;

        Singleton<ScoreManager>.Instance.OnRageMode += RageModeHandle;
    }

    void Update()
    {
        // Pressing F runs the same win path as reaching the Finish trigger.
        if (Input.GetKeyDown(KeyCode.F))
        {
            Finish();
            Singleton<GameManager>.Instance.GameOver(true);

        }
    }

    void FixedUpdate()
    {
        // Break and Finish set speed to zero, which stops forward motion while physics keeps
        // running.
        rb.MovePosition(transform.position + Vector3.forward * speed * Time.fixedDeltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Slice")
        {
            Cut(other.gameObject);
        }
        else if (other.tag == "Desk")
        {
            Hit();
            Vibrate.VibrateByTime(300);
        }
        else if (other.tag == "Metal")
        {
            Break();
            Vibrate.VibrateByTime(300);
        }
        else if (other.tag == "Finish")
        {
            Finish();
            Singleton<GameManager>.Instance.GameOver(true);
          
            other.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The rage flag ignores repeated events with the same state, so the animation speed switches
    /// between 0.8 and 1.2 only on a real change.
    /// </summary>
    void RageModeHandle(bool active)
    {
        if (active == true)
        {
            if (rage == false)
            {
                anim.SetFloat("Slicing Speed", 1.2f);

                if (blurEffect != null) blurEffect.enabled = true;

                rage = true;
            }
        }
        else
        {
            if (rage == true)
            {
                if (blurEffect != null) blurEffect.enabled = false;

                anim.SetFloat("Slicing Speed", 0.8f);
                rage = false;
            }
        }
    }

    void Cut(GameObject slice)
    {
        // Retagging first means this piece no longer matches the Slice tag, so it cannot be cut
        // twice.
        slice.tag = "Sliced";
        Rigidbody rb = slice.GetComponent<Rigidbody>();
        // The piece must carry a Rigidbody, and its parent must carry a Sliceable component.
        Sliceable sliceable = slice.transform.parent.GetComponent<Sliceable>();
        sliceable.isSliced = true;

        rb.isKinematic = false;
        rb.useGravity = true;

        // Launches the freed piece upward at 3 to 10 units per second, with random spin of up to
        // 60 on each axis.
        rb.velocity = Vector3.up * UnityEngine.Random.Range(3f, 10f);
        rb.angularVelocity = new Vector3(UnityEngine.Random.Range(-60f, 60f), UnityEngine.Random.Range(-60f, 60f), UnityEngine.Random.Range(-60f, 60f));

        // Particle colors are rebuilt only when the sliced food type differs from the previous
        // cut.
        if (lastSliceData == null || lastSliceData != sliceable.Data)
        {
            ParticleSystem.MainModule particlesMain = sliceParticles.main;
            particlesMain.startColor = new ParticleSystem.MinMaxGradient(sliceable.Data.colorA, sliceable.Data.colorB);
        }
        lastSliceData = sliceable.Data;

        sliceParticles.Play();

        // Adds the current combo, and ScoreManager's setter then also adds combo minus one. At
        // combo 3, a score of 10 therefore becomes 15.
        Singleton<ScoreManager>.Instance.Score += Singleton<ScoreManager>.Instance.Combo;
        Singleton<LevelAim>.Instance.AddPoints(sliceable.Data);
    }

    void Hit()
    {
        // Desk contact shakes the camera, plays the hit sound and drops the combo back to 1, which
        // also ends rage.
        anim.SetTrigger("Hit");
        Singleton<CameraShake>.Instance.Shake(0.5f);

        if (blurEffect != null) blurEffect.enabled = false;

        Singleton<ScoreManager>.Instance.ResetCombo();
        Singleton<SoundManager>.Instance.PlayHit();
    }

    public void Break()
    {
        speed = 0;
        anim.SetTrigger("Hit");
        Singleton<CameraShake>.Instance.Shake(0.5f);
        // BreakKnife freezes the animator and swaps in the broken knife model. The other death
        // type plays the animator's death by clearing Alive.
        if (deathType == DeathType.BreakKnife)
        {
            anim.enabled = false;
            if (myKnife == null) myKnife = GetComponentInChildren<Knife>();
            myKnife.Break();
            if (blurEffect != null) blurEffect.enabled = false;
        }
        else anim.SetBool("Alive", false);
        // Game over is reported for both death types.
        Singleton<GameManager>.Instance.GameOver(false);
        Singleton<SoundManager>.Instance.PlayLose();
    }

    void DeactivateKnife()
    {
        knifeCollider.enabled = false;
    }

    public void ActivateKnife()
    {
        knifeCollider.enabled = true;
        // The collider switches itself off 0.1 seconds later through DeactivateKnife.
        Invoke("DeactivateKnife", 0.1f);
    }

    public void Revive()
    {
        if (myKnife == null) myKnife = GetComponentInChildren<Knife>();
        myKnife.Revive();
        // Undoes both death types: it re-enables the animator that BreakKnife disabled and sets
        // Alive back for the animation death.
        anim.enabled = true;
        speed = maxSpeed;
        anim.SetBool("Alive", true);
    }

    public void Finish()
    {
        anim.SetTrigger("Finish");
        speed = 0;
    }

    public void FinishShake()
    {
        Singleton<CameraShake>.Instance.Shake(0.2f);
    }

    public void KnifeDown()
    {
        // On the first press only, the HUD is shown and the menu's animator receives Close.
        if (StaticFirstTouch == true)
        {
            hud.SetActive(true);
            menu.GetComponent<Animator>().SetTrigger("Close");
            StaticFirstTouch = false;
        }
        isSlicing = true;
        anim.SetBool("Slice", isSlicing);
        // While slicing, the blur shows only during rage, and KnifeUp always hides it.
        if (Singleton<ScoreManager>.Instance.Rage == true)
            if (blurEffect != null) blurEffect.enabled = true;
    }
    public void KnifeUp()
    {
        isSlicing = false;
        anim.SetBool("Slice", isSlicing);
        if (blurEffect != null) blurEffect.enabled = false;
    }
    public void KnifeDownVib()
    {
        print("KnifeDown");
        // A short vibration of 20, compared with 300 for desk and metal hits.
        Vibrate.VibrateByTime(20);
    }
}
