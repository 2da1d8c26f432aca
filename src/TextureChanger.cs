using UnityEngine;

public class TextureChanger : MonoBehaviour {

	public Material[] tures;
	// Use this for initialization
	void Start () {

		changeTexture (0);
	}

	/// <summary>
	/// t indexes tures and must lie between 0 and tures.Length - 1.
	/// </summary>
	public void changeTexture(int t){
		GetComponent<Renderer> ().material = tures [t];

	}
	// Update is called once per frame
	void Update () {
	
	}
}
