/*
 * Types text one character at a time into a tk2dTextMesh, playing a sound for each step.
 * StartPrint resets the buffer and starts the Print coroutine by name. Print restarts itself until
 * the mesh text equals Text, then raises OnPrintComplete. OnDisable stops the coroutine by the
 * same name, and OnEnable can start printing automatically from a localized string.
 */
using UnityEngine;
using System.Collections;
using System.Text;

[RequireComponent( typeof( tk2dTextMesh ) )]
public class Typewriter : MonoBehaviour
{
    #region Variables
    public float Delay=0.3f;
    
    private tk2dTextMesh SpriteText;
    
    public string localize;
    
    public string Text;
    
    /// <summary>
    /// Index of the next character of Text to append.
    /// </summary>
    private int CurrentChar = 0;
    
    private StringBuilder sb=new StringBuilder();
    
    public bool AutoStart = false;

    public float AutoStartDelay = 0; // start delay in seconds.
    
    /// <summary>
    /// Guards against starting a second print while one is running.
    /// </summary>
    private bool isRunning = false;

    public System.Action<Typewriter> OnPrintComplete = null;

    public bool IsCompleted = false;
	#endregion

    #region Start / Stop / Pause / ect
    void OnEnable()
    {
        if ( AutoStart && !isRunning )
        {
            if ( string.IsNullOrEmpty( localize ) )
            {
                // With no key set, the GameObject's name is passed to Localize.Format.
                StartPrint( Localize.Format( name ), AutoStartDelay );
            }
            else
            {
                StartPrint( Localize.Format( localize ), AutoStartDelay );
            }
        }
    }

    void OnDisable()
    {
        // Stopping by string works only because the coroutine was started by name.
        StopCoroutine( "Print" );
        isRunning = false;
    }

    void Awake()
    {
        SpriteText = GetComponent<tk2dTextMesh>();
        SpriteText.text = string.Empty;
    }

    public void StartPrint( string text,float startDelay = 0 )
    {
        // A call made while printing is running is ignored; the new text is not queued.
        if ( !isRunning )
        {
            isRunning = true;

            Text = text;

            if (sb.Length>0) sb.Remove(0,sb.Length);
                
            SpriteText.text = string.Empty;

            CurrentChar = 0;

            StartCoroutine( "Print", startDelay );
        }
    }

    /// <summary>
    /// Each pass appends one character and then waits Delay, so a 3-character text with Delay 0.3
    /// finishes about 0.9 s after startDelay.
    /// </summary>
    IEnumerator Print( float startDelay )
    {
        yield return new WaitForSeconds( startDelay );

        if ( Text.Length > CurrentChar )
        {
            sb.Append( Text[CurrentChar++] );
        }

        SpriteText.text = sb.ToString();

        GameManager.Sound.PlaySE( Sounds.se_typewrite );

        yield return new WaitForSeconds( Delay );

        // Completion is judged by comparing strings. An empty Text matches on the first pass, so
        // it completes after a single wait.
        if ( SpriteText.text != Text )
        {
            // Each pass starts a fresh coroutine with no start delay instead of looping.
            StartCoroutine( "Print", 0f );
        }
        else
        {
            isRunning = false;
            if ( OnPrintComplete != null ) OnPrintComplete( this );
            // Set after the callback, so handlers still see IsCompleted as false.
            IsCompleted = true;
        }
    }
    #endregion

	public void SetText(string text) {
		// Fetches the mesh again because this can be called before Awake has run.
		SpriteText = GetComponent<tk2dTextMesh> ();
		SpriteText.text = text;
	}
}
