/*
 * Stores the name, activation text, activation value and initial value passed to its constructor
 * in private fields.
 */
using UnityEngine;

public class AchievementProperty : MonoBehaviour
{
	// Properties
	private string mName;
	private int mValue;
	private string mActivation;
	private int mActivationValue;
	private int mInitialValue;
	
	// Constructor
	public AchievementProperty(string name, int initialValue, string activation, int activationValue)
	{
		mName = name;
		mActivation = activation;
		mActivationValue = activationValue;
		mInitialValue = initialValue;
	}

}
