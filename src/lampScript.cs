using UnityEngine;

public class lampScript : MonoBehaviour {
	

	//objects
	public GameObject lampObj;

	//materials
	public Material[] lampMetrials;

	//other
	private MeshRenderer lampMR;


	// Use this for initialization
	public void Start () {
	
	}

	public void Awake(){

	}



	/// <summary>
	/// true uses lampMetrials[1] and false uses lampMetrials[0]. The renderer is fetched again on
	/// every call.
	/// </summary>
	public void turnLight(string toTurnOn){
		Material[] lampMaterils = new Material[1];


		if(toTurnOn == "true"){
			lampMaterils[0]= lampMetrials[1];
		}else if(toTurnOn == "false") {
			lampMaterils[0]= lampMetrials[0];
		}


		lampMR = lampObj.GetComponent<MeshRenderer>();
		lampMR.materials = lampMaterils;


	}

	// Update is called once per frame
	public void Update () {
	
	}
}
