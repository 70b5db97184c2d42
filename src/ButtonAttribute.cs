/*
 * Method attribute that stores one string, readable through its public readonly function field.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Method)]
public class ButtonAttribute : UnityEngine.PropertyAttribute
{
    public readonly string function;
    
    public ButtonAttribute(string function)
    {
        this.function = function;
    }
}
