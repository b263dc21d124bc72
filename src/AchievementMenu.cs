/*
 * Swaps the scroll view's contents between three achievement sets from AchievementManager and a
 * stats panel. The Achievements list records which icons are shown, and OpenAchievements builds
 * nothing unless that list is empty. So each Open method clears the current icons first, and
 * ClearAchievements starts the build coroutine only after the list has been emptied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AchievementMenu : MonoBehaviour {
	[SerializeField]
	private List<AchievementIcon> Achievements;
	[SerializeField]
	private AchievementIcon Achievement;
	[SerializeField]
	private UIGrid Grid;
	[SerializeField]
	private UIScrollView View;
	[SerializeField]
	private Stats StatsPrfab;
	[SerializeField]
	private Stats StatsMenu;
	
	/// <summary>
	/// The general set is built only when no icons remain, so reopening the menu keeps whichever
	/// set was shown last.
	/// </summary>
	public void Open()
	{
		gameObject.SetActive(true);
		if(Achievements.Count == 0)
		{
			OpenGeneralAchivments();
		}
	}
	public void OpenGeneralAchivments()
	{
		Dictionary<string, Achievement> Loaded = AchievementManager.Instance.GeneralAchievements;
		if(Achievements.Count != 0)
		{
			StartCoroutine(ClearAchievements(OpenAchievements(Loaded)));
		}
		else
		{
			// When no icons are shown but a stats panel is, the panel is destroyed and the
			// achievements are built in its place.
			if(StatsMenu != null)
			{
				Destroy(StatsMenu.gameObject);
				StartCoroutine(OpenAchievements(Loaded));
			}
			else
			{
				StartCoroutine(OpenAchievements(Loaded));
			}
		}
        MainUIControler.Instance.SendAnaliticsScreenHit("General Achivments");
	}
	public void OpenModeAchivments()
	{
		Dictionary<string, Achievement> Loaded = AchievementManager.Instance.ModeAchievements;
		if(Achievements.Count != 0)
		{
			StartCoroutine(ClearAchievements(OpenAchievements(Loaded)));
		}
		else
		{
			if(StatsMenu != null)
			{
				Destroy(StatsMenu.gameObject);
				StartCoroutine(OpenAchievements(Loaded));
			}
			else
			{
				StartCoroutine(OpenAchievements(Loaded));
			}
		}
        MainUIControler.Instance.SendAnaliticsScreenHit("Mode Achivments");
	}
	public void OpenVehicleslAchivments()
	{
		Dictionary<string, Achievement> Loaded = AchievementManager.Instance.VehicleAchievements;
		if(Achievements.Count != 0)
		{
			StartCoroutine(ClearAchievements(OpenAchievements(Loaded)));
		}
		else
		{
			if(StatsMenu != null)
			{
				Destroy(StatsMenu.gameObject);
				StartCoroutine(OpenAchievements(Loaded));
			}
			else
			{
				StartCoroutine(OpenAchievements(Loaded));
			}
		}
        MainUIControler.Instance.SendAnaliticsScreenHit("Vehicles Achivments");
	}
	
	public void OpenStats()
	{
		if(StatsMenu == null)
		{
			if(Achievements.Count != 0)
			{
				StartCoroutine( ClearAchievements(CreateStats()));
			}
			else
			{
				StartCoroutine(CreateStats());
			}
		    MainUIControler.Instance.SendAnaliticsScreenHit("Stats Menus");
		}
	}
	/// <summary>
	/// Creates the stats panel only if none exists and puts it under the scroll view at unit scale
	/// and at the origin. The grid and scroll position are laid out again either way.
	/// </summary>
	IEnumerator CreateStats()
	{
		if(StatsMenu == null)
		{
			StatsMenu = Instantiate(StatsPrfab) as Stats;
			StatsMenu.SetUp();
			StatsMenu.transform.parent = View.transform;
			StatsMenu.transform.localScale = new Vector3(1,1,1);
			StatsMenu.transform.localPosition = Vector3.zero;
			
		}
		else
		{
			yield return new WaitForEndOfFrame();
		}
		Grid.Reposition();
		View.ResetPosition();
		yield return new WaitForEndOfFrame();
	}
	IEnumerator OpenAchievements(Dictionary<string, Achievement> Loaded)
	{
		if(Achievements.Count == 0)
		{
			View.ResetPosition();
			foreach(KeyValuePair<string, Achievement> kvp in Loaded)
			{
				// Each new icon goes onto the grid and the layout is redone for every entry. The
				// icon is added to Achievements, which is the list ClearAchievements later
				// destroys.
				AchievementIcon button = Instantiate(Achievement) as AchievementIcon;
				button.SetUP(kvp.Value);
				button.transform.parent = Grid.transform;
				button.transform.localScale = new Vector3(1,1,1);		
				Achievements.Add(button);
				Grid.Reposition();
				View.ResetPosition();
			}
		}
		else
		{
			yield return new WaitForEndOfFrame();
		}
		Grid.Reposition();
		View.ResetPosition();
		yield return new WaitForEndOfFrame();
	}
	IEnumerator ClearAchievements( IEnumerator next  = null)
	{
		if(Achievements.Count > 0)
		{
			for(int i = 0; i < Achievements.Count; i++)
			{
				// Taken off the grid first: the destroy waits for the frame's end, and the grid is
				// laid out again before that.
				Achievements[i].transform.parent = null;
				Destroy(Achievements[i].gameObject);
			}
			// A fresh empty list replaces the old one, so OpenAchievements, started next in this
			// same frame, sees a count of zero and builds.
			Achievements = null;
			Achievements = new List<AchievementIcon>();
		}
		Grid.Reposition(); 
		View.ResetPosition();
		if(next != null)
		{
			StartCoroutine(next);
		}
		yield return new WaitForEndOfFrame();
	}
	public void Close()
	{
		// StartCoroutine runs the clearing up to its first yield straight away, so the icons are
		// destroyed before the object is deactivated.
		if(Achievements.Count != 0)
		{
			StartCoroutine(ClearAchievements());
		}				
		if(StatsMenu != null)
		{
			Destroy(StatsMenu.gameObject);
		}
		
		gameObject.SetActive(false);
	}
}
