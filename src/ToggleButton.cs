/*
 * Button that keeps a checked state and can mirror it from a bool field on another component.
 * Reference reads that field by reflection at Start and after each click, so the source value
 * overrides the local toggle. Press and release show the pending and current state through
 * SetButtonState. A click flips Checked before the base click runs, so GetParameter passes the new
 * state.
 */
using UnityEngine;
using System;
using System.Reflection;

public sealed class ToggleButton : Button
{
    /// <summary>
    /// トグル情報参照ゲームオブジェクト
    /// </summary>
    public GameObject Source;

    /// <summary>
    /// トグル情報参照コンポーネント型名
    /// </summary>
    public string Component;

    /// <summary>
    /// トグル情報参照メンバ名
    /// </summary>
    public string Member;

    /// <summary>
    /// チェック状態
    /// </summary>
    public bool Checked = false;

	void Start()
	{
        Reference();
	}

    public override void OnPressed()
    {
        // While held, the button shows the state a click would produce.
        SetButtonState(!Checked);
    }

    public override void OnRelease()
    {
        SetButtonState(Checked);
    }

    public override void OnClick(GameObject sender)
    {
        Checked = !Checked;

        // Checked is flipped before this call, so the base click sees the new value.
        base.OnClick(sender);

        // Re-reads the source afterwards; if the source field did not change, Checked returns to
        // that field's value.
        Reference();
    }

    protected override object GetParameter(string parameter)
    {
        if (string.IsNullOrEmpty(parameter))
        {
            // With no parameter, the boxed Checked bool is sent instead.
            return Checked;
        }
        return parameter;
    }

    private void Reference()
    {
        if (Source != null)
        {
            Component component = Source.GetComponent(Component);
            if (component != null)
            {
                System.Type type = component.GetType();
                // GetField finds only public fields by this name; properties and private fields
                // return null and are skipped.
                FieldInfo info = type.GetField(Member);
                if (info != null)
                {
                    // A null field value converts to false.
                    Checked = Convert.ToBoolean(info.GetValue(component));
                    SetButtonState(Checked);
                }
            }
        }
    }
}
