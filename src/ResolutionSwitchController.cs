/*
 * Picks a texture resolution from the screen height in Awake and points the reference UI atlas at
 * a matching atlas loaded from Resources. The choice is stored in the static
 * ScreenParameters.resolution for other code to read, and the screen size is shown in the optional
 * labels. In the editor with disableInEditor set, nothing runs and the resolution keeps its
 * default.
 */
using UnityEngine;

public class ResolutionSwitchController : MonoBehaviour {

	
  int MDResolutionCutOff = 1100;
  int HDResolutionCutOff = 2048;

  public UIAtlas ReferenceAtlas;
  public string SDAtlasName;
  public string HDAtlasName;
  public string SHDAtlasName;
  string atlasName;

  public UIFont ReferenceFont;
  public string SDFontName;
  public string HDFontName;
  public string SHDFontName;


  public GameObject ReplacementAtlas;
  public GameObject ReplacementFont;

  public UILabel screenWidthLabel;  
  public UILabel screenHeightLabel;  

  public bool disableInEditor = true;

  string atlasPath = "Atlases";

  void Awake()
  {
    if(disableInEditor && Application.isEditor)
      return;

    int h = Screen.height;
    int w = Screen.width;

    if(screenHeightLabel)
    {
      screenHeightLabel.text = h.ToString();
    }

    if(screenWidthLabel)
    {
      screenWidthLabel.text = w.ToString();
    }

    // Heights of 2048 or more use HD, 1100 to 2047 use MD, and anything lower uses SD; for
    // example, a 1920-high screen gives MD and the Resources path Atlases/MD/MD.
    if(h >= HDResolutionCutOff)
    {
      ScreenParameters.resolution = ScreenParameters.RESOLUTION.HD;
      atlasName = "HD";
      Debug.Log("Setting texture to HD"); 
    }
    else if(h >= MDResolutionCutOff)
    {
      ScreenParameters.resolution = ScreenParameters.RESOLUTION.MD;
      Debug.Log("Setting texture to MD");
      atlasName = "MD";
    }
    else
    {
			ScreenParameters.resolution = ScreenParameters.RESOLUTION.SD;
      Debug.Log("Setting texture to SD");
      atlasName = "SD";
    }
    atlasPath += "/" + ScreenParameters.resolution.ToString() + "/" + atlasName;

    ReplacementAtlas = Resources.Load(atlasPath) as GameObject;
    ReferenceAtlas.replacement = ReplacementAtlas.GetComponent<UIAtlas>();

  }

}
