/*
 * Feeds an old-TV shader on this object's renderer material a looping time counter and a
 * distortion amount every frame.
 */
using UnityEngine;

[@AddComponentMenu("Camera Filter Pack/TV/Old")]
public class CameraFilterPack_TV_Old : MonoBehaviour
{
	#region Variables
	public Shader SCShader;
	private float TimeX = 1.0f;
	private Material SCMaterial;
	[Range(1, 10)] public float Distortion = 1.0f;
	public static float ChangeDistortion;
	#endregion

	void Start()
	{
		ChangeDistortion=Distortion;
		SCMaterial = GetComponent<Renderer>().material;
	}

	void Update()
	{
		if (Application.isPlaying)
		{
			// In play mode the shared static overrides the inspector value, so setting
			// ChangeDistortion affects every instance.
			Distortion = ChangeDistortion;
		}
		
		TimeX += Time.deltaTime;
		if (TimeX > 100) TimeX = 0;
		SCMaterial.SetFloat("_TimeX", TimeX);
		SCMaterial.SetFloat("_Distortion", Distortion);
	}
}
