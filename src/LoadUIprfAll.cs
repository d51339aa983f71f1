/*
 * On each enable, instantiates a prefab loaded from Resources by folder plus name and places it
 * beside this object, under the same parent. It then moves the copy to a fixed local position
 * chosen by folder and name. On disable it destroys that copy, so each enable/disable pair creates
 * and removes one instance.
 */
using UnityEngine;

[System.Serializable]
public class LoadUIprfAll : MonoBehaviour {
	private GameObject prid;
	
	public string folder;
		
	public string loadUIprf;
	
	void  Start (){}
	
	void  Update (){}
	
	void  OnEnable (){
		// The load path is plain concatenation, so folder must end with a slash, as the compared
		// folder strings do.
		prid = 	(GameObject)Instantiate(Resources.Load(folder + loadUIprf),new Vector3(0,0,0),Quaternion.Euler(0,0,0));
		prid.name = loadUIprf;
		prid.transform.parent = transform.parent;
		prid.transform.localPosition = Vector3.zero;
		prid.transform.localRotation = Quaternion.identity;
		prid.transform.localScale = Vector3.one;
		
		if(folder == "NGUI/_StateHome/"){
			if(prid.name == "Title") prid.transform.localPosition = new Vector3(0,300,0);
			else if(prid.name == "LabelBestScore") prid.transform.localPosition = new Vector3(0,200,0);
			
		}else if(folder == "NGUI/_WindowResult/"){
			// When Dconf.isNewBest is 1, LabelBestScore goes to y 1900 and LabelNewBestScore to y
			// 190; otherwise the two swap.
			if(prid.name == "Title") prid.transform.localPosition = new Vector3(0,330,0);
			else if(prid.name == "LabelResultScore") prid.transform.localPosition = new Vector3(0, 230,  0);
			else if(prid.name == "LabelBestScore")  	 	if(Dconf.isNewBest == 1) prid.transform.localPosition = new Vector3(0, 1900,  0); else prid.transform.localPosition = new Vector3(0, 190,  0);
			else if(prid.name == "LabelNewBestScore")  		if(Dconf.isNewBest == 1) prid.transform.localPosition = new Vector3(0, 190,  0); else prid.transform.localPosition = new Vector3(0, 1900,  0);
			else if(prid.name == "ButtonStateHome")  prid.transform.localPosition = new Vector3(-200,-50,   0);
		}else{
			if(prid.name != "")
			if(prid.name == "Tap") prid.transform.localPosition = new Vector3(16, 150,  0);
			
		}
	}
	
	void  OnDisable (){
		Destroy(prid);
	}
}
