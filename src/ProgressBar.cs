/*
 * Draws a health bar with IMGUI. The background spans about half the screen, and the foreground is
 * scaled by normalizedHealth and tinted by sampling damageTexture horizontally at that health
 * value.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour
{
    public HealthController healthController;
    public Texture foregroundTexture;
    public Texture backgroundTexture;
    public Texture2D damageTexture;
    public bool rightSide;

    void OnGUI()
    {
        Rect rect = new Rect(10, 6, ((Screen.width/2)-10-40), backgroundTexture.height * 2);
        if(rightSide)
        {
            // The bar is mirrored from the right edge. With an 800 px screen the width is 350, so
            // it covers 440 to 790, and half health shrinks it to 615 to 790.
            rect.x = Screen.width - rect.x;
            rect.width = -rect.width;
        }

        GUI.DrawTexture(rect, backgroundTexture);

        float normalizedHealth = healthController.normalizedHealth;
        rect.width *= normalizedHealth;

        GUI.color = damageTexture.GetPixelBilinear(normalizedHealth, 0.5f);
        GUI.DrawTexture(rect, foregroundTexture);
        GUI.color = Color.white;

    }
}
