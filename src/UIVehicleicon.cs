/*
 * Shows a vehicle model painted with its saved skin. setCar reads the saved CarInfo, builds a
 * material for basic, silver or gold paint and passes it to ChangeSkin. ChangeSkin places it in
 * slot MaterialToChangeForSkin of the first renderer's materials and copies that array to every
 * renderer in ColourChange. Preview and NextBasic use the same path for temporary looks, and
 * SetParent reattaches the model and reapplies the saved skin. ColourChange must hold at least one
 * renderer.
 */
using UnityEngine;

public class UIVehicleicon : MonoBehaviour
{
    [SerializeField]
    protected MeshRenderer[] ColourChange;

    [SerializeField]
    private int MaterialToChangeForSkin;

    [SerializeField]
    private Vehicles thisVehicle;

    [SerializeField]
    private TweenRotation rot;

    /// <summary>
    /// When Valid is false, Start skips the skin and tints the first renderer cyan. Custom is
    /// overwritten by setCar from the car data.
    /// </summary>
    public bool Valid = true;
    public bool Custom = true;
    /// <summary>
    /// Allows exactly one retry after a missing material, so ChangeSkin and setCar cannot recurse
    /// endlessly.
    /// </summary>
    bool RetrySetCar = true;

    public Vehicles getthisVehicle { get { return thisVehicle; } }

    void Start()
    {
        if (Valid)
        {
            setCar();
        }
        else
        {
            ColourChange[0].material.color = Color.cyan;
        }
    }

    public virtual void setCar()
    {
        CarInfo Info = SaveGameHandler.instance.GetCar(thisVehicle);
        Car carData = ControlScript.Instance.carData.GetCarFromName(Info.name);
        Custom = carData.isCustomizable;
        // Cars that are not customisable keep their current materials.
        if (!Custom) { return; }
        Material mat = new Material(ColourChange[0].materials[MaterialToChangeForSkin]);

        // For basic paint, a "Custom" colour uses the saved colour with no texture. Otherwise
        // unlocked cars get their named colour and locked cars get the car's default colour.
        if (Info.paintType == PaintType.basic)
        {
            mat = new Material(Shader.Find(" Diffuse"));
            if (Info.currentColour == "Custom")
            {
                mat.mainTexture = null;
                mat.color = Info.GetColour();
            }
            else
            {
                if (Info.unlocked)
                {
                    ControlScript.Instance.carData.GetMaterial(ref mat, Info.currentColour);
                }
                else
                {
                    ControlScript.Instance.carData.GetMaterial(ref mat, carData.GetDefaultColour.name);

                }
            }
            ChangeSkin(mat);
        }
        else
        {

            // For silver or gold, the metal material comes from "silver" or "gold", and the
            // texture comes from the saved colour's material. Any other paint type keeps mat as a
            // copy of the current slot material.
            Material other = new Material(ColourChange[0].materials[MaterialToChangeForSkin]);

            ControlScript.Instance.carData.GetMaterial(ref other, Info.currentColour);

            // GetMaterial may replace other through the ref; a null result falls back to a fresh
            // copy of the current slot material.
            if (other == null)
            {
                other = new Material(ColourChange[0].materials[MaterialToChangeForSkin]);
            }


            if (Info.paintType == PaintType.silver)
            {
                ControlScript.Instance.carData.GetMaterial(ref mat, "silver");
            }
            else if (Info.paintType == PaintType.gold)
            {
                ControlScript.Instance.carData.GetMaterial(ref mat, "gold");
            }

            Material temp = new Material(mat);
            temp.mainTexture = other.mainTexture;

            ChangeSkin(temp);




        }
       

    }

    void ChangeSkin(Material Mat)
    {
        // A null material resets the saved colour and reruns setCar the first time; the second
        // time it is only logged.
        if (!Mat)
        {
            if (RetrySetCar)
            {

                DB.Log(DB.Evteno, "ERROR: Mat was null - reset value and trying again");

                SaveGameHandler.instance.ResetColour();
                RetrySetCar = false;

                setCar();
            }
            else
            {
                DB.Log(DB.Evteno, "ERROR: Mat was null - second try and failed again");
            }
            return;
        }


        // The sports car and lite bike get a copy of the material. If that material has no
        // texture, it takes the texture from ColourManager's material for that vehicle, so a plain
        // colour keeps the vehicle's base texture.
        if (thisVehicle == Vehicles.SportsCar || thisVehicle == Vehicles.LiteBike)
        {
            Material[] mats = ColourChange[0].materials;
            Material newMat = new Material(Mat);

           

            if (thisVehicle == Vehicles.SportsCar)
            {
                if (Mat.mainTexture == null)
                {
                    newMat.mainTexture = ColourManager.Instance.sportsCarMaterial.mainTexture; ;
                }
            }
            else
            {
                if (Mat.mainTexture == null)
                {
                    newMat.mainTexture = ColourManager.Instance.liteBikeMaterial.mainTexture;
                }
            }


            // Renderer.materials returns a copy, so the changed slot takes effect only when the
            // array is assigned back; every renderer receives the same array.
            mats[MaterialToChangeForSkin] = newMat;

            for (int x = 0; x < ColourChange.Length; x++)
            {
                ColourChange[x].materials = mats;
            }
            return;
        }

        Material[] Mats = ColourChange[0].materials;
        Mats[MaterialToChangeForSkin] = Mat;

        for( int x = 0; x < ColourChange.Length; x++)
        {
            ColourChange[x].materials = Mats;
        }
    }

    

    public void SetLayer(int layer)
    {
        Transform[] children = transform.GetComponentsInChildren<Transform>();

        foreach (Transform child in children)
        {
            child.gameObject.layer = layer;
        }



    }

    public void Preview(PatternData data)
    {
        CarInfo Info = SaveGameHandler.instance.GetCar(thisVehicle);


        // For basic or custom paint, the pattern replaces the whole material. For metal paints,
        // only its texture is laid over a copy of the current material.
        if (Info.paintType == PaintType.basic || Info.currentColour == "Custom")
        {
            ChangeSkin(data.pattern);
        }
        else
        {
            Material temp = new Material(ColourChange[0].material);
            temp.mainTexture = data.pattern.mainTexture;
            ChangeSkin(temp);
        }
    }

    public void Preview(ColourData data)
    {
        Material temp = new Material(Shader.Find(" Diffuse"));
        temp.color = data.colour;
        temp.mainTexture = null;
        ChangeSkin(temp);
    }

    /// <summary>
    /// Moves from the first renderer's current colour to the next one in the car data, applies it
    /// and returns the colour with its name; nothing is saved.
    /// </summary>
    public ColourData NextBasic()
    {
        Material temp = new Material(Shader.Find(" Diffuse"));
        ColourData data;
        data = new ColourData();
        data.colour = ControlScript.Instance.carData.GetNextColour(ColourChange[0].material.color);
        data.name = ControlScript.Instance.carData.GetColourAsString(data.colour);
        temp.color = data.colour;
        temp.mainTexture = null;
        ChangeSkin(temp);
        return data;
    }

    /// <summary>
    /// Zeroes local position and rotation and sets unit scale so the model sits at the origin of
    /// location; rotation true also plays the spin tween.
    /// </summary>
    public void SetParent(Transform location, bool rotation = true)
    {
        if (rotation)
        {
            rot.PlayForward();
        }
        
        transform.parent = location;
        transform.localPosition = new Vector3();
        transform.localRotation = new Quaternion();
        transform.localScale = new Vector3(1, 1, 1);
        
        setCar();

    }
}
