/*
 * Spawns zeppelins that leave a bonus where they are destroyed, shows floating instructions for
 * bonuses until they are seen, and runs a 10 second timer for each collected bonus type. The chain
 * runs CreateZeppelin, OnZeppelinDestroyed, GenerateBonus, and on collection HandleBonusCollected,
 * which starts the timer and raises OnBonusCollected. When the timer ends, the icon is hidden and
 * OnBonusEnded is raised. A PlayerPrefs flag records that the instructions were seen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BonusController : MonoBehaviour {
	
	private const string BONUS_SHOWN_KEY = "BONUS_INSTRUCTIONS";
	public delegate void BonusCollected(GameParameters.BonusTypes type);
	public delegate void BonusEnded(GameParameters.BonusTypes type);
	
	public BonusBarDisplay bonusBarDisplay;
	public GameObject bonusPrefab;
	public GameObject zepplinPrefab;
	public FloatingInstructions floatingInstructions;
	private float[] zepplinLanes = { -150, -820};
	
	public event BonusCollected OnBonusCollected;
	public event BonusEnded OnBonusEnded;
	
	public void CreateZeppelin()
	{
		// Integer Random.Range excludes the maximum, so dir is -1 or 0. The rotation is taken
		// before 0 becomes 1, giving -180 degrees when dir is -1 and 0 when it is 1.
		int dir = Random.Range(-1,1);
		float rotationValue = 180 * dir;
		if(dir == 0)
		{
			dir++;
		}
		int lane = Random.Range(0,2); // 0 or 1
		GameObject newZepplin = Instantiate(zepplinPrefab) as GameObject; // create zeppelin
		float width = newZepplin.GetComponent<Zepplin>().GetWidth(); // save width so we can know at which X the zeppelin need to be initialized
		newZepplin.GetComponent<FlyingObject>().OnDestroyed += OnZeppelinDestroyed;  //add event handling for when it is destroyed
		newZepplin.transform.parent = this.transform.parent;
		newZepplin.transform.localScale = Vector3.one;
		newZepplin.transform.localRotation = Quaternion.Euler(new Vector3(0,0,rotationValue));
		newZepplin.GetComponent<Zepplin>().Init(dir);
		// With dir 1 the zeppelin starts half its width past GetLeftX(); with dir -1 the x is
		// mirrored to the other side.
		newZepplin.transform.localPosition = new Vector3(dir * (ScreenParameters.GetLeftX() - (width / 2)), zepplinLanes[lane], 0); // init its position
	}
	
	/// <summary>
	/// The bonus id is 0 or 1, since integer Random.Range excludes its maximum, and the bonus
	/// appears at the local position of the transform passed with the event.
	/// </summary>
	private void OnZeppelinDestroyed(Transform transform, int points, int lane, float energy)
	{
		//1) get a bonus type
		int bonusType = Random.Range(0,2);
		//2) generate a bonus at the collision place
		GenerateBonus(bonusType,transform.localPosition);
		
	}
	
	public void GenerateBonus(int bonusId,Vector3 position)
	{
		GameObject newBonus = Instantiate(bonusPrefab) as GameObject;
		newBonus.GetComponent<Bonus>().OnCollected += HandleBonusCollected;
		newBonus.GetComponent<Bonus>().OnDestroyed += HandleBonusDestroyed;
		newBonus.transform.parent = this.transform.parent;
		newBonus.transform.localScale = Vector3.one;
		newBonus.transform.localPosition = position;
		newBonus.GetComponent<Bonus>().Init(bonusId);
		newBonus.GetComponent<UISpriteAnimation>().OnAnimationFinished += HandleBonusAnimationFinished;
		ShowBonusInstructions(position);
	}
	
	void ShowBonusInstructions (Vector3 position)
	{
		// A missing key reads as 0, so the instructions show until the flag is stored as 1.
		int bonusInstructionsShowen = PlayerPrefs.GetInt(BONUS_SHOWN_KEY,0);
		if(bonusInstructionsShowen == 0)
		{
			floatingInstructions.StartInstructions(position);
		}
	}

	void HandleBonusAnimationFinished ()
	{
	}
	
	void HandleBonusDestroyed (Transform transform, int points, int lane, float energy)
	{
		if(floatingInstructions != null && floatingInstructions.IsActive())
		{
			floatingInstructions.StopInstructions();
		}
	}
	
	private void HandleBonusCollected(GameParameters.BonusTypes type) {
		AddBonus(type);
		OnBonusCollected(type);

		// The flag is stored only if the instructions were still active when the bonus was taken.
		if(PlayerPrefs.GetInt(BONUS_SHOWN_KEY) == 0 && floatingInstructions.IsActive())
		{
			PlayerPrefs.SetInt(BONUS_SHOWN_KEY,1); // indicate that bonus int was shown so next time floating isnt necessary
			floatingInstructions.StopInstructions();
		}

		AudioCenter.PlaySound(AudioCenter.Sounds.Bonus);
	}
	
	public void AddBonus(GameParameters.BonusTypes type)
	{
		switch(type)
		{
		case GameParameters.BonusTypes.DOUBLE_POINTS:
			// If this bonus is already in effect, its running timer is stopped, so a second pickup
			// restarts the full 10 seconds. Stopping by name works because the coroutine was also
			// started by name.
			if(GameParameters.ScoreMultiply == 2)
			{
				StopCoroutine("DoublePoints");
			}
				StartCoroutine("DoublePoints");
			
			break;
		case GameParameters.BonusTypes.INVULNERABLE:
			if(GameParameters.Invulnerable)
			{
				StopCoroutine("INVULNERABLE");
			}
			StartCoroutine("INVULNERABLE");
			break;
		case GameParameters.BonusTypes.SUPER_BULLETS:
			if(GameParameters.SuperBullets)
			{
				StopCoroutine("SuperBullets");
			}
			StartCoroutine("SuperBullets");
			break;
		}
	}
	
	IEnumerator DoublePoints() 
	{
		bonusBarDisplay.ShowBonus(GameParameters.BonusTypes.DOUBLE_POINTS,true);
		yield return new WaitForSeconds(10); //  duration
		// After game over the icon stays on and no end event is raised.
		if(!GameParameters.GameOver)
		{
			bonusBarDisplay.ShowBonus(GameParameters.BonusTypes.DOUBLE_POINTS,false);
			OnBonusEnded(GameParameters.BonusTypes.DOUBLE_POINTS);
		}
	}
	
	IEnumerator INVULNERABLE() 
	{
		bonusBarDisplay.ShowBonus(GameParameters.BonusTypes.INVULNERABLE,true);
		yield return new WaitForSeconds(10); //  duration
		if(!GameParameters.GameOver)
		{
			bonusBarDisplay.ShowBonus(GameParameters.BonusTypes.INVULNERABLE,false);
			OnBonusEnded(GameParameters.BonusTypes.INVULNERABLE);
		}
	}
	
	IEnumerator SuperBullets() 
	{
		bonusBarDisplay.ShowBonus(GameParameters.BonusTypes.SUPER_BULLETS,true);
		yield return new WaitForSeconds(10); //  duration
		if(!GameParameters.GameOver)
		{
			bonusBarDisplay.ShowBonus(GameParameters.BonusTypes.SUPER_BULLETS,false);
			OnBonusEnded(GameParameters.BonusTypes.SUPER_BULLETS);
		}
	}
}
