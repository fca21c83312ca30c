/*
 * Limits the camera to a centred strip and registers with STGManager, which can later move or
 * resize it.
 */
using UnityEngine;

public class ViewportController : MonoBehaviour {
	new Camera camera;

	void Awake () {
		camera = GetComponent<Camera>();
		Rect ViewPort = new Rect(0.2f,0,0.6f,1);
		camera.rect = ViewPort;
		STGManager.AddViewportController(this);
	}

	public void SetViewPortX(float x,float width){
		Rect ViewPort = new Rect(x,0,width,1);
		camera.rect = ViewPort;
	}
}
