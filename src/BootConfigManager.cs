/*
 * A startup window where the player picks one of four resolutions and full screen using IMGUI. The
 * GameStart button or Return applies the choice, saves the config and loads the BootLogo scene.
 */
using UnityEngine;

public class BootConfigManager : MonoBehaviour {

	bool finishFlag = false;

	const int XSize = 150;
	const int YSize = 190;
	const int ButtonSize = 100;

	/// <summary>
	/// The values 1 to 4 map to 640×480 through 1280×960; any other value is stored but changes no
	/// resolution.
	/// </summary>
	int ScreenResolution;

	void Start () {
		ScreenResolution = GameMaster.gameConfig.ScreenResolution;
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Return)){
			Finished();
		}
	}

	void Finished()
	{
		// Both Return and the button lead here; the flag keeps the config from being applied and
		// the scene from loading twice.
		if(!finishFlag){
			finishFlag = true;

			SetScreenResolution(ScreenResolution);
			
			GameMaster.gameConfig.save();

			Application.LoadLevel("BootLogo");
			Destroy(this.gameObject);
		}
	}

	void SetScreenResolution(int num)
	{
		GameMaster.gameConfig.ScreenResolution = num;
		
		switch(num){
		case 1:
			Screen.SetResolution(640, 480, GameMaster.gameConfig.FullScreen);
			break;
		case 2:
			Screen.SetResolution(800, 600, GameMaster.gameConfig.FullScreen);
			break;
		case 3:
			Screen.SetResolution(1024, 768, GameMaster.gameConfig.FullScreen);
			break;
		case 4:
			Screen.SetResolution(1280, 960, GameMaster.gameConfig.FullScreen);
			break;
		}
	}

	void OnGUI()
	{
		// Centres the 150×190 group: on an 800×600 screen its top-left corner is (325, 205).
		GUI.BeginGroup(new Rect(Screen.width/2-XSize/2, Screen.height/2-YSize/2, XSize, YSize));
		{
			GUI.Box(new Rect(0,0,XSize,YSize), "Select Window Mode");

			//640×480
			if(GUI.Toggle(new Rect(35, 30, 80, 20), ScreenResolution==1, "640×480")){
				ScreenResolution = 1;
			}
			//800×600
			if(GUI.Toggle(new Rect(35, 50, 80, 20), ScreenResolution==2, "800×600")){
				ScreenResolution = 2;
			}
			//1024×768
			if(GUI.Toggle(new Rect(35, 70, 80, 20), ScreenResolution==3, "1024×768")){
				ScreenResolution = 3;
			}
			//1280×960
			if(GUI.Toggle(new Rect(35, 90, 80, 20), ScreenResolution==4, "1280×960")){
				ScreenResolution = 4;
			}

			//FullScreen
			GameMaster.gameConfig.FullScreen = GUI.Toggle(new Rect(35, 120, 80, 20), GameMaster.gameConfig.FullScreen, "FullScreen");

			//Finish
			if(GUI.Button( new Rect( ButtonSize/4, YSize*(1f/2f)+60, ButtonSize, 20 ), "GameStart" )){
				Finished();
			}
		}
		GUI.EndGroup();
	}
}
