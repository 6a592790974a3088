/*
 * Field attribute carrying a method name and a button width; the width starts from the static
 * kDefaultButtonWidth value as it is when each attribute is constructed.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class InspectorButtonAttribute : PropertyAttribute {
    private float _buttonWidth = kDefaultButtonWidth;
    public readonly string MethodName;
 
    public float ButtonWidth {
        get { return _buttonWidth; }
        set { _buttonWidth = value; }
    }
 
    public static float kDefaultButtonWidth = 160;

 
    public InspectorButtonAttribute(string MethodName) {
        this.MethodName = MethodName;
    }
}
