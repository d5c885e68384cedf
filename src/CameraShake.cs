using UnityEngine;

/// <summary>
/// Shakes the camera's local position by up to the given amount for a short time, then puts it back
/// where it rests.
/// </summary>
public class CameraShake : Singleton<CameraShake>
{
    [SerializeField] private float duration = 0.3f;

    private Vector3 restPosition;
    private float amount;
    private float timeLeft;

    protected override void Awake()
    {
        base.Awake();
        restPosition = transform.localPosition;
    }

    public void Shake(float amount)
    {
        this.amount = amount;
        timeLeft = duration;
    }

    void Update()
    {
        if (timeLeft <= 0) return;

        timeLeft -= Time.deltaTime;
        if (timeLeft > 0)
            transform.localPosition = restPosition + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
        else
            transform.localPosition = restPosition;
    }
}
