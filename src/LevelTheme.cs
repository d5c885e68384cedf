/*
 * Randomizes the level's look at Start. One random gradient colors the line renderer and sets the
 * fog to the gradient's start color, and an independent random sprite becomes the background. Both
 * arrays need at least one entry.
 */
using UnityEngine;

public class LevelTheme : MonoBehaviour
{
    [SerializeField] private LineRenderer lineRenderer;
    [Header("Backgound colors")]
    [SerializeField] private Gradient[] gradients;
    [SerializeField] private Sprite[] sprites;
    [SerializeField] private SpriteRenderer bg;

    void Start()
    {
        int random = Random.Range(0, gradients.Length);
        lineRenderer.colorGradient = gradients[random];
        RenderSettings.fogColor = gradients[random].Evaluate(0);
        int random2 = Random.Range(0, sprites.Length);
        bg.sprite = sprites[random2];
    }
}
