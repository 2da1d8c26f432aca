/*
 * Each frame, casts a ray from the main camera through every touch point, limited to the layers in
 * touchLM. When a touch has just begun, it sends onTouchBegin to the first object hit; objects
 * without that method ignore the message.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour {

	public LayerMask touchLM;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		int tCount = Input.touchCount;

		if(tCount>0){
			
			for(int i =0;i<tCount;++i){
				
				Touch t = Input.GetTouch(i);
				
				Ray ray = Camera.main.ScreenPointToRay(t.position);
				
				RaycastHit hit;
				
				if(Physics.Raycast(ray,out hit,Mathf.Infinity,touchLM)){
					
					GameObject dObject = hit.transform.gameObject;
					
					if(t.phase == TouchPhase.Began){
						
						dObject.SendMessage("onTouchBegin",SendMessageOptions.DontRequireReceiver);
						Debug.Log("touch has began");
					}
					
					
				}
				
				
			}
			
		}

	
	}
}
