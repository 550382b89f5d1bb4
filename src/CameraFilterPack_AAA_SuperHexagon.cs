/*
 * A camera image effect that draws the frame through a hexagon shader, passing it the inspector
 * settings, a looping time value and the source size. Start copies the instance settings,
 * including the hexagon colour, into this class's own static Change fields. These are separate
 * from the SuperComputer statics. Start then finds the shader by name. During play, Update copies
 * the statics back every frame, so outside code drives the effect by writing them. OnRenderImage
 * creates the material on first use and blits through it, or copies the frame unchanged without a
 * shader, and OnDisable destroys the material.
 */
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("Camera Filter Pack/AAA/Super Hexagon")]
public class CameraFilterPack_AAA_SuperHexagon : MonoBehaviour
{
    #region Variables
    public Shader SCShader;

    private Vector4 ScreenResolution;
    private Material SCMaterial;
    [Range(0f, 1f)]

    public float _AlphaHexa = 1.0f;
    /// <summary>
    /// Gains the full frame time each render and wraps to 0 past 100, so at any frame rate it loops
    /// about every 100 seconds.
    /// </summary>
    private float TimeX = 1.0f;
    [Range(0.2f, 10f)]
    public float HexaSize = 2.5f;
    
    public float _BorderSize = 1.0f;
    public Color _BorderColor = new Color(0.75f, 0.75f, 1.0f, 1.0f);
    public Color _HexaColor = new Color(0.0f, 0.5f, 1f, 1.0f);
    public float _SpotSize = 2.5f;
    public Vector2 center = new Vector2(0.5f, 0.5f);
    public float Radius = 0.25f;
    /// <summary>
    /// All instances of this class share these statics, so the last Start to run decides what every
    /// instance shows during play.
    /// </summary>
    public static Color ChangeBorderColor;
    public static Color ChangeHexaColor;
    public static float ChangeBorderSize = 1.0f;
    public static float ChangeSpotSize = 1.0f;
    public static float ChangeAlphaHexa = 1.0f;
    public static float ChangeValue;
    public static Vector2 Changecenter = new Vector2(0.0f, 0.0f);
    public static float ChangeRadius;
    #endregion

    #region Properties
    /// <summary>
    /// Created only on first access and only after SCShader is set. It is hidden and not saved with
    /// the scene, and OnDisable destroys it.
    /// </summary>
    Material material
    {
        get
        {
            if (SCMaterial == null)
            {
                SCMaterial = new Material(SCShader);
                SCMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return SCMaterial;
        }
    }
    #endregion

    void Start()
    {
        // Must happen before the first play-mode Update, or Update would load the static defaults,
        // for example a HexaSize of 0 from ChangeValue.
        Changecenter = center;
        ChangeRadius = Radius;
        ChangeValue = HexaSize;
        ChangeAlphaHexa = _AlphaHexa;
        ChangeBorderSize = _BorderSize;
        ChangeBorderColor = _BorderColor;
        ChangeHexaColor = _HexaColor;
        ChangeSpotSize = _SpotSize;


        // Overrides any shader set in the inspector. A null result makes OnRenderImage fall back
        // to a plain copy.
        SCShader = Shader.Find("CameraFilterPack/AAA_Super_Hexagon");
        // Turning the component off on hardware without image-effect support stops OnRenderImage
        // from being called at all.
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
            return;
        }
    }

    #region OnRenderImage
    void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
    {
        #region Shader
        if (SCShader != null)
        {
            TimeX += Time.deltaTime;
            if (TimeX > 100) TimeX = 0;
            material.SetFloat("_TimeX", TimeX);
           material.SetFloat("_Value", HexaSize);
            material.SetFloat("_PositionX", center.x);
            material.SetFloat("_PositionY", center.y);
            material.SetFloat("_Radius", Radius);
            material.SetFloat("_BorderSize", _BorderSize);
            material.SetColor("_BorderColor", _BorderColor);
            material.SetColor("_HexaColor", _HexaColor);
            material.SetFloat("_AlphaHexa", _AlphaHexa);
            material.SetFloat("_SpotSize", _SpotSize);
            // Taken from the source texture every frame so that size changes reach the shader.
            material.SetVector("_ScreenResolution", new Vector4(sourceTexture.width, sourceTexture.height, 0.0f, 0.0f));
            Graphics.Blit(sourceTexture, destTexture, material);
        }
        else
        {
            Graphics.Blit(sourceTexture, destTexture);
        }
        #endregion
    }
    #endregion

    #region Update

    void Update()
    {
        // Only during play; in edit mode the inspector fields are used directly, while in play
        // they are overwritten from the statics every frame.
        if (Application.isPlaying)
        {
            HexaSize = ChangeValue;
            center = Changecenter;
            Radius = ChangeRadius;
            _BorderSize = ChangeBorderSize;
            _BorderColor = ChangeBorderColor;
            _HexaColor = ChangeHexaColor;
            _SpotSize = ChangeSpotSize;
            _AlphaHexa = ChangeAlphaHexa;
        }
    }

    #endregion

    #region OnDisable

    void OnDisable()
    {
        // Once destroyed, SCMaterial compares equal to null under Unity's rules, so re-enabling
        // the effect builds a fresh material.
        if (SCMaterial)
        {
            DestroyImmediate(SCMaterial);
        }
    }

    #endregion

}
