/// <summary>
/// The type of a stored value. DataProperty and DataPrefixProperty take calls of this type only.
/// </summary>
public enum PropertyType
{
    Int,
    Bool,
    Float,
    String
}
