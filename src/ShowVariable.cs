/*
 * Reads named public fields or properties from the Target's components by reflection every frame.
 * It writes them into this object's Text through Format, in VariableNames order.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class ShowVariable : MonoBehaviour
{
    public GameObject Target;
    public string Format;
    public string[] VariableNames;

    Text _label;

    void Start()
    {
        // Without a Text component, _label stays null, and Update then formats values but shows
        // nothing.
        _label = GetComponent<Text>();
    }

    void Update()
    {
        // Placeholders follow VariableNames order: with Format "{0}/{1}" and values 3 and 10 the
        // label reads "3/10".
        var varTexts = string.Format(Format, GetVarValues());
        if (_label != null)
        {
            _label.text = varTexts;
        }
    }

    /// <summary>
    /// Each value takes the slot of its name in VariableNames, from the first component that has
    /// it; a null value shows empty.
    /// </summary>
    private string[] GetVarValues()
    {
        int found = 0;
        var values = new string[VariableNames.Length];
        foreach (var component in Target.GetComponents<MonoBehaviour>())
        {
            var type = component.GetType();
            for (int i = 0; i < VariableNames.Length; i++)
            {
                if (values[i] != null) continue;
                var varName = VariableNames[i];
                // GetField and GetProperty with no binding flags find only public members,
                // instance or static.
                var field = type.GetField(varName);
                if (field != null)
                {
                    values[i] = System.Convert.ToString(field.GetValue(component));
                    // Each slot is filled at most once, so found reaches the name count only when
                    // every name resolved.
                    found++;
                    continue;
                }
                var prop = type.GetProperty(varName);
                if (prop != null)
                {
                    // The empty array is the index list for a non-indexed property.
                    values[i] = System.Convert.ToString(prop.GetValue(component, new object[0]));
                    found++;
                }
            }
        }
        // Logged every frame for as long as any name stays unresolved.
        if (found != VariableNames.Length)
        {
            Debug.Log(string.Format("Couldn't find all variables (found {0}/{1})", found, VariableNames.Length));
        }
        return values;
    }
}
