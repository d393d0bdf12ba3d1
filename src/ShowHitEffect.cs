/*
 * Shows a damage overlay when ApplyDamage is called, picking a sprite by damage amount, then fades
 * it out. It shows nothing while the DamageManager on the same object is invulnerable. Start hides
 * the image and fetches its references, so it must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHitEffect : MonoBehaviour
{
    public Image Effect;
    public Sprite NormalDamageEffect;
    public Sprite HugeDamageEffect;
    public int NormalDamageThreshold = 40;

    public float FadeDuration = 3f;

    CanvasRenderer canvas;
    DamageManager body;

    // Use this for initialization
    void Start()
    {
        canvas = Effect.gameObject.GetComponent<CanvasRenderer>();
        canvas.SetAlpha(0);
        Effect.sprite = null;

        body = GetComponent<DamageManager>();
    }

    public void ApplyDamage(int damage)
    {
        if (!body.Invulnerable)
        {
            canvas.SetAlpha(1);
            // The threshold is inclusive: damage 40 shows the normal sprite and 41 shows the huge
            // one.
            if (damage <= NormalDamageThreshold)
            {
                Effect.sprite = NormalDamageEffect;
            }
            else
            {
                Effect.sprite = HugeDamageEffect;
            }

            // Fades from full alpha to zero over FadeDuration seconds using unscaled time, so it
            // still fades while the game is paused.
            Effect.CrossFadeAlpha(0f, FadeDuration, true);
        }
    }
}
