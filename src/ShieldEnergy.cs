using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shield energy runs from 0 to 1; the slider eases toward targetValue, and the shield switches off
/// below MIN_SHIELD_VALUE.
/// </summary>
public class ShieldEnergy : MonoBehaviour {

	private const bool GOD_MODE = false;

	// the min shield value below which the shield is inactive
	private const float MIN_SHIELD_VALUE = 0.2f;


  public delegate void GameOverEvent();
  public event GameOverEvent OnGameOver;

  private Dictionary<string, float> bombToDamage;

  private float energyRegenarateRate = 0.01f;
  private UISlider energySlider;

  public UILabel energyBonusLabel;

  private float targetValue;

  public bool IsActive
  {
    get;
    set;
  }

  /// <summary>
  /// Static, so it outlives a scene reload; RestartGame clears it through StreakCleared.
  /// </summary>
  static int energyMultipy = 1;

  void Awake()
  {
    energyBonusLabel.enabled = true;
    IsActive = true;    
    targetValue = 1.0f;
    ShowEnergy(true);
  }

  void Start () 
  {      
    energySlider = GetComponent<UISlider>();
    bombToDamage = new Dictionary<string, float>(){{"Bomb", -0.3f}};
    // Runs every second starting now, adding 0.01 times the multiplier, e.g. 0.03 at X3.
    InvokeRepeating("TimedEnergyDecrease", 0, 1);
	}

	void Update () 
	{	
    // The slider moves toward the target by a fraction of the gap each frame, so it eases in and
    // stops moving while timeScale is 0.
    float newValue = Mathf.Lerp(energySlider.value, targetValue, Time.deltaTime);
    // The slider never drops below 0.01, although the target can reach 0.
    newValue = Mathf.Clamp(newValue, 0.01f, 1.0f);

    energySlider.value = newValue;
    CheckEnergy();
	}

  // updates energy with time
	void TimedEnergyDecrease()
	{
		if (!GameParameters.GamePaused && !GameParameters.GameOver) 
		{
			UpdateEnergy(energyRegenarateRate * energyMultipy);
		}
	}

  // updates shield energy by amount
  public void UpdateEnergy(float updateBy)
  {
    targetValue = Mathf.Clamp(targetValue + updateBy, 0.0f, 1.0f);
  }
	
  // updates shield energy as per the type of hit
	public void ShieldHit(string type)
	{
    float amountToHit = 0;
    AudioCenter.PlaySound(AudioCenter.Sounds.Hit_By_Bomb);

    if(UnityEngine.Application.platform == RuntimePlatform.Android)
    {
      try
      {
        TouchSense.instance.playBuiltinEffect(46);
      }
      catch(System.Exception e)
      {
        Debug.Log(e.ToString());
      }
    }

    // Unknown hit types leave amountToHit at 0, so they do no damage.
    bombToDamage.TryGetValue(type, out amountToHit);      
    UpdateEnergy(amountToHit);      
	}

  // deactivates the shield when the energy is below the minimum
  // threshold and activates it again when it is above
  void CheckEnergy()
  {
    if(energySlider.value < MIN_SHIELD_VALUE)
    {
			if(IsActive)
			{
      	IsActive = false;
			}
    }
    else
    {
	    if(!IsActive)
	    {
	      IsActive = true;
	    }
    }
  }

  public void UpdateStreak()
  {
    // Integer division: a streak of 25 gives 2, so the multiplier becomes 3; streaks under 10
    // leave it unchanged.
    int val = GameParameters.Streak/10;

    if(val > 0 && energyMultipy != (val+1))
    {
      energyMultipy = val + 1;
      energyBonusLabel.text = "ENERGY X" + energyMultipy;
    }
  }

  public void StreakCleared()
  {
    energyBonusLabel.text = string.Empty;
    energyMultipy = 1;    
  }

  public void GameEnded()
  {
    energyBonusLabel.enabled = false;
    ShowEnergy(false);
    // Invoked without a null check, so it needs a subscriber.
    OnGameOver();
  }
    
  public void ShowEnergy(bool show)
  {
    foreach (Transform child in transform)
    {
      // Every child must have a UISprite or this throws.
      child.GetComponent<UISprite>().enabled = show;
    }
  }
}
