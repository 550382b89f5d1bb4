/*
 * Links a set of RadioButtons so that a press checks only the pressed one and sends its Value to a
 * target by message. At start it can preselect buttons from a public field read by reflection from
 * another component.
 */
using System;
using System.Reflection;
using UnityEngine;

public sealed class RadioGroup : MonoBehaviour
{
    public RadioButton[] Radios;

    // First remote call function to call if the radio is changed.
    public GameObject Target;

    public string Method;

    // Datebind
    public GameObject Source;

    public string Component;

    public string Member;

    // Whether the script has been activated or not
    private bool mIsInitialized;

    /// <summary>
    /// Initialize runs from Start, so Group on each radio is unset before then.
    /// </summary>
    private void Start()
    {
        Initialize();
    }

    private void OnDisable()
    {
        mIsInitialized = false;
    }

    void Initialize()
    {
        if (!mIsInitialized)
        {
            mIsInitialized = true;
            foreach (RadioButton radio in Radios)
            {
                radio.Group = this;
            }

            if (Source != null)
            {
                // Looks the component up by its type name. Member must name a public field,
                // because GetField(string) finds neither properties nor non-public fields.
                Component source = Source.GetComponent(Component);

                if (source != null)
                {
                    Type type = source.GetType();
                    FieldInfo field = type.GetField(Member);

                    if (field != null)
                    {
                        // The value is turned into a string so any field type compares with the
                        // string Value; for example, an int field holding 2 checks the radio whose
                        // Value is "2". Every radio with a matching Value is checked, and none if
                        // nothing matches.
                        string message = Convert.ToString(field.GetValue(source));
                        foreach (RadioButton radio in Radios)
                        {
                            radio.Checked = radio.Value != null && radio.Value.Equals(message);
                            radio.UpdateState();
                        }
                    }
                }
            }
        }
    }

    public void Select(RadioButton button)
    {
        foreach (RadioButton radio in Radios)
        {
            // Equals matches the pressed instance, so only that button ends up checked.
            radio.Checked = radio.Equals(button);

            if (radio.Checked && Target != null && !String.IsNullOrEmpty(Method))
            {
                // With DontRequireReceiver, a target without the method is skipped instead of
                // raising an error.
                Target.SendMessage(Method, radio.Value, SendMessageOptions.DontRequireReceiver);
            }
            radio.UpdateState();
        }
    }
}
