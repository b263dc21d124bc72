/*
 * Makes a sprite pulse by nudging its four relative anchor values each frame, first widening and
 * then narrowing it. Direction flips once framesPassed exceeds growFrames, which is every
 * growFrames + 1 frames. Start begins at growFrames / 2 (integer division), so the first
 * half-cycle is shorter. For example, with growFrames 10 the count starts at 5 and the first flip
 * comes after 6 frames.
 */
using UnityEngine;

public class pulseEffect : MonoBehaviour
{
    private float pulseLeft;
    private float pulseRight;
    private float pulseTop;
    private float pulseBottom;
    private float framesPassed;

    private bool pulseDirection = true;
    public int growFrames = 1;
    public int intensity = 1;

    void Start()
    {
        pulseLeft = gameObject.GetComponent<UISprite>().leftAnchor.relative;
        pulseRight = gameObject.GetComponent<UISprite>().rightAnchor.relative;
        pulseTop = gameObject.GetComponent<UISprite>().topAnchor.relative;
        pulseBottom = gameObject.GetComponent<UISprite>().bottomAnchor.relative;
        framesPassed = growFrames / 2;
    }

    void Update()
    {

        framesPassed++;

        if (pulseDirection)
        {
            // With intensity 1, left and right move 0.00005 per frame and top and bottom 0.00001,
            // so the sprite grows five times faster horizontally than vertically.
            pulseLeft -= 0.00005f * intensity;
            pulseRight += 0.00005f * intensity;
            pulseTop += 0.00001f * intensity;
            pulseBottom -= 0.00001f * intensity;
        }
        else
        {
            pulseLeft += 0.00005f * intensity;
            pulseRight -= 0.00005f * intensity;
            pulseTop -= 0.00001f * intensity;
            pulseBottom += 0.00001f * intensity;
        }
        

      

        if (growFrames < framesPassed)
        {
            framesPassed = 0;
            pulseDirection = !pulseDirection;
        }
        

        gameObject.GetComponent<UISprite>().leftAnchor.relative = pulseLeft;
        gameObject.GetComponent<UISprite>().rightAnchor.relative = pulseRight;
        gameObject.GetComponent<UISprite>().topAnchor.relative = pulseTop;
        gameObject.GetComponent<UISprite>().bottomAnchor.relative = pulseBottom;
    }
}
