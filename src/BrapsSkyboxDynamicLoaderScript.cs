/*
 * Builds one Mobile/Skybox material per named skybox at Start from six face textures in Resources,
 * and makes the material at defaultSkyBoxIndex the scene skybox. LoadSkyBox handles the LoadSkyBox
 * message that DalroraSkyBokMgrScript sends. It finds a name's index and copies that skybox's six
 * textures onto the current RenderSettings.skybox material, two faces per frame, rather than
 * switching materials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;
using Ionic.Zip;




public class BrapsSkyboxDynamicLoaderScript : MonoBehaviour {

	public Texture2D sbFront;
	public Texture2D sbBack;
	public Texture2D sbTop;
	public Texture2D sbRight;
	public Texture2D sbLeft;
	public Texture2D sbBottom;

	public Material mySkyBoxMat;

	/// <summary>
	/// One row per skybox name and one column per face, in the order Front, Back, Top, Bottom,
	/// Left, Right; LoadSkyBoxTextures relies on this column order.
	/// </summary>
	private Texture2D[,] skyboxesTexArr;
	public Material[] mySkyboxesMaterial;
	public int defaultSkyBoxIndex=2;


	public string[] skyboxNameArr=
	{
		"AlienGrey",
		"Asteroid_Belt",
		"GreenHills",
    		"Nebula",
		"RedPlanet",
		"Sand",
    		"Snow",
    		"SpaceStation",
    		"Water",
    		"Water2",
	};

	void Start()
	{
		// Sized for 10 names, so skyboxNameArr may hold at most 10 entries, and mySkyboxesMaterial
		// needs a slot for each name.
		skyboxesTexArr = new Texture2D[10,6];

		for (int myIndex=0; myIndex<skyboxNameArr.Length; myIndex++)
		{
			int direction=0;
			string boxName=skyboxNameArr[myIndex];
			skyboxesTexArr[myIndex,direction++] = Resources.Load("Skybox/" + boxName + "/"+boxName+"_Front") as Texture2D;
			skyboxesTexArr[myIndex,direction++] =  Resources.Load("Skybox/" + boxName + "/"+boxName+"_Back")  as Texture2D;
			skyboxesTexArr[myIndex,direction++] =  Resources.Load("Skybox/" + boxName + "/"+boxName+"_Top")  as Texture2D;
			skyboxesTexArr[myIndex,direction++] =  Resources.Load("Skybox/" + boxName + "/"+boxName+"_Bottom")  as Texture2D;
			skyboxesTexArr[myIndex,direction++] =  Resources.Load("Skybox/" + boxName + "/"+boxName+"_Left")  as Texture2D;
			skyboxesTexArr[myIndex,direction++] =  Resources.Load("Skybox/" + boxName + "/"+boxName+"_Right")  as Texture2D;

			mySkyboxesMaterial[myIndex]= new Material(Shader.Find ("Mobile/Skybox"));
			mySkyboxesMaterial[myIndex].SetTexture("_FrontTex", skyboxesTexArr[myIndex,0]);
			mySkyboxesMaterial[myIndex].SetTexture("_BackTex",  skyboxesTexArr[myIndex,1]);
			mySkyboxesMaterial[myIndex].SetTexture("_TopTex", skyboxesTexArr[myIndex,2]);
			mySkyboxesMaterial[myIndex].SetTexture("_BottomTex", skyboxesTexArr[myIndex,3]);
			mySkyboxesMaterial[myIndex].SetTexture("_LeftTex",skyboxesTexArr[myIndex,4]);
			mySkyboxesMaterial[myIndex].SetTexture("_RightTex", skyboxesTexArr[myIndex,5]);

		}

		// With the default names, index 2 is GreenHills.
		RenderSettings.skybox = mySkyboxesMaterial[defaultSkyBoxIndex];
	}

	IEnumerator LoadSkyBoxTextures(string name)
	{
		int index=0;
		
		for (index=0; index < skyboxNameArr.Length; index++)
		{
			if(skyboxNameArr[index]==name)
				break;
		}
		
		
		// An unknown name leaves index equal to the array length, so the skybox is left unchanged.
		if(index < skyboxNameArr.Length)
		{
			// This overwrites the textures of the material currently in use, which after Start is
			// the default skybox's own material.
			RenderSettings.skybox.SetTexture("_FrontTex", skyboxesTexArr[index,0]);
			RenderSettings.skybox.SetTexture("_BackTex",  skyboxesTexArr[index,1]);
			yield return new WaitForEndOfFrame();

			RenderSettings.skybox.SetTexture("_TopTex", skyboxesTexArr[index,2]);
			RenderSettings.skybox.SetTexture("_BottomTex", skyboxesTexArr[index,3]);
			yield return new WaitForEndOfFrame();
	
			RenderSettings.skybox.SetTexture("_LeftTex",skyboxesTexArr[index,4]);
			RenderSettings.skybox.SetTexture("_RightTex", skyboxesTexArr[index,5]);
		}
	
		yield return null;
	}
	

	public void LoadSkyBox(string name)
	{
		StartCoroutine(LoadSkyBoxTextures(name));
	}

}
