using UnityEngine;

[System.Serializable]
public class JMouse : MonoBehaviour {
	
	public GameObject pCallbackObject;
	public string pCallbackName;
	/// <summary>
	/// 0 means the object responds whatever window is active.
	/// </summary>
	public int pWindow;
	/// <summary>
	/// When set, only pixels with alpha above 0 count as part of the object.
	/// </summary>
	public bool pMatte;
	
	/// <summary>
	/// Tracks whether the cursor is over an opaque pixel, so enter and exit are each sent once per
	/// crossing.
	/// </summary>
	private bool pInSprite;
	
	//For programmatic build
	public void Setup(GameObject theGameObject, object callbackObject, string callbackName, int window, bool matte)
	{
		pCallbackObject = callbackObject as GameObject;
		pCallbackName = callbackName;
		pWindow = window;
		pMatte = matte;
	}
	
	//Manual build
	public void Start()
	{
		if (gameObject.GetComponent<BoxCollider>() == null)
			gameObject.AddComponent<BoxCollider>();
		gameObject.GetComponent<BoxCollider>().isTrigger = true;
		int buffer = 100;
		Vector3 extents = gameObject.GetComponent<BoxCollider>().extents;
		// Deepens the collider along z so mouse rays still hit it for the pixel test.
		extents.z = buffer; //collider is needed for OnMouseOver with JMatte, this is the easiest, eh?
		gameObject.GetComponent<BoxCollider>().extents = extents;
	}
	
	//Manual build
	public void Setup(object callbackObject, string callbackName, int window, bool matte) {
		pCallbackObject = callbackObject as GameObject;
		pCallbackName = callbackName;
		pWindow = window;
		pMatte = matte;
	}
	
	
	public void OnMouseUpAsButton()
	{
		print(pCallbackObject);
		print("window = " + pWindow + " and pActiveWindow = " + JVars.pActiveWindow);
		if (pWindow == JVars.pActiveWindow || pWindow == 0)
		{	
		print("next test to see where we are");
			// RequireReceiver: the callback object must implement JOnClick.
			if (!pMatte) pCallbackObject.SendMessage("JOnClick", SendMessageOptions.RequireReceiver);
			else if (MatteMouseover()) pCallbackObject.SendMessage("JOnClick", SendMessageOptions.RequireReceiver);
		}
	}
	
	public void OnMouseEnter()
	{
		if (pWindow == JVars.pActiveWindow || pWindow == 0)
			if (!pMatte)
			pCallbackObject.SendMessage("JMouseEnter", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnMouseExit()
	{
		if (pWindow == JVars.pActiveWindow || pWindow == 0)
			if (!pMatte)
				pCallbackObject.SendMessage("JMouseExit", SendMessageOptions.DontRequireReceiver);
			else if (pInSprite)
			{
				pInSprite = false;
				pCallbackObject.SendMessage("JMouseExit", SendMessageOptions.DontRequireReceiver);
			}
	}
	
	/// <summary>
	/// In matte mode, enter and exit come from per-frame pixel tests here rather than from the
	/// collider's own enter and exit.
	/// </summary>
	public void OnMouseOver()
	{
		if (pMatte)
			if (!pInSprite && MatteMouseover())
			{
				pInSprite = true;
				pCallbackObject.SendMessage("JMouseEnter", SendMessageOptions.DontRequireReceiver);
			}
			else if (pInSprite && !MatteMouseover())
			{
				pInSprite = false;
				pCallbackObject.SendMessage("JMouseExit", SendMessageOptions.DontRequireReceiver);
			}
		
	}
	
	/// <summary>
	/// Turns the hit point into a UV across the box collider, then into texel coordinates. For
	/// example, u=0.5 on a 256-wide texture gives x=128. It then tests that pixel's alpha.
	/// </summary>
	private bool MatteMouseover()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
    	RaycastHit hit;
    	this.collider.Raycast(ray, out hit, Mathf.Infinity);
    	// A box collider gives no texture coordinate, so the UV is where the hit lies on the box.
    	BoxCollider box = gameObject.GetComponent<BoxCollider>();
    	Vector3 uv = transform.InverseTransformPoint(hit.point) - box.center;
    	float portion = (uv.x / box.size.x + 0.5f) * this.renderer.material.mainTexture.width;
    	Vector2 point = new Vector2(portion, (uv.y / box.size.y + 0.5f) * this.renderer.material.mainTexture.height);
		Color pixelColor = (this.renderer.material.mainTexture as Texture2D).GetPixel((int)point.x, (int)point.y);
		if (pixelColor.a > 0) return true;
		else return false;
	}
}
