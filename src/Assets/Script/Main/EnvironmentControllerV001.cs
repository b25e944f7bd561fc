/*
 * Blends scene lighting toward a preset chosen by check: terrain and environment colour, main
 * light colour and intensity, ambient colour, and skybox tint. Start picks the preset from
 * subState/10, records the current values as blend start points, and applies the preset at once
 * through ChangeColor. ChangeColor also swaps the shader, skybox, ground texture, spotlight and
 * cloud sprites. Each frame ChangeColorEndless lerps from the stored values toward the preset over
 * 2 seconds. SetCheck and the Z to B keys choose presets 0 to 4 and restart the blend, but they
 * only change colours, not the assets ChangeColor swaps.
 */
using UnityEngine;

public class EnvironmentControllerV001 : MonoBehaviour {

	public Color[] colorScene;	
	public Color[] colorMainLight;
	public Color[] colorAmbientLight;
	public Color[] colorSkybox;
	public Material terrainMat;
	public Material environmentMat;
	public Light mainLight;
	public Light[] pointLight;
	public float[] mainIntensity;	
	public string[] landTexture;
	public Material[] useSkybox;
	public GameObject[] useSpotLight;
	public Sprite[] useCloud;
	public Shader[] useSharder;

	private int check;	
	private Color oldColor;
	private Color oldColorMainLight;
	private Color oldColorAmbientLight;
	private Color oldColorSkybox;
	private float oldIntensity;
	private float rate;
	private float duration;
	private int oldsence;
	private GameObject spotLight;
	private Transform[] thisCloud;

	public int SetCheck
	{
		set{ check = value; rate = 0.0f; }
	}

	void Start ()
	{
		// Integer division, so subState 23 selects preset 2.
		check = SystemStageV001.subState/10;
		
		oldColor = terrainMat.color;
		oldColorMainLight = mainLight.color;
		oldColorAmbientLight = RenderSettings.ambientSkyColor;
		// These are read before ChangeColor swaps the skybox. With rate at 0, the next Update
		// blends from these captured values, not from the preset ChangeColor just set.
		oldColorSkybox = RenderSettings.skybox.GetColor("_Tint");
		oldIntensity = mainLight.intensity;
		duration = 2.0f;
		
		thisCloud = GetComponent<CloudAnimationV001>().cloudObject;
		
		rate = 0.0f;
		ChangeColor();
	}
	
	void Update ()
	{	
		ChangeColorEndless();
		
		if(Input.GetKeyDown(KeyCode.Z))
		{	
			check = 0;
			rate = 0.0f;
		}
		else
		if(Input.GetKeyDown(KeyCode.X))
		{	
			check = 1;
			rate = 0.0f;
		}
		else
		if(Input.GetKeyDown(KeyCode.C))
		{	
			check = 2;
			rate = 0.0f;
		}
		else
		if(Input.GetKeyDown(KeyCode.V))
		{	
			check = 3;
			rate = 0.0f;
		}
		else
		if(Input.GetKeyDown(KeyCode.B))
		{	
			check = 4;
			rate = 0.0f;
		}
	}
	
	private void ChangeColorEndless()
	{
		if(rate < duration)
		{
			// rate/duration is the blend fraction, so rate 0.5 gives 25 percent. The environment
			// material also starts from the terrain colour.
			terrainMat.color = Color.Lerp(oldColor,colorScene[check],rate/duration);
			environmentMat.color = Color.Lerp(oldColor,colorScene[check],rate/duration);
			mainLight.color = Color.Lerp(oldColorMainLight,colorMainLight[check],rate/duration);
			RenderSettings.ambientSkyColor = Color.Lerp(oldColorAmbientLight,colorAmbientLight[check],rate/duration);
			RenderSettings.skybox.SetColor("_Tint",Color.Lerp(oldColorSkybox, colorSkybox[check],rate/duration));
			mainLight.intensity = Mathf.Lerp(oldIntensity,mainIntensity[check],rate/duration);			
			rate += Time.deltaTime;
		}
		else 
		{
			// After the blend ends, the current values are recaptured every frame, so the next
			// preset change blends from wherever the last one stopped.
			oldColor = terrainMat.color;
			oldsence = check;
			
			oldColorMainLight = mainLight.color;
			oldColorAmbientLight = RenderSettings.ambientSkyColor;
			oldColorSkybox = RenderSettings.skybox.GetColor("_Tint");
			oldIntensity = mainLight.intensity;
		}
		
	}
	
	
	private void ChangeColor()
	{
		terrainMat.color = colorScene[check];
		environmentMat.color = colorScene[check];
		environmentMat.shader = useSharder[check];
		
		mainLight.color = colorMainLight[check];
		RenderSettings.ambientSkyColor = colorAmbientLight[check];
		RenderSettings.skybox = useSkybox[check];
		RenderSettings.skybox.SetColor("_Tint",colorSkybox[check]);
	
		mainLight.intensity = mainIntensity[check];		
		
		terrainMat.mainTexture = Resources.Load("Texture/Ground/" +landTexture[check]) as Texture2D;
		// Frees the previous ground texture once nothing references it.
		Resources.UnloadUnusedAssets();
		
		// Any existing spotlight is destroyed. A new one is spawned only when the preset has a
		// prefab.
		if(useSpotLight[check] == null) 
		{
			if(spotLight != null)
			Destroy(spotLight);
		}
		else
		{
			if(spotLight != null)
			Destroy(spotLight);
			
			spotLight = Instantiate(useSpotLight[check]);
		}
		
		// Every cloud must have a SpriteRenderer; each one gets the preset's sprite.
		for(int i = 0; i < thisCloud.Length; i++)
		{
			thisCloud[i].GetComponent<SpriteRenderer>().sprite = useCloud[check];
		}
	}
}
