using UnityEngine;

/// <summary>
/// The garage's paint menu for the car on show: opens the advanced paint panel on the car's custom
/// colour, previews the colours it hands back and saves the chosen one.
/// </summary>
public class CustomiseMenuControler : MonoBehaviour
{
	[SerializeField]
	private UIVehicleicon Vehicle;
	[SerializeField]
	private AdvancedPaint AdvancedPaint;

	public void OpenAdvancedPaint()
	{
		AdvancedPaint.SetUp(SaveGameHandler.instance.GetCar(Vehicle.getthisVehicle).GetColour(), this, true);
	}

	/// <summary>
	/// apply false shows the colour on the car only; true saves it as the car's custom paint and
	/// closes the panel.
	/// </summary>
	public void UseColour(Color colour, bool apply)
	{
		if (!apply)
		{
			Vehicle.Preview(new ColourData { name = "Custom", colour = colour });
			return;
		}
		CarInfo car = SaveGameHandler.instance.GetCar(Vehicle.getthisVehicle);
		car.currentColour = "Custom";
		car.paintType = PaintType.basic;
		car.customColour = new colour { r = colour.r, g = colour.g, b = colour.b };
		SaveGameHandler.instance.SaveLocal();
		Vehicle.setCar();
		AdvancedPaint.SetUp(colour, this, false);
	}
}
