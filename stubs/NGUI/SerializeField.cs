// Stand-in for Unity's SerializeField attribute, internal to these widgets: marks the private fields that Instantiate copies.
[System.AttributeUsage(System.AttributeTargets.Field)]
internal sealed class SerializeField : System.Attribute
{
}
