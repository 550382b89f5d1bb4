/*
 * A toggle that belongs to a RadioGroup: pressing it asks the group to select it, and UpdateState
 * shows Checked through the button's state.
 */
using System;

public sealed class RadioButton : ButtonBase
{
    public bool Checked;

    [NonSerialized]
    public RadioGroup Group;

    public string Value;

    public override void OnPressed()
    {
        Group.Select(this);
    }

    public override void OnRelease()
    {
    }

    public void UpdateState()
    {
        if (Checked)
        {
            SetButtonState(true);
        }
        else
        {
            SetButtonState(false);
        }
    }
}
