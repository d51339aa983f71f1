using UnityEngine;

// This class will allow you to anchor game objects relative to the screen size
[System.Serializable]
public class AnchorNGUI : MonoBehaviour {
	
	// This value is used to place the objects relative to the screen size. The center being 5
	public int anchorID = 1;

	// This is the offset the relative position of this object will have
	public Vector3 margin;
	
	 // These are the relative positions
	Vector3 position;
	
	// Screen Width
	float sw;
	// Screen Height
	float sh;
	
	float cas;
	bool checkFlag = true;
	
	// Use this for initialization
	public virtual void Awake ()
	{
		sw  = 	Screen.width;
		sh 	= 	Screen.height;
		
		
		// Scale so the shorter screen side becomes 640 units; a 1280x720 screen gives cas = 720 /
		// 640 = 1.125.
		if (sw <= sh) cas = sw / 640f;
		else cas = sh / 640f;
		
		// Screen size in reference units: 1280x720 becomes about 1138 by 640, and the half sizes
		// below measure from the centre to an edge.
		sw = Screen.width / cas;
		sh = Screen.height / cas;
		
		ChangeAnchor();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(checkFlag){
			// Cleared before the call, so the anchor is applied again only in the first Update
			// after Awake; later screen changes are ignored.
			checkFlag = false;
			ChangeAnchor();
		}
	}
	
	/// <summary>
	/// Writes localPosition, so the result is relative to the parent, while x and y come from the
	/// main camera's world position. Needs a camera tagged MainCamera.
	/// </summary>
	public virtual void ChangeAnchor()
	{
		// Compute the new position using Camera.main.transform.position as a reference.
		position = Camera.main.transform.position;
		// Compute the new Z as the old Z
		position.z = this.transform.localPosition.z;
		
		// 0, or any value outside 1 to 9, leaves localPosition untouched. margin.y is subtracted,
		// so a positive value moves the object down.
		if(anchorID == 0 ) return;
		// Top Left - Anchor = 1
		if(anchorID == 1 ) this.transform.localPosition = new Vector3(  position.x - sw*0.5f + margin.x, position.y + sh*0.5f - margin.y, position.z + margin.z);
		// Top Center - Anchor = 2
		if(anchorID == 2 ) this.transform.localPosition = new Vector3(  position.x + margin.x, position.y + sh*0.5f - margin.y, position.z + margin.z);
		// Top Right - Anchor = 3
		if(anchorID == 3 ) this.transform.localPosition = new Vector3(  position.x + sw*0.5f - margin.x, position.y + sh*0.5f - margin.y, position.z + margin.z);
		
		// Middle Left - Anchor = 4
		if(anchorID == 4 ) this.transform.localPosition = new Vector3(  position.x - sw*0.5f + margin.x, position.y - margin.y, position.z + margin.z);
		// Middle Center - Anchor = 5
		if(anchorID == 5 ) this.transform.localPosition = new Vector3(  position.x + margin.x, position.y - margin.y, position.z + margin.z);
		// Middle Right - Anchor = 6
		if(anchorID == 6 ) this.transform.localPosition = new Vector3(  position.x + sw*0.5f + margin.x, position.y - margin.y, position.z + margin.z);
		
		// Bottom Left - Anchor = 7
		if(anchorID == 7 ) this.transform.localPosition = new Vector3(  position.x - sw*0.5f + margin.x, position.y - sh*0.5f - margin.y, position.z + margin.z);
		// Bottom Center - Anchor = 8
		if(anchorID == 8 ) this.transform.localPosition = new Vector3(  position.x + margin.x, position.y - sh*0.5f - margin.y, position.z + margin.z);
		// Bottom Right - Anchor = 9
		if(anchorID == 9 ) this.transform.localPosition = new Vector3(  position.x + sw*0.5f + margin.x, position.y - sh*0.5f - margin.y, position.z + margin.z);
	}
}
