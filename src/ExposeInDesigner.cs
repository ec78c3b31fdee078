/*
 * Attribute carrying one public name string, set by its constructor.
 */
using System;

public class ExposeInDesigner : Attribute
{
    public string Name;
    public ExposeInDesigner(String name)
    {
        // Stores the argument unchanged, with no null or empty check.
        this.Name = name;
    }	
}
