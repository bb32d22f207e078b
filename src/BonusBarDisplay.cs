/*
 * Shows or hides one of three bonus icons by type; BonusController calls it with true when a bonus
 * timer starts and with false when the timer ends.
 */
using UnityEngine;

public class BonusBarDisplay : MonoBehaviour {
	
	public UISprite doublePoints;
	public UISprite invulnerable;
	public UISprite superBullets;
	
	public void ShowBonus(GameParameters.BonusTypes type,bool show)
	{
		switch (type)
		{
		case GameParameters.BonusTypes.DOUBLE_POINTS:
			doublePoints.enabled = show;
			break;
		case GameParameters.BonusTypes.INVULNERABLE:
			invulnerable.enabled = show;
			break;
		case GameParameters.BonusTypes.SUPER_BULLETS:
			superBullets.enabled = show;
			break;
		}
	}
}
