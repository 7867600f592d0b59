/// <summary>
/// Store platform identifiers with explicit values 41 to 43, none zero.
/// </summary>
public enum Platform
{
	Google = 41,
	Apple = 42,
	Amazon = 43
}
