/*
 * Gives static access to play-area geometry read from three UI anchor objects found by tag, plus
 * the current aspect ratio and texture resolution. Awake must run before any getter, because the
 * getters read the static anchor references it fills. The derived values subtract fixed bar
 * heights from the anchor positions.
 */
using UnityEngine;

public class ScreenParameters : MonoBehaviour {

  private const float STATUS_BAR_HEIGHT = 120;
  private const float ENERGY_BAR_HEIGHT = 90;
  private const float HEIGHT_UNIT = 88;


  private static GameObject topAnchor;
  private static GameObject leftAnchor;
  private static GameObject bottomAnchor;

  public enum ASPECT_RATIO
  {
    Aspect_16x9,
    Aspect_15x9,
    Aspect_16x10,
    Aspect_4x3,
    Aspect_3x2
  }
  public enum RESOLUTION
  {
	  HD,
	  MD,
	  SD
  }


  public static ASPECT_RATIO aspectRatio;
  public static RESOLUTION resolution = RESOLUTION.MD;

  void Awake()
  {
    topAnchor = GameObject.FindGameObjectWithTag("TopAnchor");
    bottomAnchor = GameObject.FindGameObjectWithTag("BottomAnchor");
    leftAnchor = GameObject.FindGameObjectWithTag("LeftAnchor");
  }

  public static float GetBottomY()
  {
    return bottomAnchor.transform.localPosition.y;
  }

  public static float GetTopY()
  {
    return topAnchor.transform.localPosition.y;
  }

  public static float GetLeftX()
  {
    return leftAnchor.transform.localPosition.x;
  }

  public static float GetTopView()
  {
    // For example, a top anchor at y 640 gives a top view of 520, below the 120-unit status bar.
    return GetTopY() - STATUS_BAR_HEIGHT;
  }

  public static Vector3 GetBottomView()
  {
	// Keeps the bottom anchor's x and raises y by the 90-unit energy bar; z is 0.
	Vector3 bottomView = new Vector3(bottomAnchor.transform.localPosition.x, GetBottomY() + ENERGY_BAR_HEIGHT);
    return bottomView;
  }

  public static float GetViewHeight()
  {
    return GetTopY() - GetBottomY();
  }

  public static float GetHeightUnit()
  {
    return HEIGHT_UNIT;
  }

  public static ASPECT_RATIO GetAspectRatio()
  {
    return aspectRatio;
  } 


  public static RESOLUTION GetResolution()
  {
    return resolution;
  }

    void OnApplicationPause(bool pause)
    {
        
    }
}
