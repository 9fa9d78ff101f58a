/*
 * Options object for the SRDebugger in-game debug panel, reached through the static Current
 * instance. It can spawn the selected animal type into the current cage, show the admin button,
 * load the platform scene, open the load error popup, write a test error log and switch the
 * achievement check mode. It also raises a property-changed event and defines attribute classes
 * that hold range, increment, sort order and display name values for its members.
 */
using System;
using System.ComponentModel;
using SRF;

using SRDebugger.Services;
using SRDebugger;
using SRF.Service;
using UnityEngine.SceneManagement;
using UnityEngine;
public class SROptions
{
   	[Category("spawn")]  
    AnimalType _spawnAnimal;  
      
      
    public AnimalType selectAnimalType
    {
        get { return _spawnAnimal; }
        set { _spawnAnimal = value; }
    }  
      
    public void spawnAnimal()
    {
		// Uses the cage index CageManager holds as current and always the normal invite type.
		CageManager.instance.SpawnAnimalWithCageIndex(CageManager.instance.currentCageIndex, _spawnAnimal,AnimalInviteType.normal);
    }
    
    public void OpenAdmin()
    {
		AdminCommand.instance.SetAdminBtn(true);    	
    }    
	
	#region "Singleton Implementation"

	/// <summary>
	/// One instance is created for the whole program; Current always returns it.
	/// </summary>
	private static readonly SROptions _current = new SROptions();

	public static SROptions Current { get { return _current; }}

	#endregion

	#region "INotifyPropertyChange Implementation"

	public event SROptionsPropertyChanged PropertyChanged;

	public void OnPropertyChanged(string propertyName)
	{
		if (PropertyChanged != null)
		{
			PropertyChanged(this, propertyName);
		}
	}

	/// <summary>
	/// The new value is ignored; only the property name is passed on to listeners.
	/// </summary>
	private void OnValueChanged(string n, object newValue)
	{
		OnPropertyChanged(n);
	}

	#endregion
	
	


	#region Attributes

	/// <summary>
	/// Each of these attributes only stores the numbers or name given to its constructor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class NumberRangeAttribute : Attribute
	{
		public readonly double Max;
		public readonly double Min;

		public NumberRangeAttribute(double min, double max)
		{
			Min = min;
			Max = max;
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class IncrementAttribute : Attribute
	{
		public readonly double Increment;

		public IncrementAttribute(double increment)
		{
			this.Increment = increment;
		}
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class SortAttribute : Attribute
	{
		public readonly int SortPriority;

		public SortAttribute(int priority)
		{
			SortPriority = priority;
		}
	}
	
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class DisplayNameAttribute : Attribute
	{
		public readonly string Name;

		public DisplayNameAttribute(string name)
		{
			Name = name;
		}
	}
	#endregion

	
	
	public void OpenPlatformScene()
    {
        SceneManager.LoadScene("platform");
    }

    public void OpenRestartPopup()
    {
        SaveLoadManager.OpenLoadErrorPopup();
    }

    public void TestErrorLog()
    {
        Debug.LogErrorFormat("Test Error Log at {0}", System.DateTime.Now);
    }

    public void ToggleAchievementCheck()
    {
        // Flips the flag, so each call switches between the two check modes.
        AchievementManager.instance.checkMode = !AchievementManager.instance.checkMode;
    }
}
