/*
 * Keeps this object's Light colour in step with the frame shown by lightPanel's SpriteRenderer.
 * Each frame it picks a colour from colors by sprite name and writes it only when the frame has
 * changed.
 */
using UnityEngine;

public class ClubLight : MonoBehaviour
{
    public Color[] colors;
    public GameObject lightPanel;
    SpriteRenderer lightSpriteRender;
    Light theLight;
    string lastFrame;

    // Start is called before the first frame update
    void Start()
    {
        lightSpriteRender = lightPanel.GetComponent<SpriteRenderer>();
        theLight = transform.GetComponent<Light>();
    }

    // Update is called once per frame
    void Update()
    {
        string currentFrame = lightSpriteRender.sprite.name;
        // Names outside the six listed frames fall back to colors[0]; the array needs at least six
        // entries for the last case.
        Color colorToChange = colors[0];
        switch (currentFrame)
        {
            case "ground_lights0000":
                colorToChange = colors[0];
                break;
            case "ground_lights0001":
                colorToChange = colors[1];
                break;
            case "ground_lights0002":
                colorToChange = colors[2];
                break;
            case "ground_lights0003":
                colorToChange = colors[3];
                break;
            case "ground_lights0004":
                colorToChange = colors[4];
                break;
            case "ground_lights0005":
                colorToChange = colors[5];
                break;
        }

        // Writing only on a change avoids setting the light every frame while one sprite stays up.
        if (currentFrame != lastFrame)
        {
            theLight.color = colorToChange;
            lastFrame = currentFrame;
        }
    }
}
