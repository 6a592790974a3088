// Stand-in for UnityEditor: what a property drawer uses, and the editor's side of drawing an inspector.
using System;
using System.Reflection;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomPropertyDrawer : Attribute
    {
        public CustomPropertyDrawer(Type type)
        {
            this.type = type;
        }

        internal Type type { get; }
    }

    public abstract class PropertyDrawer
    {
        public UnityEngine.PropertyAttribute attribute { get; internal set; }

        public virtual void OnGUI(UnityEngine.Rect position, SerializedProperty property, UnityEngine.GUIContent label)
        {
        }
    }

    public class SerializedObject
    {
        public SerializedObject(UnityEngine.Object target)
        {
            targetObject = target;
        }

        public UnityEngine.Object targetObject { get; }
    }

    public class SerializedProperty
    {
        internal SerializedProperty(SerializedObject serializedObject)
        {
            this.serializedObject = serializedObject;
        }

        public SerializedObject serializedObject { get; }
    }
}

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>
        /// The editor's part: draws the field with the drawer registered for its PropertyAttribute in a
        /// 400 x 18 row and clicks the row's middle.
        /// </summary>
        public static void ClickInspectorField(Object target, string fieldName)
        {
            var field = target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var attribute = field.GetCustomAttribute<PropertyAttribute>();
            // The project's drawers are built with its scripts, so they are looked up beside the target's type.
            foreach (var type in target.GetType().Assembly.GetTypes())
            {
                if (type.GetCustomAttribute<UnityEditor.CustomPropertyDrawer>()?.type != attribute.GetType()) continue;
                var drawer = (UnityEditor.PropertyDrawer)Activator.CreateInstance(type);
                drawer.attribute = attribute;
                GUI.click = new Vector2(200, 9);
                drawer.OnGUI(new Rect(0, 0, 400, 18), new UnityEditor.SerializedProperty(new UnityEditor.SerializedObject(target)), new GUIContent(fieldName));
                GUI.click = null;
                return;
            }
        }
    }
}
