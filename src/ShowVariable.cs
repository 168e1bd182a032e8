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
        _label = GetComponent<Text>();
    }

    void Update()
    {
        // Runs every frame. Format placeholders map onto the found values in order.
        var varTexts = string.Format(Format, GetVarValues());
        if (_label != null)
        {
            _label.text = varTexts;
        }
    }

    /// <summary>
    /// Values are filled in order of discovery across all components, not by their index in
    /// VariableNames. A name found on two components uses two slots, which can overrun the array.
    /// </summary>
    private string[] GetVarValues()
    {
        int found = 0;
        var values = new string[VariableNames.Length];
        foreach (var component in Target.GetComponents<MonoBehaviour>())
        {
            var type = component.GetType();
            foreach (var varName in VariableNames)
            {
                var field = type.GetField(varName);
                if (field != null)
                {
                    values[found] = field.GetValue(component).ToString();
                    found++;
                    continue;
                }
                var prop = type.GetProperty(varName);
                if (prop != null)
                {
                    values[found] = prop.GetValue(component, new object[0]).ToString();
                    found++;
                }
            }
        }
        // Only logs a missing name. Its slot stays null in the output.
        if (found != VariableNames.Length)
        {
            Debug.Log(string.Format("Couldn't find all variables (found {0}/{1})", found, VariableNames.Length));
        }
        return values;
    }
}
