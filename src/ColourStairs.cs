/*
 * Cycles the renderer's material through seven colours in a fixed order, advancing one colour
 * about every 0.15 seconds.
 */
using UnityEngine;

public class ColourStairs : MonoBehaviour
{
    public enum StepColour
    {
        Purple,
        Red,
        Orange,
        Yellow,
        Green,
        Blue,
        LightPurple
    }
    public Material PurpleMat, RedMat, OrangeMat, YellowMat, GreenMat, BlueMat, LightPurpleMat;
    /// <summary>
    /// Names the colour last applied. The Inspector value only chooses where the cycle starts, and
    /// the renderer keeps its own material until the first shift.
    /// </summary>
    public StepColour stepColour;

    private float stepTimer;
    private float timerReset = 0.15f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Time past 0.15 s is dropped on reset, and the frame that resets adds no time, so each
        // step takes 0.15 s plus up to about two frames.
        if (stepTimer < timerReset)
        {
            stepTimer += Time.deltaTime;
        }
        else
        {
            stepTimer = 0;
            ShiftColour();
        }
    }

    private void ShiftColour()
    {
        // Each case applies the next colour's material and records it, wrapping from LightPurple
        // back to Purple.
        switch (stepColour)
        {
            case StepColour.Purple:
                gameObject.GetComponent<Renderer>().material = RedMat;
                stepColour = StepColour.Red;
                break;
            case StepColour.Red:
                gameObject.GetComponent<Renderer>().material = OrangeMat;
                stepColour = StepColour.Orange;
                break;
            case StepColour.Orange:
                gameObject.GetComponent<Renderer>().material = YellowMat;
                stepColour = StepColour.Yellow;
                break;
            case StepColour.Yellow:
                gameObject.GetComponent<Renderer>().material = GreenMat;
                stepColour = StepColour.Green;
                break;
            case StepColour.Green:
                gameObject.GetComponent<Renderer>().material = BlueMat;
                stepColour = StepColour.Blue;
                break;
            case StepColour.Blue:
                gameObject.GetComponent<Renderer>().material = LightPurpleMat;
                stepColour = StepColour.LightPurple;
                break;
            case StepColour.LightPurple:
                gameObject.GetComponent<Renderer>().material = PurpleMat;
                stepColour = StepColour.Purple;
                break;
        }
    }
}
