/*
 * Collects text from the platform touch-screen keyboard and shows it in a label, or shows a
 * placeholder when the text is empty. Open starts a coroutine that opens the keyboard with Default
 * text and waits frame by frame until it is done. It then cleans the text and passes it to Close,
 * which switches the labels and hands the text to the callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class TextBox : MonoBehaviour
{
    [SerializeField]
    private Label m_Text;

    [SerializeField]
    private Label m_Placeholder;

    public string Default = string.Empty;

    public int MaxLenght = 50;

    private string m_InputTextBuffer = string.Empty;

    public TouchScreenKeyboardType Type = TouchScreenKeyboardType.Default;

    public bool Multiline = false;

    public bool Secure = false;

    private bool m_IsDrawTextInput = false;

    public void Open(Action<string> onCompleted)
    {
        StartCoroutine(InputInviteCode(onCompleted));
    }

    private IEnumerator InputInviteCode(System.Action<string> onCompleted)
    {
        // Arguments: initial text, keyboard type, autocorrection off, Multiline, Secure.
        var keyboard = TouchScreenKeyboard.Open(this.Default, this.Type, false, this.Multiline, this.Secure);

        while (!keyboard.done)
        {
            yield return null;
        }

        // The order is trim, then replace surrogate pairs, then cut to MaxLenght. With the default
        // limit, 60 characters become the first 50.
        keyboard.text = keyboard.text.Trim();
        keyboard.text = ReplaceSurrogateChar(keyboard.text);
        keyboard.text = keyboard.text.Substring(0, Mathf.Min(keyboard.text.Length, this.MaxLenght));

        Close(keyboard.text, onCompleted);
        yield return 0;
    }

    private string ReplaceSurrogateChar(string source)
    {
        // Each surrogate pair (two UTF-16 chars, such as an emoji) becomes one space, and the scan
        // restarts from the start through recursion, so "a😀b" becomes "a b". Recursion depth grows
        // with the number of pairs.
        for (int i = 0; i < source.Length; i++)
        {
            if (Char.IsSurrogate(source, i))
            {
                source = source.Remove(i, 2);
                source = source.Insert(i, " ");
                return this.ReplaceSurrogateChar(source);
            }
        }

        return source;
    }

    /// <summary>
    /// Public, so it can also be called directly. onCompleted must be non-null because it is
    /// invoked unconditionally. Null or empty text hides the text label and shows the placeholder.
    /// </summary>
    public void Close(string text, System.Action<string> onCompleted)
    {
        if (!string.IsNullOrEmpty(text))
        {
            if (this.m_Text != null)
            {
                this.m_Text.gameObject.SetActive(true);
                this.m_Text.Text = text;
            }

            if (this.m_Placeholder != null)
            {
                this.m_Placeholder.gameObject.SetActive(false);
            }
        }
        else
        {
            if (this.m_Text != null)
            {
                this.m_Text.gameObject.SetActive(false);
            }
            if (this.m_Placeholder != null)
            {
                this.m_Placeholder.gameObject.SetActive(true);
            }
        }

        onCompleted.Invoke(text);
    }
}
