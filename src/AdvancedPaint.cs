/*
 * Edits a colour with three RGB sliders, and each label shows its channel on a 0–255 scale. SetUp
 * with status true copies a colour into the sliders and labels and shows the panel, while false
 * hides it. Slider values are passed to the CustomiseMenuControler either as a preview or as an
 * applied colour.
 */
using UnityEngine;
public class AdvancedPaint : MonoBehaviour 
{	
	[SerializeField]
	UILabel[] Values;
	[SerializeField]
	UISlider[] Sliders;
	[SerializeField]
	CustomiseMenuControler Control;
	bool save;
	
	public void SetUp(Color currentcol, CustomiseMenuControler con,bool status)
	{
		if(status)
		{
			// The cast truncates, so a channel of 0.5 becomes 127.5 and is shown as 127.
			Values[0].text = ((int)(currentcol.r * 255)).ToString();
			Values[1].text = ((int)(currentcol.g * 255)).ToString();
			Values[2].text = ((int)(currentcol.b * 255)).ToString();
			
			Sliders[0].value = currentcol.r;
			Sliders[1].value = currentcol.g;
			Sliders[2].value = currentcol.b;
			
			Control = con;
			save = true;
			gameObject.SetActive(true);
		}
		else
		{
			Close();
		}
	}
	void Close()
	{
		save = false;
		gameObject.SetActive(false);
	}
	public void UseColour()
	{
		Values[0].text = ((int)(Sliders[0].value * 255)).ToString();
		Values[1].text = ((int)(Sliders[1].value * 255)).ToString();
		Values[2].text = ((int)(Sliders[2].value * 255)).ToString();
		Control.UseColour(new Color(Sliders[0].value,Sliders[1].value, Sliders[2].value),false);
	}
	public void ApplyColour()
	{
		Values[0].text = ((int)(Sliders[0].value * 255)).ToString();
		Values[1].text = ((int)(Sliders[1].value * 255)).ToString();
		Values[2].text = ((int)(Sliders[2].value * 255)).ToString();
		// This is the same as UseColour, except that true is passed instead of false.
		Control.UseColour(new Color(Sliders[0].value,Sliders[1].value, Sliders[2].value),true);
	}
}
