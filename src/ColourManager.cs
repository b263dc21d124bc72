/*
 * Works out a vehicle's paint and applies it to the vehicle's renderers, using one shared
 * component for the whole scene. ApplyColour strips network and clone markers from the object's
 * name to find the car's data. It reads the colour choice from the local save or from the owning
 * player's network properties, and turns it into a material plus an optional tint. The car's old
 * ID and vehicle type then decide which named child objects get that material and colour. The last
 * tint is kept in a field between calls, and in custom-colour mode it can also be copied into a
 * static on ControlScript.
 */
using UnityEngine;

public class ColourManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake. Any later instance destroys its own GameObject, so every
    /// caller reaches this one.
    /// </summary>
    public static ColourManager Instance;

    private Car _currentCar;

    /// <summary>
    /// Shared materials used for custom RGB paint, one per vehicle type, with defaultMaterial for
    /// every other type. defaultMaterial is also copied when a named pattern has no material of its
    /// own.
    /// </summary>
    public Material sportsCarMaterial, liteBikeMaterial, hoverboardMaterial, defaultMaterial;

    /// <summary>
    /// Kept across calls and overwritten only when a plain or custom colour is found. On other
    /// calls it still holds the colour from the previous call, and the three-wheeler window and
    /// Solo code read it either way.
    /// </summary>
    private Color VehicleColour = Color.white;
    
    /// <summary>
    /// Unity's bool test on Instance is false for a destroyed object, so a new manager can take
    /// over once the old one is gone. DestroyImmediate removes a duplicate in the same frame, and
    /// the return stops it from claiming Instance.
    /// </summary>
    private void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
            return;
        }

        Instance = this;
    }
    /// <summary>
    /// The getColour passed in by the caller is replaced by the saved or network pattern name
    /// unless the colour is custom.
    /// </summary>
    public void ApplyColour(GameObject target = null, bool myCar = false, string getColour = "Null")
    {
        // Unity's overloaded comparison makes this true both for null and for a destroyed
        // GameObject, so either one returns before the name is read.
        if (target == false)
        {
            return;
        }

        string Name = target.name;

        // Spawned copies carry extra name parts that the car data does not use. For example,
        // PhotonBus(Clone) becomes Bus before the lookup.
        Name = Name.Replace("Photon", string.Empty);
        Name = Name.Replace("(Clone)", string.Empty);

        Car ThisCar = ControlScript.Instance.carData.GetCarFromName(Name);

        // Objects whose name matches no car are left untouched, and so are cars marked as not
        // customizable.
        if (ThisCar == null)
        {
            return;
        }

        if (ThisCar.isCustomizable == false)
        {
            return;
        }

        // check the material and check if its a specific vehicle with a custom pattern
        bool Tint = true;
        // Tint decides whether VehicleColour is written over the material's colour.
        Material Mat = null;
        // Holds the custom RGB values. It is only filled when ColourAvailable becomes true.
        colour colour = new colour();
        
        bool ColourAvailable = false;
        
        // Gold and silver paint swap the pattern for the gold or silver material later on, while
        // the chosen pattern still supplies the texture.
        bool Gold = false;
        bool Silver = false;

        // The local save decides the look when this player owns the vehicle's PhotonView or when
        // the game is not in multiplayer. Other players' vehicles are read from their owner's
        // network properties.
        if(target.GetPhotonView().isMine || ControlScript.Instance.multiPlayer == false)
        {
            CarInfo currentCar = SaveGameHandler.instance.GetCar();
            // Only a Custom colour with basic paint uses the saved RGB. Custom with gold or silver
            // paint falls to the else branch and is treated as a pattern named Custom.
            if (currentCar.currentColour == "Custom" && currentCar.paintType == PaintType.basic)
            {
                colour = currentCar.customColour;
                ColourAvailable = true;
                Tint = true;
            }
            else
            {
                Tint = false;

                // The saved colour name selects both the pattern material and any plain tint.
                getColour = currentCar.currentColour;

                if (currentCar.paintType == PaintType.gold)
                {
                    Gold = true;
                }
                else if (currentCar.paintType == PaintType.silver)
                {
                    Silver = true;
                }
            }
        }
        else
        {
            // The owner's properties must hold pattern as a string, colour as a Vector3 and
            // paintType as an int. A missing or differently typed colour or paintType entry makes
            // its cast throw. A remote Custom pattern skips the paintType check, so it never
            // becomes gold or silver.
            if ((string)target.GetPhotonView().owner.customProperties["pattern"] == "Custom")
            {
                ColourAvailable = true;
                // The vector's x, y and z carry red, green and blue.
                Vector3 v = (Vector3)target.GetPhotonView().owner.customProperties["colour"];
                colour.r = v.x;
                colour.g = v.y;
                colour.b = v.z;
            }
            else
            {
                Tint = false;

                getColour = (string)target.GetPhotonView().owner.customProperties["pattern"];

                if ((int)target.GetPhotonView().owner.customProperties["paintType"] == (int)PaintType.gold)
                {
                    Gold = true;
                }
                else if ((int)target.GetPhotonView().owner.customProperties["paintType"] == (int)PaintType.silver)
                {
                    Silver = true;
                }
            }
        }

        // Color.clear marks a name that has no plain colour.
        Color PlainColour = ControlScript.Instance.carData.GetColour(getColour);

        // For a named pattern, a name that GetColour maps to any colour other than Color.clear
        // sets VehicleColour and turns the tint on. A textured pattern name that maps to
        // Color.clear keeps Tint false, so the material shows its own colours.
        if (ColourAvailable == false)
        {
            if (PlainColour != Color.clear)
            {
                VehicleColour = ControlScript.Instance.carData.GetColour(getColour);
                Tint = true;
            }
            else
            {
                Tint = false;
            }
        }
        else
        {
            // Custom RGB ends with Tint true: the per-vehicle material is tinted with this colour.
            VehicleColour = new Color(colour.r, colour.g, colour.b);
            Tint = false;
        }

        // Custom RGB always takes the shared per-type material branch below, while named patterns
        // each get their own material copy.
        bool UsingDefaultMaterial = false;

        if (ColourAvailable == true)
        {
            UsingDefaultMaterial = true;
            Tint = true;
        }

        // The pattern name is kept before the gold or silver override so its texture can be laid
        // onto the metal material. For example, pattern Tiger with gold paint loads the material
        // found under gold and takes Tiger's main texture.
        string BaseColour = getColour;

        // The metal material is fetched under the lowercase names gold and silver through the same
        // pattern lookup as other patterns.
        if (Gold == true)
        {
            getColour = "gold";
        }
        else if (Silver == true)
        {
            getColour = "silver";
        }

        if (UsingDefaultMaterial == false)
        {
            Material CarPattern = ControlScript.Instance.carData.GetPattern(getColour);
            if (CarPattern == null)
                // currently we hard-code the default material
                Mat = new Material(defaultMaterial);
            else
            {
                // Copying keeps texture and colour changes on this vehicle from reaching the
                // pattern asset shared by other vehicles.
                Mat = new Material(CarPattern);
            }

            if (Gold == true || Silver == true)
            {
                Material BaseTexture = ControlScript.Instance.carData.GetPattern(BaseColour);
                // If the base pattern has no material, the metal material keeps its own texture.
                if (BaseTexture)
                {
                    Mat.mainTexture = BaseTexture.mainTexture;
                }
            }
        } else
        {
            // The custom colour is published through ControlScript.vehicleColour only when the
            // car's type equals the current achievement vehicle and the object is not tagged
            // EnemyCar.
            if (ThisCar.GetVehicleType == AchievementTriggerManager.Instance.CurrentVehicle && target.tag != "EnemyCar")
            {
                ControlScript.vehicleColour = VehicleColour;
            }

            // These shared assets are assigned without copying. Reading renderer.material
            // afterwards gives that renderer its own instance, so the tint written through it does
            // not change the asset.
            if (ThisCar.GetVehicleType == Vehicles.SportsCar) Mat = sportsCarMaterial;
            else if (ThisCar.GetVehicleType == Vehicles.LiteBike) Mat = liteBikeMaterial;
            else if (ThisCar.GetVehicleType == Vehicles.Hoverboard)
                Mat = hoverboardMaterial;
            else
                Mat = defaultMaterial;
        }
        
        // Old IDs 12 to 27 take the per-type branches below, except Bus and MuscleCar. Every other
        // ID paints only the Renderer child, plus Turret for a Tank. For example, old ID 5 goes
        // here, while old ID 20 with type Racer goes to the Racer branch.
        if (ThisCar.GetOldID < 12 || ThisCar.GetOldID > 27 || ThisCar.GetVehicleType == Vehicles.Bus || ThisCar.GetVehicleType == Vehicles.MuscleCar)
        {
            // Vehicles without a Renderer child skip body painting but still reach the police
            // light check.
            if (target.transform.Find("Renderer"))
            {
                target.transform.Find("Renderer").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("Renderer").renderer.material.color = VehicleColour;
                }
                // A Tank is expected to have a Turret child, because that lookup has no existence
                // check.
                if (ThisCar.GetVehicleType == Vehicles.Tank)
                {
                    target.transform.Find("Turret").renderer.material = Mat;
                    if (Tint == true)
                    {
                        target.transform.Find("Turret").renderer.material.color = VehicleColour;
                    }
                }
            }
            // Old ID 0 has a police light. It is switched on only when the material is named
            // Police, and off for every other pattern or colour.
            if (ThisCar.GetOldID == 0 && target.transform.FindChild("PoliceLight") != null)
            {
                if (Mat.name =="Police")
                {
                    target.transform.Find("PoliceLight").gameObject.SetActive(true);
                }
                else
                {
                    target.transform.Find("PoliceLight").gameObject.SetActive(false);
                }
            }
        }
        else if(ThisCar.GetVehicleType == Vehicles.CanVan)
        {
            // CanVan, DuckKart and Dodger paint a Renderer2 child. The tint goes to the first
            // material slot, which is the one Mat was just placed in.
            if(Tint == true)
            {
                if (target.transform.Find("Renderer2"))
                {
                    target.transform.Find("Renderer2").renderer.material = Mat;
                    target.transform.Find("Renderer2").renderer.materials[0].color = VehicleColour;
                }
            }
            else
            {
                if (target.transform.Find("Renderer2"))
                {
                    target.transform.Find("Renderer2").renderer.material = Mat;
                }
            }
        }
        else if (ThisCar.GetVehicleType == Vehicles.DuckKart)
        {
            if (Tint == true)
            {
                if (target.transform.Find("Renderer2"))
                {
                    target.transform.Find("Renderer2").renderer.material = Mat;
                    target.transform.Find("Renderer2").renderer.materials[0].color = VehicleColour;
                }
            }
            else
            {
                if (target.transform.Find("Renderer2"))
                {
                    target.transform.Find("Renderer2").renderer.material = Mat;
                }
            }
        }
        else if (ThisCar.GetVehicleType == Vehicles.Dodger)
        {
            // The log lines only trace which path ran; the painting matches the CanVan branch.
            Debug.Log("changing for dodger");
            if (Tint == true)
            {
                if (target.transform.Find("Renderer2"))
                {
                    Debug.Log("renderer found");
                    target.transform.Find("Renderer2").renderer.material = Mat;
                    target.transform.Find("Renderer2").renderer.materials[0].color = VehicleColour;
                }
                Debug.Log("use default");
            }
            else
            {
                if (target.transform.Find("Renderer2"))
                {
                    Debug.Log("renderer found");
                    target.transform.Find("Renderer2").renderer.material = Mat;
                }
                Debug.Log("not default");
            }
        }
        else if (ThisCar.GetVehicleType == Vehicles.ThreeWheeler)
        {
            //Tw
            if (target.transform.Find("brakelights"))
            {
                // The whole three-wheeler is recoloured from fixed colours on each call, and only
                // the body's first material slot takes Mat. The brakelights check is the only
                // guard, so every named part under Model must exist.
                target.transform.Find("brakelights").renderer.material.color = Color.red;
                target.transform.Find("Model").transform.Find("blinkerleft").renderer.material.color = Color.yellow;
                target.transform.Find("Model").transform.Find("blinkerright").renderer.material.color = Color.yellow;
                // Renderer.materials returns a copy of the array, so slot 0 is replaced in the
                // copy and the array is assigned back for the change to take effect.
                Material[] AlteredMaterials = target.transform.Find("Model").transform.Find("body").renderer.materials;
                AlteredMaterials[0] = Mat;
                target.transform.Find("Model").transform.Find("body").renderer.materials = AlteredMaterials;

                if (Tint == true)
                {
                    target.transform.Find("Model").transform.Find("body").renderer.materials[0].color = VehicleColour;
                }

                target.transform.Find("Model").transform.Find("exhaust").renderer.material.color = Color.gray;
                target.transform.Find("Model").transform.Find("handles").renderer.material.color = Color.gray;
                target.transform.Find("Model").transform.Find("headlights").renderer.material.color = Color.white;
                target.transform.Find("Model").transform.Find("licenseplate").renderer.material.color = Color.yellow;
                target.transform.Find("Model").transform.Find("mirrors").renderer.material.color = Color.cyan;
                target.transform.Find("Model").transform.Find("reverselights").renderer.material.color = Color.white;
                target.transform.Find("Model").transform.Find("trim").renderer.material.color = Color.gray;

                // The windows are cyan unless the body colour is cyan, in which case white keeps
                // them distinct. When Tint is false, the compared value is the one left from the
                // previous call.
                if (VehicleColour != Color.cyan)
                {
                    target.transform.Find("Model").transform.Find("windows").renderer.material.color = Color.cyan;
                }
                else
                {
                    target.transform.Find("Model").transform.Find("windows").renderer.material.color = Color.white;
                }

                // The Solo pattern paints the panels in VehicleColour and the bumpers white. With
                // gold or silver paint, getColour was replaced above, so this never matches.
                if (getColour == "Solo")
                {
                    target.transform.Find("Model").transform.Find("black").renderer.material.color = Color.black;
                    target.transform.Find("Model").transform.Find("doorleft").renderer.material.color = VehicleColour;
                    target.transform.Find("Model").transform.Find("doorright").renderer.material.color = VehicleColour;
                    target.transform.Find("Model").transform.Find("front").renderer.material.color = VehicleColour;
                    target.transform.Find("Model").transform.Find("front2").renderer.material.color = VehicleColour;
                    target.transform.Find("Model").transform.Find("frontbumper").renderer.material.color = Color.white;
                    target.transform.Find("Model").transform.Find("gray").renderer.material.color = Color.gray;
                    target.transform.Find("Model").transform.Find("hatch").renderer.material.color = VehicleColour;
                    target.transform.Find("Model").transform.Find("hood").renderer.material.color = VehicleColour;
                    target.transform.Find("Model").transform.Find("rearbumper").renderer.material.color = Color.white;
                }
            }

        }
        else if (ThisCar.GetVehicleType == Vehicles.Racer)
        {
            //Racer
            if (target.transform.Find("frontwingdetail"))
            {
                // The body parts take Mat and the tint, while the mirrors, grille, steering wheel
                // and detail keep fixed colours. frontwingdetail is the only child checked before
                // the others are looked up.
                target.transform.Find("frontwingdetail").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("frontwingdetail").renderer.material.color = VehicleColour;
                }
                target.transform.Find("body").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("body").renderer.material.color = VehicleColour;
                }
                target.transform.Find("mirrors").renderer.material.color = Color.cyan;
                target.transform.Find("rearwingsupport").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("rearwingsupport").renderer.material.color = VehicleColour;
                }
                target.transform.Find("grille").renderer.material.color = Color.black;
                target.transform.Find("steeringwheel").renderer.material.color = Color.black;
                target.transform.Find("detail").renderer.material.color = Color.black;
            }
        }
        else if (ThisCar.GetVehicleType == Vehicles.SportsCar)
        {
            //SportsCar
            if (target.transform.Find("CarBody"))
            {
                target.transform.Find("CarBody").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("CarBody").renderer.material.color = VehicleColour;
                }
            }
        }
        else if (ThisCar.GetVehicleType == Vehicles.LiteBike)
        {
            //LiteBike
            if (target.transform.Find("Bike"))
            {
                target.transform.Find("Bike").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("Bike").renderer.material.color = VehicleColour;
                }
                // Without a tint, a solid wheel colour is chosen from the material's name, falling
                // back to white. For example, Tartan gives a dark red of (0.5, 0, 0) and Honeycomb
                // gives (1, 0.6, 0).
                if (Tint == false)
                {
                    Color WheelColour = Color.white;

                    if (Mat.name == "Gold")
                    {
                        WheelColour = Color.yellow;
                    }
                    else if (Mat.name == "JungleCamo")
                    {
                        WheelColour = new Color(0.31f, 0.44f, 0.22f);
                    }

                    else if (Mat.name == "DessertCamo")
                    {
                        WheelColour = new Color(0.83f, 0.62f, 0.29f);
                    }

                    else if (Mat.name == "Fairy")
                    {
                        WheelColour = Color.magenta;
                    }

                    else if (Mat.name == "Fishy")
                    {
                        WheelColour = new Color(0.37f, 0.54f, 1);
                    }

                    else if (Mat.name == "GoldFishy" || Mat.name == "Samba")
                    {
                        WheelColour = new Color(1, 0.67f, 0);
                    }

                    else if (Mat.name == "GreenStripes" || Mat.name == "Reptile")
                    {
                        WheelColour = new Color(0.69f, 1, 0);
                    }

                    else if (Mat.name == "Honeycomb")
                    {
                        WheelColour = new Color(1, 0.6f, 0);
                    }

                    else if (Mat.name == "Jester" || Mat.name == "Tiger")
                    {
                        WheelColour = new Color(1, 0.47f, 0);
                    }

                    else if (Mat.name == "Rainbow" || Mat.name == "RedStripes")
                    {
                        WheelColour = Color.red;
                    }

                    else if (Mat.name == "Tartan")
                    {
                        WheelColour = new Color(0.5f, 0, 0);
                    }

                    target.transform.Find("wheelF").transform.Find("carwheel").transform.Find("FrontWheel").renderer.material.color = WheelColour;
                    target.transform.Find("wheelR").transform.Find("carwheel").transform.Find("RearWheel").renderer.material.color = WheelColour;
                }
                else
                {
                    // With a tint, the wheels share the body's material and colour.
                    target.transform.Find("wheelF").transform.Find("carwheel").transform.Find("FrontWheel").renderer.material = Mat;
                    target.transform.Find("wheelF").transform.Find("carwheel").transform.Find("FrontWheel").renderer.material.color = VehicleColour;
                    target.transform.Find("wheelR").transform.Find("carwheel").transform.Find("RearWheel").renderer.material = Mat;
                    target.transform.Find("wheelR").transform.Find("carwheel").transform.Find("RearWheel").renderer.material.color = VehicleColour;
                }
            }
        }
        else if (ThisCar.GetVehicleType == Vehicles.Hotrod)
        {
            //Hotrod
            if (target.transform.Find("Renderer"))
            {
                target.transform.Find("Renderer").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("Renderer").renderer.material.color = VehicleColour;
                }
                // The spoiler's Cube child gets the same material and tint as the body.
                target.transform.Find("Spoiler").transform.Find("Cube").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("Spoiler").transform.Find("Cube").renderer.material.color = VehicleColour;
                }
            }
        }
        else if (ThisCar.GetVehicleType == Vehicles.Bus)
        {
            //Bus
            if (target.transform.Find("Renderer"))
            {
                target.transform.Find("Renderer").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("Renderer").renderer.material.color = VehicleColour;
                }
            }
        }
        else if (ThisCar.GetVehicleType == Vehicles.Hoverboard)
        {
            //Hoverboard
            if (target.transform.Find("Renderer"))
            {
                target.transform.Find("Renderer").renderer.material = Mat;
                if (Tint == true)
                {
                    target.transform.Find("Renderer").renderer.material.color = VehicleColour;
                }
            }
        }
    }
}
