/*
 * Main-screen vehicle whose first renderer's first material copies the TweenColor value each
 * frame. MoveToNextColour tweens from the current target colour to the next one from the car data.
 * setCar is overridden empty, so no saved skin is applied, including by SetParent.
 */
using UnityEngine;

public class UIVehicleMainScreen : UIVehicleicon
{

    [SerializeField]
    private TweenColor Colour;

    [SerializeField]
    private Color[] cols;

    [SerializeField]
    private int currentval;

    void Start()
    {
        ColourChange[0].materials[0].color = Colour.value;
    }

    void Update()
    {
        ColourChange[0].materials[0].color = Colour.value;
    }

    public void MoveToNextColour()
    {
        Color temp = ControlScript.Instance.carData.GetNextColour(Colour.to);

        Colour.from = Colour.to;
        Colour.to = temp;

        Colour.ResetToBeginning();
        Colour.PlayForward();
    }

    public override void  setCar()
    {
    }
}
