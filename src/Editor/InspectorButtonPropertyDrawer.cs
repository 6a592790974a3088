using System.Reflection;
using UnityEditor;
using UnityEngine;

/// <summary>
/// Draws a field marked [InspectorButton] as a button ButtonWidth wide; pressing it calls the named
/// method, at any access level, on the inspected object.
/// </summary>
[CustomPropertyDrawer(typeof(InspectorButtonAttribute))]
public class InspectorButtonPropertyDrawer : PropertyDrawer
{
    public override void OnGUI(Rect position, SerializedProperty prop, GUIContent label)
    {
        InspectorButtonAttribute inspectorButtonAttribute = (InspectorButtonAttribute)attribute;
        float width = inspectorButtonAttribute.ButtonWidth;
        Rect buttonRect = new Rect(position.x + (position.width - width) * 0.5f, position.y, width, position.height);

        if (GUI.Button(buttonRect, label.text))
        {
            Object target = prop.serializedObject.targetObject;
            MethodInfo method = target.GetType().GetMethod(inspectorButtonAttribute.MethodName,
                BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(target, null);
            }
            else
            {
                Debug.LogWarning($"InspectorButton: no method {inspectorButtonAttribute.MethodName} on {target.GetType()}");
            }
        }
    }
}
