/*
 * Each frame, shows or hides the shield sprite to match ShieldEnergy.IsActive, and decides what a
 * bomb does on contact. An active shield destroys the bomb and loses energy unless
 * GameParameters.Invulnerable is set. With the shield down, the bomb destroys the Player-tagged
 * object and ends the game, again unless invulnerable.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

  public ShieldEnergy shieldEnergy;

  private UISprite shieldSprite;

  public UISprite strongShieldSprite;

	// Use this for initialization
  void Start () 
  {
    shieldSprite = GetComponent<UISprite>();
	}
	
  	// Update is called once per frame
  void Update () 
  {
    if(!shieldEnergy.IsActive)
    {
      if(shieldSprite.enabled)
      {
        shieldSprite.enabled = false;
      }
    }
    else
    {
      if(!shieldSprite.enabled)
      {
        shieldSprite.enabled = true;
      }
    }
	}
	
  // Callback for the bombs sent from the bombers.
  void OnTriggerEnter( Collider collider )
  {
    if(collider.gameObject.tag.Equals("Bomb"))
    {
      if(shieldEnergy.IsActive)
      {
        if(!GameParameters.Invulnerable)
        {
          shieldEnergy.ShieldHit("Bomb");
        }
        // The bomb is removed even when invulnerable.
        Destroy(collider.gameObject);
      }
      else
      {
        if(!GameParameters.Invulnerable)
        {
          Destroy(GameObject.FindGameObjectWithTag("Player"));
          shieldEnergy.GameEnded();              
        }
      }               
    }
  }

  public void ShowStrongShield()
  {
    strongShieldSprite.enabled = true;
  }

  public void HideStrongShield()
  {
    strongShieldSprite.enabled = false;
  }

}
